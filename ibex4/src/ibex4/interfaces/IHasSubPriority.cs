/*
 * Supplies two further integer priorities, sub and sub-sub, for finer ordering.
 */
using ibex4.renderer;

namespace ibex4.interfaces {
    interface IHasSubPriority {
        int getSubPriority();
        int getSubSubPriority();
    }

}
