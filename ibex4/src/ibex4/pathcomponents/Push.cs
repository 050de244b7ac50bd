/*
 * Path command that pushes the graphics state through the text state.
 */
using ibex4.destinations.pdf;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.pathcomponents {
	internal class Push : PathComponent {
		public override void execute(RenderingContext rc, PointPath path, TextState ts) {
			ts.pushGraphicsState(rc);
		}
	}
}
