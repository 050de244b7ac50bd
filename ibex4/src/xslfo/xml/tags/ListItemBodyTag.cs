/*
 * Handles the list item body element. It builds an FOListItemBody and warns when that block lacks
 * a start-indent property. It then walks up the parent chain to the nearest FOListItem and makes
 * the block that item's body.
 */
using xslfo.utils;
using xslfo.formattingobjects;
using xslfo.logical;


namespace xslfo.xml.tags
{
	internal class ListItemBodyTag:AbstractBlockTag
	{
		private const short PR_START_INDENT = 86;

		protected override void checkAttributesAndConfigure(xslfo.formattingobjects.FOBlock block) {
			if (!block.hasProperty(PR_START_INDENT)) {
				torbera.logging.Logger.getLogger().warning("fo:list-item-body at " + block.getXMLLocation() + " has no start-indent attribute, will overlap fo:list-item-label, usually start-indent='body-start()'");
			}
		}
		protected override FOBlock makeBlock(XMLContext context) {
			return new FOListItemBody(context.rc);
		}
		public override bool attachChildObjectToParent(XMLContext context, FOBlock block) {
			// Ancestors that are not list items are skipped, and false is returned if none of them
			// is an FOListItem.
			for (ObjectWithAttributes parent = block.getParent(); parent != null; parent = parent.getParent()) {
				if (parent is FOListItem) {
					FOListItem listItem = (FOListItem) parent;
					// A missing label only triggers a warning, and the body is still set.
					if (listItem.getLabel() == null) {
						torbera.logging.Logger.getLogger().warning(context.getXMLLocation() + " an fo:list-block should contain an fo:list-item-label before the fo:list-item-body, this is a warning only, output will still be correct");
					}
					listItem.setBody((FOListItemBody) block);
					return true;
				}
			}
			return false;
		}
	}
}
