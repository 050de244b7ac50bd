/*
 * Orders CitedPage objects by physical page number, ascending, for IComparer-based sorts.
 */
using ibex4.interfaces;
using ibex4.indexing;

namespace ibex4.utils {
    internal class CitedPageComparer : System.Collections.IComparer {

        public int Compare(object o1, object o2) {
            if (ReferenceEquals(o1, o2)) {
                return 0;
            }
            int ret = 0;
            CitedPage hsp1 = o1 as CitedPage;
            CitedPage hsp2 = o2 as CitedPage;
            // A non-CitedPage argument compares as equal rather than throwing.
            if (hsp1 == null || hsp2 == null) {
                return ret;
            }

            // Page 3 against page 7 gives -4, so page 3 sorts first.
            return hsp1.page_number_physical - hsp2.page_number_physical;
        }
    }
}
