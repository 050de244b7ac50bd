/*
 * Picks the simple page master name for each new page by walking an ordered list of subsequences,
 * each of which hands out names until its completed() turns true. getCurrentSimplePageMasterName
 * runs a small state machine. The first call opens an enumerator on the list, later calls advance
 * it when the current subsequence reports it is done, and running out moves the master into an
 * error state. One StateSummary gets the logical page number on each call and is passed to every
 * subsequence so it can test the page's position. reset must be called before the master is reused
 * for a new page sequence.
 */
namespace xslfo.masters {
    using System;
    using System.Collections;
    using xslfo.collections;
    using xslfo.constants;
    using torbera.exceptions;
    using xslfo.renderer;
    using torbera.logging; /// <summary>
    /// <p>This class implements a runtime resolved page sequence master.  The logic
    /// below resolves things at runtime, including references to page-position="last".</p>
    /// </summary>
    /// <seealso cref="xslfo.masters.AbstractPageMaster">AbstractPage
    /// Master</seealso>
    class PageSequenceMaster : AbstractPageMaster {
        /// <summary>
        /// Moves from uninitialised to running on the first lookup and to error when the list is
        /// exhausted; reset puts it back to uninitialised.
        /// </summary>
        private eRepeatablePageMasterStates _state;
        private Subsequence _currentSequence;
        private Subsequence _lastSequence;
        /// <summary>
        /// Name given by the last lookup that reached a subsequence; it is returned unchanged in
        /// the error state or when the current subsequence is done, and it is null before any
        /// lookup succeeds.
        /// </summary>
        private String _lastName;

        /// <summary>
        /// Used to iterate through the subsequences
        /// </summary>
        private IEnumerator _iterator;

        /// <summary>
        /// Shared by all subsequences of this master: they advance it through
        /// updateForNewPageCreation, and reset sets its first, last and blank flags.
        /// </summary>
        private StateSummary _stateSummary = new StateSummary();

        /// <summary>
        /// Used to store the subsequences
        /// </summary>
        private GenericList _subsequences = new GenericList();

        /// <summary>
        /// Creates a new instance of PageSequenceMaster
        /// </summary>
        public PageSequenceMaster(RenderingContext rc, String name) : base(rc, name) {
            // Sets the initial state and StateSummary flags; the subsequence list is still empty
            // at this point, so no subsequence is reset here.
            reset();
        }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public override String getCurrentSimplePageMasterName(int logicalPageNumber) {
            _stateSummary.setLogicalPageNumber(logicalPageNumber);
            // The empty-list test comes before the state switch, so even a master already in the
            // error state throws here.
            if (_subsequences.Count == 0) {
                throw new TORBERAException("page-sequence-master has no sub-sequences");
            }
            switch (_state) {
                case eRepeatablePageMasterStates.uninitialised:
                    {
                        // The first subsequence is taken without asking completed(); that test
                        // only happens after the switch.
                        _iterator = _subsequences.GetEnumerator();
                        _iterator.MoveNext();
                        _currentSequence = (Subsequence)_iterator.Current;
                        _state = eRepeatablePageMasterStates.running;
                        break;
                    }

                case eRepeatablePageMasterStates.running:
                    {
                        // Advances at most one subsequence per call, so if the next one is also
                        // already completed, the check after the switch returns the previous name.
                        // A subsequence whose completed() stays false, such as
                        // RepeatablePageMasterAlternatives, is used for every remaining page.
                        if (_currentSequence.completed()) {
                            if (_iterator.MoveNext()) {
                                _currentSequence = (Subsequence)_iterator.Current;
                            }
                            else {
                                Logger.getLogger().severe((("Ran out of subsequences in " + " page-sequence-master '") + getName()) + '\'');
                                // The current subsequence is still the completed one, so this call
                                // returns the last name. Later calls take the error case and
                                // consult no subsequence.
                                _state = eRepeatablePageMasterStates.error;
                            }
                        }
                        break;
                    }

                case eRepeatablePageMasterStates.error:
                    {
                        return _lastName;
                    }

                default:
                    {
                        Logger.getLogger().severe("Unknown state in getCurrentSimplePageMaster()");
                        // Falls back to the subsequence chosen on the previous call.
                        _currentSequence = _lastSequence;
                        break;
                    }
            }
            // Remembers this call's subsequence so that the default case and the null fallback
            // just below can reuse it.
            if (_currentSequence != null) {
                _lastSequence = _currentSequence;
            }
            if (_currentSequence == null) {
                _currentSequence = _lastSequence;
            }
            if (_currentSequence == null) {
                return _lastName;
            }
            else {
                // A finished subsequence gives no new name. Returning the previous one keeps pages
                // coming, for example after a single-page-master-reference has supplied its only
                // page and no further subsequence exists.
                if (_currentSequence.completed()) {
                    return _lastName;
                }
            }
            String name = _currentSequence.getCurrentSimplePageMasterName(_stateSummary);
            _lastName = name;
            return name;
        }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public override void reset() {
            // Only the state is rewound here; the uninitialised case opens a fresh enumerator on
            // the next lookup.
            _state = eRepeatablePageMasterStates.uninitialised;
            foreach (Subsequence s in _subsequences) {
                s.reset();
            }
            // Marks the next page as first in the sequence; the first subsequence lookup clears
            // this flag again through updateForNewPageCreation.
            _stateSummary.setIsFirstPageInSequence(true);
            _stateSummary.setIsLastPageInSequence(false);
            _stateSummary.setIsBlankPage(false);
        }

        public void addSubsequence(Subsequence s) {
            if (s != null) {
                _subsequences.Add(s);
                // Null references are ignored. Each added subsequence records this master as its
                // container, and the list order is the order in which pages draw on them.
                s.setContainer(this);
            }
        }


        /// <summary>
        /// By looking ahead it finds out which
        /// simple page master was last and returns its name
        /// or 'NULL' if a page-position="last" is invalid such
        /// as when nesting pagesequencemasters.
        /// </summary>
        /// <param name="nowOnFirstPage"></param>
        /// <returns></returns>
        public String NameOfPagePositionLastLayout(bool nowOnFirstPage) {
            // Only RepeatablePageMasterAlternatives subsequences are asked, in list order, and the
            // first non-null name wins. Other subsequence types are skipped, so a master built
            // only from single or repeatable references returns null.
            if ((_subsequences == null) || (_subsequences.size() == 0)) {
                return null;
            }
            foreach (Subsequence s in _subsequences) {
                if (s is RepeatablePageMasterAlternatives) {
                    RepeatablePageMasterAlternatives r = (RepeatablePageMasterAlternatives)s;
                    String name = r.NameOfPagePositionLastLayout(nowOnFirstPage);
                    if (name != null) {
                        return name;
                    }
                }
            }
            return null;
        }
    }
}
