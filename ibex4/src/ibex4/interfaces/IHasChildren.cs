using ibex4.logical;

namespace ibex4.interfaces {
    // used in [BPHelper.cs] mainly to experiment with giving keeps to
    // blocks which are actually the lowest priority or even last
    // child of their parent

    interface IHasChildren {
        /// <summary>
        /// The last and first children are returned by their base type. remove_last drops the final
        /// child.
        /// </summary>
        ObjectWithAttributes getLastChild();
        ObjectWithAttributes getFirstChild();
        int getCountOfChildren();
        void remove_last();
    }

    /// <summary>
    /// The vertical and horizontal counts can differ from the total child count.
    /// </summary>
    interface IHasVerticalChildren : IHasChildren {
        int getCountOfVerticalChildren();
    }

    interface IHasHorizontalChildren : IHasChildren {
        int getCountOfHorizontalChildren();
    }
    
}
