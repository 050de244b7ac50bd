/*
 * Carries the per-page facts that subsequences and conditional references test: the logical page
 * number, the first, last and blank page flags, and a count of pages allocated.
 * FOPageSequenceMaster sets the number and flags before each lookup, and the single reference and
 * alternatives subsequences call updateForNewPageCreation after choosing a master.
 */
namespace ibex4.formattingobjects
{
    internal 
    class StateSummary
    {
        private bool _isFirstPageInPageSequence;
        private bool _isLastPageInPageSequence;
        private int _logical_page_number;
        private bool _isBlankPage;
        private int _pagesAllocatedFromSequence;

        public StateSummary()
        {
            _isBlankPage = false;
        }

        public void updateForNewPageCreation()
        {
            _isFirstPageInPageSequence = false;
            // Counts every call; no member here resets the count.
            _pagesAllocatedFromSequence ++;
        }

        public int getPagesAllocatedFromSequence(  )
        {
            return _pagesAllocatedFromSequence;
        }

        public bool isOddPage(  )
        {
            // Odd means not divisible by two, so 3 and -3 are both odd and 0 is even.
            return !( _logical_page_number % 2 == 0 );
        }

        public bool isFirstPageInPageSequence(  )
        {
            return _isFirstPageInPageSequence;
        }

        public bool isLastPageInPageSequence(  )
        {
            return _isLastPageInPageSequence;
        }

        public bool isBlankPage(  )
        {
            return _isBlankPage;
        }

        public
        void setIsFirstPageInSequence( bool isFirst )
        {
            _isFirstPageInPageSequence = isFirst;
        }

        public
        void setIsLastPageInSequence( bool isLast )
        {
            _isLastPageInPageSequence = isLast;
        }

        public
        void setIsBlankPage( bool isBlank )
        {
            _isBlankPage = isBlank;
        }

        public
        void setLogicalPageNumber( int value )
        {
            _logical_page_number = value;
        }
    }
}
