using xslfo.utils;
using xslfo.collections;
using xslfo.logical;
using xslfo.logical.properties;
using xslfo.renderer;
using xslfo.xml;
using xslfo.xml.tags;
using xslfo.formattingobjects;

namespace xslfo.xml.tags
{
	/// <summary>
	/// Pushes an FOPageIndex onto the formatting object stack; properties, z-order and parent are
	/// set before the push.
	/// </summary>
	internal class PageIndexTag : Tag
	{
		public override void start(XMLContext context, GenericMap attrs)
		{
			FOPageIndex page_index = new FOPageIndex(context.rc);
			page_index.setProperties_ZOrder_Parent(attrs, context);
			context.push(page_index);
		}
	}
}
