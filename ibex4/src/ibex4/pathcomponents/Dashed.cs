/*
 * Writes the PDF dash-pattern operator for 3-unit dashes and gaps, with phase 0.
 */
using ibex4.destinations.pdf;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.pathcomponents {
	internal class Dashed : PathComponent {
		public override void execute(RenderingContext rc, PointPath path, TextState ts) {
			rc.write("[3] 0 d");
		}
	}
}
