/*
 * Reads the properties part of the intermediate format. It sends the "properties" and "custom"
 * elements to their handlers and reports finished when the node is a PropertiesNode.
 */
namespace ibex4.reading.properties
{

using ibex4.intermediateformat;

class PropertiesReader : XMLEventReader
{
	public PropertiesReader()
	{
		_eventMap.Add("properties", new PropertiesEventHandler());
		_eventMap.Add("custom", new PropertiesCustomEventHandler());
	}

	protected override IFIterator getIterator(IntermediateFormat iform)
	{
		return iform.getPropertiesIterator();
	}

	protected override bool finished(ibex4.logical.ObjectWithAttributes node)
	{
		return (node is ibex4.formattingobjects.PropertiesNode);
	}
}

}
