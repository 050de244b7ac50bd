/*
 * Receiver of XML events: element starts with a namespace id and attributes, element ends, and
 * character data, each with an XMLContext.
 */
using ibex4.logical;
using ibex4.xml;
using ibex4.collections;

namespace ibex4.interfaces
{
 internal interface IXMLDestination
 {
  void startElement(int nsid, XMLContext context, GenericMap attrs);
  void endElement(XMLContext context, string localname);
  void characters(XMLContext context, string chars);
 }
}
