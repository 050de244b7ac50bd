/*
 * Handles the start of a page-index element by building an FOPageIndex from its attributes and
 * pushing it onto the context's object stack.
 */
using ibex4.utils;
using ibex4.collections;
using ibex4.logical;
using ibex4.renderer;
using ibex4.xml;
using ibex4.xml.tags;
using ibex4.formattingobjects;

namespace ibex4.xml.tags
{
	internal class PageIndexTag : Tag
	{
		public override void start(RenderingContext rc, XMLContext context, GenericMap attrs)
		{
			FOPageIndex page_index = new FOPageIndex(rc);
			page_index.setProperties_ZOrder_Parent(attrs, context, true);
			context.push(page_index);
		}
	}
}
