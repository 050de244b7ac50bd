/*
 * Hands out one simple page master name per page by walking the page sequence master's ordered
 * subsequences. Each page takes two calls in order: getCurrentSimplePageMasterName picks or moves
 * to the active subsequence and asks it for a name, then advancePageSequence commits the state
 * chosen during that lookup and lets the subsequence count the page. A shared StateSummary carries
 * the page number and the first, last and blank flags into the subsequences. The most recent name
 * is cached and handed out again once the subsequences are exhausted.
 */
using System.Collections;

using ibex4.collections;
using ibex4.constants;
using ibex4.logging;
using ibex4.renderer;
using ibex4.exceptions;

namespace ibex4.formattingobjects
{
    internal
    class FOPageSequenceMaster : AbstractPageMaster
    {
        private GenericList _subsequences = new GenericList();

        /// <summary>
        /// The lookup reads _state and records its decision in _nextState, which becomes _state
        /// only in advancePageSequence, so a lookup repeated before advancing starts again from the
        /// same state.
        /// </summary>
        private eRepeatablePageMasterStates _state;
        private eRepeatablePageMasterStates _nextState;
        private StateSummary _stateSummary = new StateSummary();
        private Subsequence _currentSequence;
        private Subsequence _lastSequence;
        /// <summary>
        /// The most recent name handed out, reused when no subsequence can supply one.
        /// </summary>
        private string _lastName;
        private IEnumerator _iterator = null;

        public FOPageSequenceMaster(RenderingContext rc, string name) : base(rc, name)
        {
            reset();
        }

        public 
        override string getCurrentSimplePageMasterName( int logicalPageNumber, bool forcingBlankPage, bool forcingLastPage )
        {
            _stateSummary.setLogicalPageNumber( logicalPageNumber );
            _stateSummary.setIsBlankPage( forcingBlankPage );

            // The last-page flag is raised only when a blank page is forced as the last page, and
            // only reset clears it again.
            if ( forcingBlankPage )
            {
                if ( forcingLastPage )
                {
                    _stateSummary.setIsLastPageInSequence( true );
                }
            }

            if ( _subsequences.Count == 0 )
            {
                throw new IbexException("page-sequence-master has no sub-sequences");
            }

            switch ( _state )
            {
                // The first lookup starts the iterator at the first subsequence; the move to
                // running takes effect only in advancePageSequence, so a second lookup before that
                // restarts from the first subsequence.
                case eRepeatablePageMasterStates.before_first_call:
                {
                    _iterator = _subsequences.GetEnumerator();
                    _iterator.MoveNext();
                    _currentSequence = (Subsequence)_iterator.Current;
                    _nextState = eRepeatablePageMasterStates.running;

                    break;
                }

                case eRepeatablePageMasterStates.running:
                {
                    // A subsequence is left only when it reports itself completed, for example a
                    // single reference after its one page or a repeatable reference after
                    // maximum-repeats pages.
                    if (_currentSequence.getIsCompleted( _stateSummary ))
                    {
                        if ( _iterator.MoveNext() )
                        {
                            _currentSequence = (Subsequence)_iterator.Current;
                        }
                        else
                        {
                            Logger.getLogger().severe( "Ran out of subsequences in  page-sequence-master '" + getName() + "'" );
                            // The error state lasts only until the next advancePageSequence, which
                            // copies _nextState (running) back into _state; the next lookup then
                            // finds the iterator exhausted again and logs again.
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
                    Logger.getLogger().severe( "Unknown state in getCurrentSimplePageMaster()" );
                    _currentSequence = _lastSequence;

                    break;
                }
            }

            // _lastSequence keeps the most recent non-null subsequence, which the default branch
            // falls back to.
            if ( _currentSequence != null )
            {
                _lastSequence = _currentSequence;
            }

            if ( _currentSequence == null )
            {
                _currentSequence = _lastSequence;
            }

            if ( _currentSequence == null )
            {
                return _lastName;
            }

            // Reached once the last subsequence is exhausted, because the error path leaves that
            // completed subsequence current. Example: a single reference to A followed by a
            // repeatable reference to B with maximum-repeats 2 gives A, B and B, then B again from
            // _lastName on the fourth page.
            if (_currentSequence.getIsCompleted( _stateSummary ))
            {
                return _lastName;
            }

            string result = _currentSequence.getCurrentSimplePageMasterName( _stateSummary );

            _lastName = result;

            return result;
        }

        public
        override void advancePageSequence(  )
        {
            // Must follow a lookup, because before the first lookup _currentSequence is null and
            // this call would dereference it.
            _state = _nextState;            
            _currentSequence.advancePageSequence();
        }

        public
        override void reset(  )
        {
            // Resets every subsequence and marks the next page as the first in the sequence; the
            // iterator is rebuilt on the next lookup, and _lastName and _currentSequence keep
            // their values.
            _state = eRepeatablePageMasterStates.before_first_call;

            foreach(Subsequence s in _subsequences)
            {
                s.reset(  );
            }

            _stateSummary.setIsFirstPageInSequence( true );
            _stateSummary.setIsLastPageInSequence( false );
            _stateSummary.setIsBlankPage( false );
        }

        public
        void addSubsequence( Subsequence seq )
        {
            if ( seq != null )
            {
                _subsequences.push_back( seq );
                // The subsequence records this master as its container so it can report the parent
                // name.
                seq.setContainer( this );
            }
        }

        public
        override GenericList getAllSinglePageMasterNames()
        {
            GenericList results = new GenericList(  );

            if ( ! GenericList.empty( _subsequences ) )
            {
                foreach(Subsequence s in _subsequences)
                {
                    s.getAllSinglePageMasterNames( results );
                }
            }

            return results;
        }


        public string getNameOfPagePositionLastLayout( bool nowOnFirstPage ) 
        {
            if ( GenericList.empty(_subsequences) )
            {
                return null;
            }

            // Once paging has started only the active subsequence is consulted; before the first
            // lookup every subsequence is scanned in order and the first non-null answer wins.
            if ( _currentSequence != null )
            {
                if ( _currentSequence is FORepeatablePageMasterAlternatives )
                {
                    FORepeatablePageMasterAlternatives alternatives = (FORepeatablePageMasterAlternatives)_currentSequence;

                    string s = alternatives.getNameOfPagePositionLastLayout( nowOnFirstPage );

                    if ( s != null )
                    {
                        return s;
                    }
                }

                return null;
            }

            foreach(Subsequence seq in _subsequences)
            {
                if ( seq is FORepeatablePageMasterAlternatives )
                {
                    FORepeatablePageMasterAlternatives alternatives = (FORepeatablePageMasterAlternatives)seq;

                    string s = alternatives.getNameOfPagePositionLastLayout( nowOnFirstPage );

                    if ( s != null )
                    {
                        return s;
                    }
                }
            }

            return null;
        }

        public string getNameOfPagePositionOnlyLayout() 
        {
            if ( GenericList.empty(_subsequences) )
            {
                return null;
            }

            // Subsequence kinds other than alternatives are skipped; the first alternatives
            // subsequence with an 'only' entry supplies the name.
            foreach(Subsequence seq in _subsequences)
            {
                if ( seq is FORepeatablePageMasterAlternatives )
                {
                    FORepeatablePageMasterAlternatives alternatives = (FORepeatablePageMasterAlternatives)seq;

                    string s = alternatives.getNameOfPagePositionOnlyLayout();

                    if ( s != null )
                    {
                        return s;
                    }
                }
            }

            return null;
        }
    }
}
