/*
 * Orders IHasSubPriority objects by sub-priority, ascending. The same reference, or an argument of
 * another type, compares as equal.
 */
using ibex4.interfaces;
using ibex4.collections;

namespace ibex4.utils {
    internal class TextSequenceComparer : System.Collections.IComparer {

        public int Compare(object o1, object o2) {
            if (ReferenceEquals(o1, o2)) {
                return 0;
            }
            int ret = 0;
            IHasSubPriority hsp1 = o1 as IHasSubPriority;
            IHasSubPriority hsp2 = o2 as IHasSubPriority;
            if(hsp1 == null || hsp2 == null) {
                return ret;
            }

            int i1 = hsp1.getSubPriority();
            int i2 = hsp2.getSubPriority();
            // Sub-priorities 2 and 5 give -3, so the object with 2 sorts first.
            return i1 - i2;
        }
    }
}
