/*
 * Searches the block-level descendants of a base object for a forced page or column break and
 * records the first kind found, skipping the base object itself. A break-before is honoured only
 * once content with height has been left behind, while a break-after counts anywhere. Inline
 * content is not visited.
 */
namespace ibex4.visitors
{
    using ibex4.constants;
    using ibex4.formattingobjects;
    using ibex4.interfaces;
    using ibex4.logical;

    internal class PageBreakFindingVisitorExcludeTopLevel : VisitorWithStack, IVisitFormattedContent
    {
        private ObjectWithAttributes _base_object;
        /// <summary>
        /// True at the start when the caller says so; cleared once an object with positive
        /// block-progression dimension is popped, and never set again.
        /// </summary>
        private bool _at_top_of_page;
        private break_type _type_of_break_found;

        public PageBreakFindingVisitorExcludeTopLevel(ObjectWithAttributes base_object, bool top_of_page)
        {
            this._at_top_of_page = top_of_page;
            this._base_object = base_object;
        }

        public override bool getVisitFormattedElements()
        {
            return true;
        }

        public override bool getVisitInlineContent()
        {
            return false;
        }

        public break_type getBreak()
        {
            return this._type_of_break_found;
        }

        public override bool getFinished()
        {
            // True once any break other than none has been recorded.
            return (this._type_of_break_found != break_type.none);
        }

        public override void pop()
        {
            // The object on top is the one being left; once it had height, later siblings are no
            // longer at the top of the page.
            ObjectWithAttributes attributes = this.peek();
            if ((attributes != null) && (attributes.block_p_d > 0))
            {
                this._at_top_of_page = false;
            }
            base.pop();
        }

        public override void visit(ObjectWithAttributes area)
        {
            // Reference equality, so only the very object passed in is skipped.
            if (!object.ReferenceEquals(this._base_object, area))
            {
                if (area is BlockLevelNode)
                {
                    // Any break-after, even a column one, is reported as a page break, and it
                    // counts even at the top of the page.
                    break_type breakAfter = area.getPageBreakAfter();
                    if (breakAfter != break_type.none)
                    {
                        this._type_of_break_found = break_type.page;
                    }
                    else
                    {
                        break_type pageBreakBefore = area.getPageBreakBefore();
                        // A break-before at the top of the page is ignored, since a new page or
                        // column would be empty.
                        if (!this._at_top_of_page)
                        {
                            if (pageBreakBefore == break_type.column)
                            {
                                this._type_of_break_found = break_type.column;
                            }
                            else if (pageBreakBefore == break_type.page)
                            {
                                this._type_of_break_found = break_type.page;
                            }
                            else
                            {
                                // Even and odd page breaks trigger only on the wrong parity: on
                                // page 3 an even-page break gives a page break, while on page 4 it
                                // gives none.
                                int num = area.getRC().getPhysicalPageNumber();
                                bool flag = false;
                                if ((num % 2) == 0)
                                {
                                    flag = true;
                                }
                                if ((pageBreakBefore == break_type.even_page) && !flag)
                                {
                                    this._type_of_break_found = break_type.page;
                                }
                                if ((pageBreakBefore == break_type.odd_page) && flag)
                                {
                                    this._type_of_break_found = break_type.page;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
