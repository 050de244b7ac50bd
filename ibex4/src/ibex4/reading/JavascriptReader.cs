using ibex4.formattingobjects;
using ibex4.intermediateformat;
using ibex4.logical;
using ibex4.renderer;
using ibex4.xml;

namespace ibex4.reading
{
	/// <summary>
	/// Reads the ibex script element. Its text is collected in the rendering context's javascript
	/// code block, which the catalog writes as the document's open action.
	/// </summary>
	internal class JavascriptReader : XMLEventReader
	{
		public JavascriptReader() : base()
		{
			_eventMap.Add("script", new JavascriptEventHandler());
		}

		protected override IFIterator getIterator(IntermediateFormat iform)
		{
			return iform.getJavascriptIterator();
		}

		protected override bool finished(ObjectWithAttributes node)
		{
			return node is JavascriptNode;
		}

		/// <summary>
		/// Only text directly inside the script element is code.
		/// </summary>
		protected override void characters(RenderingContext rc, XMLContext context, string text)
		{
			if (context.peek() is JavascriptNode && rc.getJavascriptCodeBlock() != null)
			{
				rc.getJavascriptCodeBlock().code.Append(text);
			}
		}
	}

	internal class JavascriptEventHandler : XMLEventHandler
	{
		public override void OnStart(RenderingContext rc, XMLEvent ev)
		{
			JavascriptNode node = new JavascriptNode(rc);
			rc.setJavascriptNode(node);
			rc.setJavascriptCodeBlock(new JavascriptCodeBlock());
			node.setProperties_ZOrder_Parent(null, ev.context, true);
			ev.context.push(node);
		}
	}
}
