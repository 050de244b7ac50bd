/*
 * Holds the pages that one index-key reference resolves to, and the cited pages built from them. A
 * CitedPage is either a single page or, when is_range is set, a run from page_number_physical to
 * end_of_range.
 */
namespace ibex4.indexing
{
    using ibex4.collections;

    internal class IndexKeyReference
    {
        public long index_key_reference_number;
        public string key;
        /// <summary>
        /// Page references are keyed by physical page number. IndexHelper adds each page only once.
        /// </summary>
        public IbexSortedList page_references = new IbexSortedList();
    }

    internal class CitedPage
    {
        public ibex4.formattingobjects.FOIndexKeyReference creating_index_key_reference;
        public long parent_ikr_number;
        public long containing_page_sequence_ono;
        public long containing_page_sequence_header_offset;
        public bool is_range;
        public int end_of_range;
        public int page_number_physical;
        public string index_class;

        /// <summary>
        /// Returns the last page covered. A range from 12 to 15 gives 15, and a single page 8 gives
        /// 8.
        /// </summary>
        public int getLastPage()
        {
            if (is_range)
            {
                return end_of_range;
            }
            return page_number_physical;
        }
    }
}
