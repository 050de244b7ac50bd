using ibex4.formattingobjects.inline;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.visitors
{
    /// <summary>
    /// This class is used to test if the entire sub-tree has more than the
    /// set max number of nodes.  It has a max count, and when that many nodes
    /// are apparent, it breaks.
    /// Non-empty PCDATA nodes count their letters, other nodes count as one.
    /// </summary>
    internal class NodeCountingVisitorWithLetters : VisitorWithStack
    {
        private int _max_to_count;
        private int _count;

        public NodeCountingVisitorWithLetters(int max_to_count)
        {
            _max_to_count = max_to_count;
        }

        public override bool getVisitFormattedElements()
        {
            return false;
        }

        public override bool getVisitInlineContent()
        {
            return false;
        }

        public override void visit(ObjectWithAttributes area)
        {
            if (area is PCDATA)
            {
                PCDATA pc = (PCDATA)area;
                // Empty PCDATA adds nothing. Non-empty text adds its letter count, and every other
                // node adds one.
                if (pc.empty() == false)
                {
                    _count+=pc.getLetterCount();
                    return;
                }
            }
            else
            {
                _count++;
            }
        }

        public int getCount()
        {
            return _count;
        }

        public void reset()
        {
            _count = 0;
        }

        /// <summary>
        /// The walk stops once the count reaches the maximum. The count can then go past the
        /// maximum by up to the size of the last text node.
        /// </summary>
        public override bool getFinished()
        {
            return _count >= _max_to_count;
        }
    }
}
