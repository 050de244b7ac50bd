using ibex4.exceptions;
using ibex4.logical;

namespace ibex4.interfaces {
    /// <summary>
    /// Interface for objects which can be walked by ibex.utils.TreeWalker
    /// </summary>
    interface IVisitor {
        /// <summary>
        /// push and pop bracket the visit of each child. getFinished lets the walk stop early.
        /// </summary>
        void visit(ObjectWithAttributes target);
        void push(ObjectWithAttributes node);
        void pop();
        bool getFinished();
        bool getVisitFormattedElements();
        bool getVisitInlineContent();
        bool getIsaBreakFindingVisitor();
    }
}
