/*
 * Index records that rc.getIndexEntriesForIndexKey returns and that IndexHelper expands into cited
 * pages. Each record carries its index class, its key, and the page sequence it belongs to.
 */
namespace ibex4.indexing
{
    internal abstract class AbstractIndexingObject
    {
        public string index_class;
        public string index_key;
        public long containing_page_sequence_ono;
        public long containing_page_sequence_header_offset;
    }

    internal class IndexEntry : AbstractIndexingObject
    {
        public int page_number_physical;
    }

    internal class IndexEntryRangeBegin : AbstractIndexingObject
    {
        public string id;
        public string xml_location;
        /// <summary>
        /// The range covers these physical pages inclusively. IndexHelper uses it only when closed
        /// is true.
        /// </summary>
        public int page_number_physical_start;
        public int page_number_physical_end;
        public bool closed;
    }
}
