/*
 * Builds a citation-list separator, records its element byte offset and properties, and registers
 * it as the separator of the enclosing citation list.
 */
using ibex4.logging;
using ibex4.xml;
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.formattingobjects.inline;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.xml.tags
{
	class IndexPageCitationListSeparatorTag : Tag
	{
		override public void start(RenderingContext rc, XMLContext context, GenericMap attrs)
		{
			FOIndexPageCitationListSeparator separator = new FOIndexPageCitationListSeparator(rc);
			// setByteOffset returns the object, which lets the property call be chained onto it.
			separator.setByteOffset(context.current_itr.getOffsetOfCurrentElement()).setProperties_ZOrder_Parent(attrs, context, true);
			FOIndexPageCitationList citationList = context.getContainingIndexPageCitationList();
			// With no enclosing list the separator is only logged at info level, yet it is still
			// pushed onto the context.
			if (null == citationList)
			{
				Logger.getLogger().info("found a index-page-citation-list-separator not inside a index-page-citation-list");
			}
			else
			{
				citationList.setIndexPageCitationListSeparator(separator);
			}
			context.push(separator);
		}
	}
}
