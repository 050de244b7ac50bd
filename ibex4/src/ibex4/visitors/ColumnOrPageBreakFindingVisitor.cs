using ibex4.collections;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.logical;
using ibex4.regions;


namespace ibex4.visitors
{
    /// <summary>
    /// This class is used to search the formatting object tree for column or page breaks at the top level
    /// i.e., these are breaks, that if they are found within the object the visitor is applied to
    /// do not count.  This is done because it is only meaningful to set column or page breaks as children of
    /// another node--they are instructions to the exterior object about what to do, not to themselves.
    /// </summary>
    internal class ColumnOrPageBreakFindingVisitor : VisitorWithStack
    {
        private bool _break_found;
        private bool _at_top_of_page;
        private bool _break_is_column_break;

        private FORegion _region;

        /// <summary>
        /// The span test below runs only when the region has more than one column.
        /// </summary>
        private int _region_col_count = 1;
        private int _current_column_number = 0;//this is 1-based, or 0 if unkown.
        private ObjectWithAttributes _breaking_object = null;

        /// <summary>
        /// If the tree has no elements this method will never be called, and so
        /// the visitor will always indicate that no breaks were found
        /// </summary>
        public ColumnOrPageBreakFindingVisitor(FORegion region, bool top_of_page,int current_column_number)
        {
            _region = region;
            _at_top_of_page = top_of_page;
            _region_col_count = region.getColumnCount();
            _current_column_number = current_column_number;
        }

        public override bool getVisitFormattedElements()
        {
            return true;
        }

        public override bool getVisitInlineContent()
        {
            return false;
        }

        public bool getBreakIsColumnBreak()
        {
            return _break_is_column_break;
        }

        public ObjectWithAttributes getLastBreakBreakingObject()
        {
            return _breaking_object;
        }

        public override bool getIsaBreakFindingVisitor()
        {
            return true;
        }

        /// <summary>
        /// Checks run in this order: span overflow, then break-after, then break-before. The first
        /// match stops the visit.
        /// </summary>
        public override void visit(ObjectWithAttributes area)
        {
            //we only care about block level nodes.
            if (!(area is BlockLevelNode))
            {
                return;
            }

            BlockLevelNode block_node=(BlockLevelNode)area;

            
            //The first thing we need to do with a block is to peek at the make-up/span property on all nodes.
            //If with the block along it is greater than what is availabe in the column, seen as we're
            //having to clump and then send it through another region, then we need a column break
            
            if(_region_col_count>1)
            {
                int span=block_node.getSpan();
                // A span that would run past the last column needs a column break. For example,
                // with 3 columns, span 2 at column 2 gives 4 > 3.
                if(span>1 && span < int.MaxValue && span+_current_column_number > _region_col_count)
                {
                    _break_found=true;
                    _breaking_object=area;//we can assume that blocks are the only thing that have span>1
                    return;
                }
            }

            break_type ct=area.getPageOrColumnBreakAfter();
            if(ct!=break_type.none)
            {
                _break_found=true;
                // A page break-after records no breaking object. Only a column break-after sets
                // one.
                if(ct==break_type.column)
                {
                    _breaking_object=area;//we can assume that blocks are the only thing that have breaks
                    _break_is_column_break=true;
                }

                return;
            }
            
            ct=area.getPageOrColumnBreakBefore();
            if(ct!=break_type.none)
            {
                int pg_num=area.getRC().getPageNumberPhysical();
                bool is_even=(pg_num%2==0);

                // At the top of a page, only an even-page or odd-page break that would land on the
                // wrong parity counts. Plain page and column breaks are ignored here.
                if(_at_top_of_page)
                {
                    if(ct==break_type.even_page)
                    {
                        if(!is_even)
                        {
                            _breaking_object=area;
                            _break_found=true;
                        }
                    }
                    else if(ct==break_type.odd_page)
                    {
                        if(is_even)
                        {
                            _breaking_object=area;
                            _break_found=true;
                        }
                    }
                }

                //2010-18-04 reverse the implementation here: there's only trouble in thinking
                //that a break is at the top of the page  when in fact it's just a block that needed
                //to be done.  So catch everything: all kinds of breaks, and ignore a break if
                //the object thinks it's at the top of the page.  In that case it won't be a problem
                if(!_at_top_of_page)
                {
                    if(ct==break_type.column)
                    {
                        _break_found=true;
                        _break_is_column_break=true;
                        _breaking_object=area;
                        return;
                    }
                    else if(ct==break_type.page_before)
                    {
                        _break_found=true;
                        _breaking_object=area;
                        return;
                    }
                    else if(ct==break_type.even_page)
                    {
                        _breaking_object=area;
                        _break_found=true;
                        return;
                    }
                    else if(ct==break_type.odd_page)
                    {
                        _breaking_object=area;
                        _break_found=true;
                        return;
                    }
                }
            }
            
        }

        public override void pop()
        {
            // Once a popped node had a non-zero block-progression allocation, the visitor is no
            // longer at the top of the page. Nodes inside a table header do not count, because
            // headers repeat.
            ObjectWithAttributes area=peek();

            //this is kind of a hack: whether it's good or bad, there must need to be
            //a hack because the _at_top_of_page concept doesn't really map to the XSLFO
            //idea of a start of a page, but only begin elements.  Because of assumptions made
            //I suppose.
            if (area != null && area.allocation_block_progression_dimension > 0 && !m_stack.getInsideATableHeader())
            {
                _at_top_of_page = false;
            }

            base.pop();
        }

        public bool getFoundPageBreak()
        {
            return _break_found;
        }

        /// <summary>
        /// A found break stops the walk, so only the first break is recorded.
        /// </summary>
        public override bool getFinished()
        {
            return getFoundPageBreak();
        }
        

    }
}
