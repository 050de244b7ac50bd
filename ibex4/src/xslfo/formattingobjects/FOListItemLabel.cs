/*
 * Block node for a list item's label, which reports itself as never a text destination.
 */
using xslfo.renderer;

namespace xslfo.formattingobjects {
	internal class FOListItemLabel:CompositeBlockWhichIsNotTextContainer {

		public FOListItemLabel(RenderingContext rc):base(rc) {
			
		}

		public override bool isTextDestination() {
			return false;
		}
	}
}
