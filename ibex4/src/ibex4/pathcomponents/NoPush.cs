/*
 * Placeholder path command whose execute does nothing and reads no parameters.
 */
using ibex4.logical;
using ibex4.renderer;
using ibex4.destinations.pdf;

namespace ibex4.pathcomponents {
	internal class NoPush : PathComponent {
		public override void execute(RenderingContext rc, PointPath path, TextState ts) { }
	}
}
