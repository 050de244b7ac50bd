/*
 * GenericMap subtype that adds no members or behaviour of its own.
 */
using System.Xml.Schema;


using ibex4.collections;
using ibex4.logging;
using ibex4.xml.tags;

namespace ibex4.reading
{
    class XMLEventMap : GenericMap
    {
		public XMLEventMap()
		{
        }
    }
}
