/*
 * Handles the start of a wrapper element by building an FOWrapper from its attributes and pushing
 * it onto the context's object stack.
 */
using xslfo.utils;
using xslfo.collections;
using xslfo.formattingobjects;

namespace xslfo.xml.tags
{
	internal class WrapperTag : Tag
	{
		public override void start(XMLContext context, GenericMap attrs)
		{
			FOWrapper wrap = new FOWrapper(context.rc);
			wrap.setProperties_ZOrder_Parent(attrs, context);
			context.push(wrap);
		}
	}
}
