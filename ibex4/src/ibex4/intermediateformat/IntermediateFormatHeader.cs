/*
 * Describes one structural element of an intermediate-format document: its header type, byte
 * offset, line, flow-related attributes and the child headers nested under it, which can be walked
 * for page sequences.
 */
using ibex4.collections;

namespace ibex4.intermediateformat
{

    class IntermediateFormatHeader
    {
        /// <summary>
        /// Shared by all instances and reset to 0 once it exceeds 100000, so counter runs 0 to
        /// 100000 and then repeats; counters are not unique across long runs.
        /// </summary>
        private static long __counter_base;

        public IntermediateFormatHeader()
        {
            if (__counter_base > 100000) __counter_base = 0;
            counter = __counter_base++;
        }

        public long counter;
        public header_type type;

        public GenericList _subheaders = new GenericList();
        public long byte_offset;
        public int lineNumber;
        public string flowMapReference;
        public string initialPageNumber;
        public string flowName;


        public PageSequenceOrPageSequenceWrapperIterator getPageSequenceIterator()
        {
            return new PageSequenceOrPageSequenceWrapperIterator(_subheaders);
        }

        public bool empty()
        {
            return _subheaders == null || _subheaders.size() == 0;
        }

        public static bool empty(IntermediateFormatHeader header)
        {
            return header == null || header.empty();
        }

    }
}
