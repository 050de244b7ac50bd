namespace ibex4.reading.properties
{

using ibex4.renderer;
using ibex4.formattingobjects;

class PropertiesCustomEventHandler : XMLEventHandler
{
	/// <summary>
	/// Parses one custom element and adds its name and value pair to the document.
	/// </summary>
	public override void OnStart(RenderingContext rc, XMLEvent evnt)
	{
		IbexPropertiesCustomNode custom_node = new IbexPropertiesCustomNode(rc);

		custom_node.createProperties(evnt.context, evnt.attrs);

		evnt.context.push(custom_node);

		// Since the properties element is permitted anywhere in the
		// document, we need to be sure to propagate the list of custom
		// attributes to the document if/when we find any.
		if (evnt.context.document != null && custom_node.getHasProperty(332))
		{
			string custom_attribute_name = (string)(custom_node.get((short)332).getSpecifiedWithUnits());
			string custom_attribute_value = (string)(custom_node.get((short)333).getSpecifiedWithUnits());

			evnt.context.document.addCustomAttribute(custom_attribute_name, custom_attribute_value);
		}
	}
}

}
