/*
 * A named forward reference that can be checked for emptiness and given an XObject placeholder.
 */
using ibex4.destinations.pdf;

namespace ibex4.interfaces {
    interface IContainsForwardReference {
        string getName();
        void setPlaceHolder(XObjectPlaceHolder obj);
        bool isEmpty();
    }
}
