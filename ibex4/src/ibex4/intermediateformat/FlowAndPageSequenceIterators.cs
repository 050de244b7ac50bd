/*
 * Provides an iterator bounded by an FO flow element and a debugging subclass that logs every
 * start tag, text run and end tag it reads. It also provides a cursor over a list of headers that
 * returns only page-sequence and page-sequence-wrapper entries, in list order.
 */
using ibex4.collections;
using ibex4.logging;

namespace ibex4.intermediateformat
{
    class FlowIterator : SubsetIterator
    {
        public FlowIterator(IntermediateFormat inter, long offset,
                             string temp_file_name)
            : base(inter, offset, temp_file_name, halting_namespace_enum.fo, "flow")
        {
        }
    }

    class Dumpiterator : FlowIterator
    {
        public Dumpiterator(IntermediateFormat inter, long offset,
                             string tempFileFullPath)
            : base(inter, offset, tempFileFullPath)
        {
        }

        /// <summary>
        /// Reads until the underlying iterator reports no more nodes, logging start and end tags by
        /// name and text prefixed with chars:; any other node type is passed over silently.
        /// </summary>
        public void dump()
        {
            string name = null;
            while (read())
            {
                switch (getType())
                {
                    case ibex4.constants.node_type.start_element:
                        name = getName();
                        Logger.getLogger().info("<" + name + ">");
                        break;
                    case ibex4.constants.node_type.characters:
                        Logger.getLogger().info("chars:" + getCharacters());
                        break;
                    case ibex4.constants.node_type.end_element:
                        name = getName();
                        Logger.getLogger().info("</" + name + ">");
                        break;
                }
            }

        }

    }


    class PageSequenceOrPageSequenceWrapperIterator
    {
        public PageSequenceOrPageSequenceWrapperIterator(GenericList headers)
        {
            _index = 0;
            _headers = headers;
        }

        /// <summary>
        /// Skips headers of other types, keeps the next match as current and moves past it, so each
        /// matching header is returned once. Returns false for a null list or once the list runs
        /// out. Example: for types [flow, page_sequence, flow], the first call returns index 1 and
        /// leaves _index at 2; the second call skips index 2 and returns false.
        /// </summary>
        public bool read()
        {
            if (_headers == null)
            {
                return false;
            }
            while (_index < _headers.size())
            {
                IntermediateFormatHeader candidate = (IntermediateFormatHeader)_headers[_index];
                if (candidate.type != header_type.page_sequence_wrapper
                        && candidate.type != header_type.page_sequence)
                {
                    _index++;
                }
                else
                {
                    break;
                }
            }
            if (_index < _headers.size())
            {
                _header = (IntermediateFormatHeader)_headers[_index];
                _index++;
                return true;
            }
            else return false;
        }

        public IntermediateFormatHeader getHeader()
        {
            // Holds the header from the last successful read(); it is null before the first one
            // and keeps its old value after read() returns false.
            return _header;
        }


        private GenericList _headers;
        private int _index;
        private IntermediateFormatHeader _header;
    }
}
