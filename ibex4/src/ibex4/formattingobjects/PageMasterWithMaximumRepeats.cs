/*
 * Counts the pages a repeatable subsequence has supplied and reports it completed once that count
 * reaches maximum-repeats. Without a maximum-repeats property it never completes.
 */
using ibex4.constants;
using ibex4.properties;
using ibex4.renderer;

namespace ibex4.formattingobjects
{
    /// <summary>
    /// This is an intermediate class; it has two concrete sub-types
    /// FORepeatablePageMasterReference
    /// FORepeatablePageMasterAlternatives
    /// </summary>
    internal
    abstract class PageMasterWithMaximumRepeats : Subsequence
    {
        private int _pagesDone;
        
        public PageMasterWithMaximumRepeats(RenderingContext rc) : base(rc)
        {

        }

        public
        override bool getIsCompleted( StateSummary stateSummary )
        {
            if ( getHasProperty( Ids.MAXIMUM_REPEATS ) )
            {
                Property maxp = get( Ids.MAXIMUM_REPEATS );

                // Example: with maximum-repeats 3 the check is false after 0, 1 and 2 advances and
                // true from the third advance on.
                if ( _pagesDone >= maxp.getInteger( this ) )
                {
                    return true;
                }
            }

            return false;
        }

        public override void advancePageSequence(  )
        {
            // Called once per committed page by the container's advancePageSequence.
            _pagesDone ++;
        }

        public override void reset()
        {
            _pagesDone = 0;
        }
    }
}
