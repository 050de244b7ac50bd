/*
 * Base index entry holding a start and end page. Subclasses override the range, open-ended and
 * update hooks, and getText formats the page or page range into a buffer.
 */
using xslfo.collections;

namespace xslfo.indexing {

    internal abstract class IndexEntry {
        protected int _startPage;
        protected int _endPage;

        public virtual bool isRangeForId(string id) { return false; }
        public virtual bool isOpenEnded() { return false; }
        public virtual void update(int pageno) { }

        public int getStartPage() { return _startPage; }
        public int getEndPage() { return _endPage; }

        /// <summary>
        /// A nonzero start with a lower end is printed as one page: start 12 with end 0 gives "12",
        /// while start 12 and end 15 with "-" give "12-15". N0 adds culture group separators, such
        /// as "1,234".
        /// </summary>
        public virtual void getText(System.Text.StringBuilder buff, string indexRangeSeparator) {
            if (_startPage != 0 && _endPage < _startPage) {
                _endPage = _startPage;
            }
            // simple version for open-ended entries
            if (_startPage == _endPage) {
                buff.AppendFormat("{0:N0}", _startPage);
                return;
            }
            // handle explicit range
            buff.AppendFormat("{0:N0}", _startPage).Append(indexRangeSeparator).AppendFormat("{0:N0}", _endPage);
        }

        public virtual void close() {
            // do nothing
        }
    }
}
