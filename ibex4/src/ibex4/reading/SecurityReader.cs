using ibex4.formattingobjects;
using ibex4.intermediateformat;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.reading
{
	/// <summary>
	/// Reads the ibex security element. Its attributes (passwords, deny-* permissions, bits) go to
	/// the document, which sets up the encryptor from them.
	/// </summary>
	internal class SecurityReader : XMLEventReader
	{
		public SecurityReader() : base()
		{
			_eventMap.Add("security", new SecurityEventHandler());
		}

		protected override IFIterator getIterator(IntermediateFormat iform)
		{
			return iform.getSecurityIterator();
		}

		protected override bool finished(ObjectWithAttributes node)
		{
			return node is SecurityNode;
		}
	}

	internal class SecurityEventHandler : XMLEventHandler
	{
		public override void OnStart(RenderingContext rc, XMLEvent ev)
		{
			SecurityNode node = new SecurityNode(rc);
			rc.setSecurityNode(node);
			node.setProperties_ZOrder_Parent(null, ev.context, true);
			ev.context.push(node);
			rc.getDocument().setSecurityAttributes(ev.attrs);
		}
	}
}
