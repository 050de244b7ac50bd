/*
 * Keeps SVG nodes in last-in, first-out order on a GenericList, with the top of the stack at the
 * end of the list. When the stack is empty, peek and pop return null instead of failing, so
 * callers must check for null.
 */
using ibex4.collections;
using ibex4.interfaces;
using ibex4.svg.nodes;


namespace ibex4.svg
{
    // a stack of SVGNode; push, pop, peek
    internal class SVGNodeStack // holds SVG::Node
    {
        private GenericList _impl = new GenericList();
        public int size()
        {
            return GenericList.size(_impl);
        }
        public void push(Node node)
        {
            _impl.push_back(node);
        }
        public Node peek()
        {
            if (size() < 1) return null;
            return (Node)_impl[_impl.size()- 1];
        }
        public Node pop()
        {
            if (size() < 1) return null;
            Node item = (Node)_impl[_impl.size() - 1];
            _impl.remove_last();
            return item;
        }

    }

}
