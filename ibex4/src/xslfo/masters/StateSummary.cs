/*
 * Holds the page facts a subsequence tests when choosing a master: first, last and blank flags,
 * the logical page number and a running count of pages given out. A page sequence master shares
 * one instance across all of its subsequences.
 */
namespace xslfo.masters {
    using torbera.logging;

    /// <summary>
    /// <p>Encapsulates the announcement
    /// of the current properties one might need to know about
    /// a page to apply page selection rules</p>
    /// </summary>
    class StateSummary {
        private bool _isFirstPageInPageSequence;
        private bool _isLastPageInPageSequence;
        private int _logicalPageNumber;
        private bool _isBlankPage;
        /// <summary>
        /// Incremented by each updateForNewPageCreation and not reset by any method here.
        /// </summary>
        private int _pagesAllocatedFromSequence;

        /// <summary>Creates a new instance of StateSummary</summary>
        public StateSummary() {
            _isBlankPage = false;
        }

        /// <summary>
        /// Called for each page a subsequence gives out, so after the first flag is set only the
        /// next lookup sees it as true.
        /// </summary>
        public void updateForNewPageCreation() {
            _isFirstPageInPageSequence = false;
            _pagesAllocatedFromSequence++;
        }

        public bool isOddPage() {
            // Uses the logical page number: 7 gives true and 4 gives false. A negative odd number
            // such as -3 also gives true, since its remainder is -1.
            return !((_logicalPageNumber % 2) == 0);
        }

        public bool isFirstPageInPageSequence() { 
            return _isFirstPageInPageSequence;
        }

        public bool isLastPageInPageSequence() { 
            return _isLastPageInPageSequence;
        }

        public bool isBlankPage() { 
            return _isBlankPage;
        }

        public void setIsFirstPageInSequence(bool isFirst) { 
            _isFirstPageInPageSequence = isFirst;
        }

        public void setIsLastPageInSequence(bool isLast) { 
            _isLastPageInPageSequence = isLast;
        }

        public void setIsBlankPage(bool isBlank) {
            _isBlankPage = isBlank;
        }

        public void setLogicalPageNumber(int value) { 
            _logicalPageNumber = value;
        }
    }
}
