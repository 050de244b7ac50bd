/*
 * Writes the PDF dash-pattern operator for 1-unit dashes and gaps, with phase 1.
 */
using ibex4.destinations.pdf;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.pathcomponents {
	internal class Dotted : PathComponent {
		public override void execute(RenderingContext rc, PointPath path, TextState ts) {
			rc.write("[1] 1 d");
		}
	}
}
