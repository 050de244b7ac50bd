/*
 * Builds an FOListItem and adds it to the nearest FOListBlock ancestor, skipping any nested blocks
 * between them. Returns false when no list block encloses it.
 */
using xslfo.utils;
using xslfo.formattingobjects;
using xslfo.logical;

namespace xslfo.xml.tags
{
	internal class ListItemTag:AbstractBlockTag
	{
		protected override FOBlock makeBlock(XMLContext context) {
			return new FOListItem(context.rc);
		}
		public override bool attachChildObjectToParent(XMLContext context, FOBlock block) {
			//find the parent fo:list-block after nested blocks
			for (ObjectWithAttributes parent = block.getParent(); parent != null; parent = parent.getParent()) {
				if (parent is FOListBlock) {
					((FOListBlock) parent).add((FOListItem) block);
					return true;
				}
			}
			return false;
		}
	}
}
