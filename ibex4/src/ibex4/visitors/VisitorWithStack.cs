/*
 * Base for tree-walking visitors that keeps the chain of nodes currently open. push and pop mirror
 * entering and leaving a node and update both the area stack, which counts table headers, and a
 * separate stack of open FOTable nodes. Subclasses supply visit, state whether formatted elements
 * and inline content are visited, and can override getFinished to stop a walk early.
 */
using System.Collections;
using ibex4.collections;
using ibex4.formattingobjects.tables;
using ibex4.interfaces;
using ibex4.logical;

namespace ibex4.visitors
{
    //this class corresponds to the idea that it will keep a stack of elements according to their level, because the
    //logical tree can have meaning
    internal abstract class VisitorWithStack : IVisitor
    {
        protected AreaStackWithTableHeaderCounter m_stack=new AreaStackWithTableHeaderCounter();
        /// <summary>
        /// Holds only FOTable nodes, innermost on top, so getContainingTable can answer without
        /// searching the area stack.
        /// </summary>
        private Stack _stack_of_tables = new Stack();


        public GenericList getImplStackCopy()
        {
            return m_stack.getImplStackCopy();
        }

        //return the head of the stack
        protected ObjectWithAttributes peek()
        {
            return m_stack.peek();
        }

        
        public virtual void push(ObjectWithAttributes target)
        {
            m_stack.push(target);

            if (target is FOTable)
            {
                _stack_of_tables.Push(target);
            }
        }

        public virtual void pop()
        {
            // Assumes pushes and pops are balanced: a table popped from the area stack is taken to
            // be the top of the table stack.
            object o = m_stack.pop();

            if (o is FOTable)
            {
                _stack_of_tables.Pop();
            }
        }

        public virtual bool getFinished()
        {
            return false;
        }

        /// <summary>
        /// Returns null when no table is open.
        /// </summary>
        protected FOTable getContainingTable()
        {
            if (_stack_of_tables.Count == 0)
            {
                return null;
            }

            return (FOTable)_stack_of_tables.Peek();
        }

        public virtual bool getIsaBreakFindingVisitor()
        {
            return false;
        }

        public abstract void visit(ObjectWithAttributes target);

        public abstract bool getVisitFormattedElements();

        public abstract bool getVisitInlineContent();

    }

}
