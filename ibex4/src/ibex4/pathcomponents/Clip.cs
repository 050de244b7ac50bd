/*
 * Path command that sets the stroke width to zero, then calls the text state's clip.
 */
using ibex4.destinations.pdf;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.pathcomponents {
	internal class Clip : PathComponent {
		public override void execute(RenderingContext rc, PointPath path, TextState ts) {
			ts.setStrokeWidth(rc, 0);
			ts.clip(rc);
		}
	}
}
