using System.Collections;
using System.Collections.Generic;
using ibex4.collections;

namespace ibex4.interfaces {
    /// <summary>
    /// Ideal interface to use when you want to 
    /// return one or more abstract items to an interface where
    /// you can't know what the contents will be.
    /// </summary>
    interface IReadOnlyList : IEnumerable {
        /// <summary>
        /// Items are returned untyped. subset applies a selector and returns another read-only
        /// view.
        /// </summary>
        object getAtUntyped(int i);
        int size();
        bool empty();
        IReadOnlyList subset(ListSelector selector);
        object last_untyped();
    }
}
