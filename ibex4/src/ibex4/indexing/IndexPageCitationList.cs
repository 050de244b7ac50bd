namespace ibex4.indexing
{
    using ibex4.collections;
    using ibex4.formattingobjects;
    using ibex4.utils;

    /// <summary>
    /// The pages cited by one index-page-citation-list: the pages of each index-key-reference in
    /// document order, and the list of citations after merging, which is what gets written.
    /// </summary>
    internal class IndexPageCitationList
    {
        private GenericList _index_key_references = new GenericList();
        private GenericList _merged_page_references = new GenericList();
        private bool _leave_separate;

        public void addPageReference(IndexKeyReference index_key_reference)
        {
            _index_key_references.push_back(index_key_reference);
        }

        /// <summary>
        /// Marks each cited page with the number of the index-key-reference that cited it.
        /// </summary>
        public void setIndexKeyReferenceNumbers(FOIndexPageCitationList fo_index_page_citation_list)
        {
            foreach (IndexKeyReference index_key_reference in _index_key_references)
            {
                foreach (CitedPage cited_page in index_key_reference.page_references.Values)
                {
                    cited_page.parent_ikr_number = index_key_reference.index_key_reference_number;
                }
            }
        }

        /// <summary>
        /// merge-pages-across-index-key-references="leave-separate": every key reference keeps
        /// its own citations, so a page cited by two references appears twice.
        /// </summary>
        public void mergePagesAcrossIndexKeyReferences_LeaveSep(FOIndexPageCitationList fo_index_page_citation_list)
        {
            _leave_separate = true;
            _merged_page_references.clear();
            foreach (IndexKeyReference index_key_reference in _index_key_references)
            {
                _merged_page_references.AddRange(index_key_reference.page_references.Values);
            }
        }

        /// <summary>
        /// merge-pages-across-index-key-references="merge": a page is cited once; the first key
        /// reference that cites it wins.
        /// </summary>
        public void mergePagesAcrossIndexKeyReferences_Merge(FOIndexPageCitationList fo_index_page_citation_list)
        {
            _leave_separate = false;
            _merged_page_references.clear();
            IbexSortedList pages = new IbexSortedList();
            foreach (IndexKeyReference index_key_reference in _index_key_references)
            {
                foreach (CitedPage cited_page in index_key_reference.page_references.Values)
                {
                    if (!pages.ContainsKey(cited_page.page_number_physical))
                    {
                        pages.Add(cited_page.page_number_physical, cited_page);
                        _merged_page_references.push_back(cited_page);
                    }
                }
            }
        }

        /// <summary>
        /// merge-sequential-page-numbers="merge": consecutive pages become one range, e.g. 4, 5
        /// and 6 give 4-6. Pages join a range only with the same index class and page sequence,
        /// and, when references are left separate, from the same key reference.
        /// </summary>
        public void StepB_MergeSequentialPageNumbers(FOIndexPageCitationList fo_index_page_citation_list)
        {
            _merged_page_references.Sort(new CitedPageComparer());
            GenericList result = new GenericList();
            foreach (CitedPage cited_page in _merged_page_references)
            {
                CitedPage range = null;
                foreach (CitedPage r in result)
                {
                    if (r.getLastPage() + 1 == cited_page.page_number_physical
                        && r.index_class == cited_page.index_class
                        && r.containing_page_sequence_ono == cited_page.containing_page_sequence_ono
                        && (!_leave_separate || r.parent_ikr_number == cited_page.parent_ikr_number))
                    {
                        range = r;
                    }
                }
                if (range == null)
                {
                    result.push_back(cited_page);
                }
                else
                {
                    range.is_range = true;
                    range.end_of_range = cited_page.page_number_physical;
                }
            }
            _merged_page_references = result;
        }

        public GenericList getMergedPageReferences()
        {
            return _merged_page_references;
        }
    }
}
