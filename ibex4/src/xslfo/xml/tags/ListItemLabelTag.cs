/*
 * Handles the list item label element. It builds an FOListItemLabel and warns when it lacks an
 * end-indent property. It then walks up the parent chain to set it as the label of the nearest
 * FOListItem.
 */
using xslfo.utils;
using xslfo.formattingobjects;
using xslfo.logical;

namespace xslfo.xml.tags {
	internal class ListItemLabelTag:AbstractBlockTag {

		private const short PR_END_INDENT = 87;
		
		protected override void checkAttributesAndConfigure(FOBlock block) {
			if (!block.hasProperty(PR_END_INDENT)) {
				torbera.logging.Logger.getLogger().warning("fo:list-item-label at " + block.getXMLLocation() + " has no end-indent attribute, will overlap fo:list-item-body, usually end-indent='label-end()'");
			}
		}
		protected override FOBlock makeBlock(XMLContext context) {
			return new FOListItemLabel(context.rc);
		}
		public override bool attachChildObjectToParent(XMLContext context, FOBlock block) {
			ObjectWithAttributes parent = block.getParent();
			while (parent != null) {
				if (parent is FOListItem) {
					((FOListItem) parent).setLabel((FOListItemLabel) block);
					return true;
				} else if (parent is FOListItemBody) {
					torbera.logging.Logger.getLogger().warning(context.getXMLLocation() + " found an fo:list-item-label contained in an fo:list-item-body, fo:list-item-label should be child of fo:list-item");
					parent = parent.getParent();
				} else {
					parent = parent.getParent();
				}
			}
			// Reached when no ancestor is an FOListItem.
			return false;
		}
	}
}
