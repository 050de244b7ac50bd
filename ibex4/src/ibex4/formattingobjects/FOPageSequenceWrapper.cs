/*
 * A formatting object that adds nothing to its FormattingObject base.
 */
using ibex4.renderer;

namespace ibex4.formattingobjects {
	internal class FOPageSequenceWrapper : FormattingObject {
		public FOPageSequenceWrapper(RenderingContext rc) : base(rc) {
		}
	}
}
