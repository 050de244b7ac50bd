/*
 * Plain holder that bundles an attribute map, an XML context and an iterator in public fields.
 */
using ibex4.xml;
using ibex4.intermediateformat;
using ibex4.collections;

using ibex4.xml.tags;

namespace ibex4.reading
{
    class XMLEvent
    {
		public GenericMap attrs;
		public XMLContext context;
		public IFIterator iterator;

		public XMLEvent()
		{
		}
	}
}
