namespace xslfo.indexing {
    // IndexEntry for references (from <index-page-citation-ref "id">).
    internal class IndexEntryRange : IndexEntry {
        private string _id;

        /// <summary>
        /// The end page stays 0 until update or setEndPageNumber is called. Until then getText
        /// prints the start page alone.
        /// </summary>
        public IndexEntryRange(string id, int pageno) {
            _id = id;
            _startPage = pageno;
        }

        /// <summary>
        /// A null id never matches, even if this entry's own id is null.
        /// </summary>
        public override bool isRangeForId(string id) {
            if (id != null && id.Equals(_id)) {
                return true;
            }
            return false;
        }

        // doubles as end page for ranges, and only page for
        // simple open-ended references
        public override void update(int pageno) {
            _endPage = pageno;
        }

        public void setStartPageNumber(int arg) {
            _startPage = arg;
        }

        public void setEndPageNumber(int arg) {
            _endPage = arg;
        }
    }
}
