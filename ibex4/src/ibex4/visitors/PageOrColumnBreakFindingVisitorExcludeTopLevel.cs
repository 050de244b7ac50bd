/*
 * Searches the block-level nodes under a base object, skipping the base itself, for a break that
 * should end the current page or column, and stores its kind for getBreak. getFinished becomes
 * true as soon as one is stored. Break-after values are checked first and take precedence. How
 * break-before values count depends on whether the walk is still at the top of the page or column.
 * Both top flags start from the constructor and are cleared in pop.
 */
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.logical;

namespace ibex4.visitors;

internal class PageOrColumnBreakFindingVisitorExcludeTopLevel : VisitorWithStack
{
    /// <summary>
    /// getFinished treats any value other than none as a found break.
    /// </summary>
    private break_type _type_of_break_found;
    private bool _at_top_of_page = false;
    private bool _at_top_of_column = false;
    private ObjectWithAttributes _base_object;

    public PageOrColumnBreakFindingVisitorExcludeTopLevel(
                                                           ObjectWithAttributes base_object,
                                                           bool top_of_page,
                                                           bool at_top_of_column
    )
    {
        this._at_top_of_page = top_of_page;
        this._base_object = base_object;
        this._at_top_of_column = at_top_of_column;
    }

    public override bool getIsaBreakFindingVisitor()
    {
        return true;
    }

    public override bool getVisitFormattedElements()
    {
        return true;
    }

    public override bool getVisitInlineContent()
    {
        return false;
    }

    public override void visit(ObjectWithAttributes area)
    {
        if (ReferenceEquals(_base_object, area)) return;
        if (area is BlockLevelNode)
        {
            break_type break_after = area.getPageOrColumnBreakAfter();
            // A column break-after reports column; every other break-after that is not none is
            // reported as page_after.
            if (break_after != break_type.none)
            {
                if (break_after == break_type.column)
                {
                    _type_of_break_found = break_type.column;
                    return;
                }

                _type_of_break_found = break_type.page_after;
                return;
            }

            break_type break_before = area.getPageOrColumnBreakBefore();
            // An even physical page number sets force_even_page: page 4 sets it and page 5 does
            // not.
            int pageno = area.getRC().getPageNumberPhysical();
            bool force_even_page = false;
            if (pageno % 2 == 0) force_even_page = true;
            // At the top of a page only parity matters. An even_page break on an odd page, or an
            // odd_page break on an even page, reports page_before. Any other break-before,
            // including column and plain page breaks, is ignored.
            if (_at_top_of_page)
            {
                if (break_before == break_type.even_page)
                {
                    if (force_even_page == false)
                    {
                        _type_of_break_found = break_type.page_before;
                        return;
                    }
                }
                else if (break_before == break_type.odd_page)
                {
                    if (force_even_page)
                    {
                        _type_of_break_found = break_type.page_before;
                        return;
                    }
                }
                return;
            }

            // Below the top of the page, a column break-before counts only when the walk is not at
            // the top of a column.
            if (!_at_top_of_column && break_before == break_type.column)
            {
                _type_of_break_found = break_type.column;
            }

            if (break_before == break_type.page_before)
            {
                _type_of_break_found = break_type.page_before;
                return;
            }

            // Below the top of the page, parity breaks report page_before whatever the current
            // page number is.
            if (break_before == break_type.even_page)
            {
                _type_of_break_found = break_type.page_before;
            }

            if (break_before == break_type.odd_page)
            {
                _type_of_break_found = break_type.page_before;
            }
        }
    }

    public override void pop()
    {
        // peek before base.pop gives the node being left. Once that node has a positive block
        // extent, both flags are cleared, so nodes visited afterwards are treated as below the
        // top.
        ObjectWithAttributes tp = peek();
        if (tp != null)
        {
            if (tp.allocation_block_progression_dimension > 0)
            {
                _at_top_of_page = false;
                _at_top_of_column = false;
            }
        }

        base.pop();
    }

    public break_type getBreak()
    {
        return _type_of_break_found;
    }

    public override bool getFinished()
    {
        return _type_of_break_found != break_type.none;
    }
}
