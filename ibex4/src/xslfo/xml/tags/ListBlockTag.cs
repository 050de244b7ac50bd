/*
 * Block tag whose only override builds an FOListBlock from the context's rendering context.
 */
using xslfo.utils;
using xslfo.formattingobjects;

namespace xslfo.xml.tags {
	internal class ListBlockTag:AbstractBlockTag {
		protected override xslfo.formattingobjects.FOBlock makeBlock(xslfo.utils.XMLContext context) {
			return new xslfo.formattingobjects.FOListBlock(context.rc);
		}
	}
}
