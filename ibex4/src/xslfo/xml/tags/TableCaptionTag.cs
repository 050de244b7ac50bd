/*
 * Builds an FOTableCaption and sets it as the caption of the nearest FOTableAndCaption ancestor,
 * searching up through any blocks in between. Returns false if there is none.
 */
using xslfo.utils;
using xslfo.formattingobjects;
using xslfo.logical;

namespace xslfo.xml.tags
{
	internal class TableCaptionTag:AbstractBlockTag
	{
		protected override FOBlock makeBlock(XMLContext context) {
			FOBlock block = new FOTableCaption(context.rc);
			return block;
		}
		public override bool attachChildObjectToParent(XMLContext context, FOBlock block) {
			for (ObjectWithAttributes parent = block.getParent(); parent != null; parent = parent.getParent()) {
				if (parent is FOTableAndCaption) {
					((FOTableAndCaption) parent).setCaption((FOTableCaption) block);
					return true;
				}
			}
			return false;
		}
	}
}
