/*
 * Decides whether a conditional page master reference applies to a page by testing its
 * page-position, odd-or-even and blank-or-not-blank values against the page state, returning false
 * at the first failed test. A null value or "any" skips a test, and a value not named in a test
 * passes it.
 */
using ibex4.constants;
using ibex4.logical;
using ibex4.properties;
using ibex4.renderer;

namespace ibex4.formattingobjects
{
    /// <summary>
    /// Summary description for ConditionalPageMasterReference.
    /// </summary>
    class ConditionalPageMasterReference : ObjectWithAttributes
    {
        public ConditionalPageMasterReference(RenderingContext rc) : base(rc) {}

        /// <summary>
        /// When acceptRestForAnyPage is true, "rest" matches every page; otherwise it rejects the
        /// first and the last page of the sequence. Example: page-position "first" with odd-or-even
        /// "even" fails on the first page when that page is odd, at the odd-or-even test.
        /// </summary>
        public bool matches(StateSummary state,bool acceptRestForAnyPage)
        {
            string page_position = get(Ids.PAGE_POSITION).getString(this);
            
            string odd_or_even = get(Ids.ODD_OR_EVEN).getString(this);
            
            string blank_or_not_blank = get(Ids.BLANK_OR_NOT_BLANK).getString(this);
            
            // "only" is not handled in this chain, so it passes here and is tested after the other
            // two properties.
            if (page_position != null && !page_position.Equals("any"))
            {
                if (page_position.Equals("first") && !state.isFirstPageInPageSequence())
                {
                    return false;
                }
                else if (page_position.Equals("last") && !state.isLastPageInPageSequence())
                {
                    return false;
                }
                else if (page_position.Equals("rest") && !acceptRestForAnyPage)
                {
                    if (state.isLastPageInPageSequence() || state.isFirstPageInPageSequence())
                        return false;
                }
            }

            if (odd_or_even != null && !odd_or_even.Equals("any"))
            {
                if (odd_or_even.Equals("odd") && !state.isOddPage())
                {
                    return false;
                }
                else if (odd_or_even.Equals("even") && state.isOddPage())
                {
                    return false;
                }
            }

            if (blank_or_not_blank != null && !blank_or_not_blank.Equals("any"))
            {
                if (blank_or_not_blank.Equals("blank") && !state.isBlankPage())
                {
                    return false;
                }
                else if (blank_or_not_blank.Equals("not-blank") && state.isBlankPage())
                {
                    return false;
                }
            }
            
            // A page-position of "only" matches only a page that is both first and last.
            if ("only".Equals(page_position) && !(state.isFirstPageInPageSequence() && state.isLastPageInPageSequence()))
            {
                return false;
            }

            return true;
        }
    }
}
