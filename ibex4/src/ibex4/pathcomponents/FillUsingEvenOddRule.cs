/*
 * Path command that fills the current path with the even-odd rule.
 */
using ibex4.destinations.pdf;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.pathcomponents {
	internal class FillUsingEvenOddRule : PathComponent {
		public override void execute(RenderingContext rc, PointPath path, TextState ts) {
			ts.fillUsingEvenOddRule(rc);
		}
	}
}
