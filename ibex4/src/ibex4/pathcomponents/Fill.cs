/*
 * Path command that fills the current path through the text state.
 */
using ibex4.destinations.pdf;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.pathcomponents {
	internal class Fill : PathComponent {
		public override void execute(RenderingContext rc, PointPath path, TextState ts) {
			ts.fill(rc);
		}
	}
}
