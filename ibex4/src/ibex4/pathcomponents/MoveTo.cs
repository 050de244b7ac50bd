/*
 * Moves to the next two path parameters, x then y.
 */
using ibex4.destinations.pdf;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.pathcomponents {
	internal class MoveTo : PathComponent {
		public override void execute(RenderingContext rc, PointPath path, TextState ts) {
			ts.moveTo(rc, path.getParam(), path.getParam());
		}

		/// <summary>
		/// Consumes the same two parameters, so later commands still read their own.
		/// </summary>
		public override void skipParams(PointPath path) {
			path.getParam();
			path.getParam();
		}
	}
}
