using ibex4.collections;
using ibex4.formattingobjects.tables;
using ibex4.logical;

namespace ibex4.visitors
{
    /// <summary>
    /// For FO tree walking this class is a mostly-transparent wrapper over the AreaStack
    /// object, providing it with push(), pop(), peek() methods.  One additional service it
    /// provides is keeping track of how many of the nodes in the stack are FOTableHeaders
    /// and making this available via getInsideATableHeader()
    /// </summary>
    internal class AreaStackWithTableHeaderCounter
    {
        /// <summary>
        /// This counts the FOTableHeader nodes now on the stack. It must rise and fall with push
        /// and pop.
        /// </summary>
        private int _header_depth_counter;

        private AreaStack _impl=new AreaStack();

        public GenericList getImplStackCopy()
        {
            return _impl.getImplStackCopy();
        }

        public void push(ObjectWithAttributes target)
        {
            if (target != null && target is FOTableHeader)
            {
                _header_depth_counter++;
            }

            _impl.push(target);
        }

        public bool getInsideATableHeader()
        {
            return _header_depth_counter > 0;
        }

        public ObjectWithAttributes peek()
        {
            return _impl.peek();
        }

        public int size()
        {
            return _impl.size();
        }

        public ObjectWithAttributes pop()
        {
            // Popping an empty stack returns null and resets the header count so it cannot drift.
            if (_impl.size() == 0)
            {
                _header_depth_counter = 0;
                return null;
            }

            object a = _impl.pop();
            if (a is FOTableHeader)
            {
                _header_depth_counter--;
            }

            return (ObjectWithAttributes)a;
        }
    }
}
