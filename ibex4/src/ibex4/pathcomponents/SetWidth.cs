/*
 * Sets the stroke width from the next path parameter. skipParams consumes that same parameter.
 */
using ibex4.destinations.pdf;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.pathcomponents {
	internal class SetWidth : PathComponent {
		public override void execute(RenderingContext rc, PointPath path, TextState ts) {
			ts.setStrokeWidth(rc, path.getParam());
		}

		public override void skipParams(PointPath path) {
			path.getParam();
		}
	}
}
