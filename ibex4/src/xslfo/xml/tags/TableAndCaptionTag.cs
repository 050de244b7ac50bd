/*
 * Block tag that only creates an FOTableAndCaption on the context's rendering context.
 */
using xslfo.utils;
using xslfo.formattingobjects;

namespace xslfo.xml.tags
{
	internal class TableAndCaptionTag:AbstractBlockTag
	{
		protected override FOBlock makeBlock(XMLContext context) {
			return new FOTableAndCaption(context.rc);
		}
	}
}
