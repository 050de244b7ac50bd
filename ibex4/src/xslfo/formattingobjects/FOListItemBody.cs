/*
 * Block node for a list item's body, which reports itself as never being a text destination.
 */
using xslfo.renderer;

namespace xslfo.formattingobjects{
	internal class FOListItemBody:CompositeBlockWhichIsNotTextContainer {

		public FOListItemBody(RenderingContext rc):base(rc) {
			
		}

		public override bool isTextDestination() {
			return false;
		}

	}

}
