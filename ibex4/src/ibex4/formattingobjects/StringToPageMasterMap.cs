/*
 * A map type for page masters keyed by name that adds nothing to GenericMap.
 */
using ibex4.collections;

namespace ibex4.formattingobjects
{
    internal
    class StringToPageMasterMap : GenericMap
    {
        public StringToPageMasterMap()
        {
        }
    }
}
