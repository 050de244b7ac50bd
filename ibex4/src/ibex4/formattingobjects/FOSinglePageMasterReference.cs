/*
 * Supplies its master-reference for exactly one page of a page sequence master. Lookups return the
 * name until advancePageSequence marks the reference completed, and any lookup after that throws.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.properties;
using ibex4.renderer;
using ibex4.exceptions;

namespace ibex4.formattingobjects
{
    internal 
    class FOSinglePageMasterReference : Subsequence
    {
        public eRepeatablePageMasterStates _state;
        public eRepeatablePageMasterStates _nextState;

        public FOSinglePageMasterReference(RenderingContext rc) : base(rc)
        {
        }

        public
        override void reset(  )
        {
            _state = eRepeatablePageMasterStates.before_first_call;
        }

        public
        override bool getIsCompleted( StateSummary stateSummary )
        {
            // Completion depends only on the internal state; the summary is not consulted.
            if ( _state == eRepeatablePageMasterStates.completed )
            {
                return true;
            }

            return false;
        }

        public 
        override string getCurrentSimplePageMasterName( StateSummary stateSummary )
        {
            // The page is counted and the first-page flag cleared before the state check, so even
            // a call that throws has already updated the summary.
            stateSummary.updateForNewPageCreation(); 

            switch ( _state )
            {
                case eRepeatablePageMasterStates.before_first_call:
                {
                    // Completion takes effect only when advancePageSequence copies _nextState into
                    // _state.
                    _nextState = eRepeatablePageMasterStates.completed;

                    return get(Ids.MASTER_REFERENCE).getString(this);                    
                }

                default:
                {
                    throw new IbexException("SinglePageMasterReference::getCurrentSimplePageMasterName called more than once" );
                }
            }
        }

        public override void advancePageSequence(  )
        {
            _state = _nextState;
        }

        public
        override void getAllSinglePageMasterNames( GenericList names )
        {
            names.push_back( get(Ids.MASTER_REFERENCE).getSpecifiedWithUnits() );
        }
    }
}
