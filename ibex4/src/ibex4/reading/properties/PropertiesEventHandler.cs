namespace ibex4.reading.properties
{
using ibex4.renderer;
using ibex4.formattingobjects;

class PropertiesEventHandler : XMLEventHandler
{
	/// <summary>
	/// Registers the new node with the rendering context before its attributes are parsed.
	/// </summary>
	public override void OnStart(RenderingContext rc, XMLEvent evnt)
	{
		PropertiesNode pn = new PropertiesNode(rc);

		rc.setPropertiesNode(pn);

		pn.createProperties(evnt.context, evnt.attrs);

		// The node is pushed so nested custom elements are read under it.
		evnt.context.push(pn);

		// Since the properties element is permitted anywhere in the
		// document, we need to be sure to propagate the list of custom
		// attributes to the document if/when we find any.
		if (evnt.context.document != null)
		{
			evnt.context.document.createProperties(evnt.context, evnt.attrs);
			// The same attributes are applied to the document, which also takes its page mode from
			// them.
			evnt.context.document.setPageMode(evnt.attrs);
		}
	}
}
}
