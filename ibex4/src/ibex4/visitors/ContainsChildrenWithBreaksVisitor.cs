using ibex4.constants;
using ibex4.logical;

namespace ibex4.visitors
{
    /// <summary>
    /// This class is used to determine if a formatting object has children with page or column breaks
    /// </summary>
    internal class ContainsChildrenWithBreaksVisitor : VisitorWithStack
    {
        private bool _detect_page_break;
        private bool _detect_col_break;
        private bool _result;
        private bool _at_top_of_page = true;


        public ContainsChildrenWithBreaksVisitor(
                    bool detect_page_break, 
                    bool detect_col_break,
                    bool at_top_of_page)
        {
            _detect_col_break=detect_col_break;
            _detect_page_break=detect_page_break;
            _at_top_of_page=at_top_of_page;
        }

        public override void visit(ObjectWithAttributes target)
        {
            if(target==null)
            {
                return;
            }

            // Only the first part of a split object is checked. Later parts would find its breaks
            // a second time.
            if (target.getHasBeenSplit() && !target.getIsLeadingPart())
            {
                return;
            }

            string bef=target.get(Ids.BREAK_BEFORE).getString(target);
            // Break-before is checked only when the visitor is not at the top of the page.
            // Break-after is always checked.
            if(!_at_top_of_page)
            {
                if(_detect_col_break && "column".Equals(bef))
                {
                    _result=true;
                }
                if(_detect_page_break && "page".Equals(bef))
                {
                    _result=true;
                }
                if(_detect_page_break && "odd-page".Equals(bef))
                {
                    _result=true;
                }
                if(_detect_page_break && "even-page".Equals(bef))
                {
                    _result=true;
                }
            }
            //the following breaks are still relevant at the top of the page
            string aft=target.get(Ids.BREAK_AFTER).getString(target);
            if(_detect_col_break && "column".Equals(aft))
            {
                _result=true;
            }
            if(_detect_page_break && "page".Equals(aft))
            {
                _result=true;
            }
            if(_detect_page_break && "odd-page".Equals(aft))
            {
                _result=true;
            }
            if(_detect_page_break && "even-page".Equals(aft))
            {
                _result=true;
            }

            
            
        }

        /// <summary>
        /// Unlike the break-finding visitor, this one does not treat table headers as a special
        /// case.
        /// </summary>
        public override void pop()
        {
            ObjectWithAttributes area=peek();

            //this is kind of a hack: whether it's good or bad, there must need to be
            //a hack because the _at_top_of_page concept doesn't really map to the XSLFO
            //idea of a start of a page, but only begin elements.  Because of assumptions made
            //I suppose.
            if(area!=null && area.allocation_block_progression_dimension>0)
            { 
                _at_top_of_page = false;
            }

            base.pop();
        }

        public bool getResult()
        {
            return _result;
        }

        public override bool getFinished()
        {
            return getResult();
        }

        public override bool getVisitFormattedElements()
        {
            return false;
        }

        public override bool getVisitInlineContent()
        {
            return false;
        }

        public override bool getIsaBreakFindingVisitor()
        {
            return true;
        }
    }
}
