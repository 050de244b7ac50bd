/*
 * XML tag handlers for footnote and footnote-body elements. Each one makes its block, then
 * attaches it by walking up the block's parents. A footnote goes to the nearest ancestor that can
 * contain footnotes, and a body goes to the nearest enclosing footnote. When no such ancestor
 * exists the handler returns false.
 */
using xslfo.interfaces;
using xslfo.utils;
using xslfo.formattingobjects;
using xslfo.logical;

namespace xslfo.xml.tags
{
	class FootnoteTag : AbstractBlockTag
	{
		protected override FOBlock makeBlock(XMLContext context)
		{
			return new FOFootnote(context.rc);
		}

		public override void end(XMLContext context)
		{
			base.end(context);
		}

		public override bool attachChildObjectToParent(XMLContext context, FOBlock block)
		{
			for (ObjectWithAttributes o = block.getParent(); o != null; o = o.getParent())
			{
				if (o is IContainFootnotes)
				{
					((IContainFootnotes)o).addFootnote((FOFootnote)block);
					return true;
				}
			}
			return false;
		}
	}
	class FootnoteBodyTag : AbstractBlockTag
	{
		protected override FOBlock makeBlock(XMLContext context)
		{
			return new FOFootnoteBody(context.rc);
		}

		public override bool attachChildObjectToParent(XMLContext context, FOBlock block)
		{
			for (ObjectWithAttributes o = block.getParent(); o != null; o = o.getParent())
			{
				if (o is FOFootnote)
				{
					FOFootnote f = (FOFootnote)o;
					f.setBody((FOFootnoteBody)block);
					return true;
				}
			}
			return false;
		}
	}
}
