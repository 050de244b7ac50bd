/*
 * Index entry that starts at the given page and takes its end from the latest update; close raises
 * an unset or earlier end to the start page.
 */
using xslfo.collections;

namespace xslfo.indexing {

    // open-ended index-entry, used when no range specified
    internal class IndexEntryOpenEnded : IndexEntry {
        public IndexEntryOpenEnded(int arg) { _startPage = arg; }
        public override bool isOpenEnded() { return true; }
        public override void update(int arg) {
            _endPage = arg;
        }
        public override void close() {
            if (_startPage != 0 && _endPage < _startPage) {
                _endPage = _startPage;
            }
        }
    }
}
