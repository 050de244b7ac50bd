/*
 * Supplies the simple page master named by its master-reference property for every page it is
 * asked about, until the maximum-repeats count inherited from PageMasterWithMaximumRepeats marks
 * it completed.
 */
using ibex4.constants;
using ibex4.properties;
using ibex4.renderer;
using ibex4.exceptions;

namespace ibex4.formattingobjects
{

    internal 
    class FORepeatablePageMasterReference : PageMasterWithMaximumRepeats
    {
        public eRepeatablePageMasterStates _state;
        public eRepeatablePageMasterStates _nextState;

        public FORepeatablePageMasterReference(RenderingContext rc) : base (rc)
        {
        }

        /// <summary>
        /// Returns to the first-call state, and the base call zeroes the page count.
        /// </summary>
        public override void reset()
        {
            _state = eRepeatablePageMasterStates.before_first_call;

            base.reset();
        }

        public override string getCurrentSimplePageMasterName( StateSummary stateSummary )
        {
            switch ( _state )
            {
                case eRepeatablePageMasterStates.before_first_call:
                {
                    _nextState = eRepeatablePageMasterStates.running;

                    return get(Ids.MASTER_REFERENCE).getString(this);
                }

                default:
                {
                    _nextState = eRepeatablePageMasterStates.running;
                    
                    return get(Ids.MASTER_REFERENCE).getString(this);
                }
            }
        }

        public override void advancePageSequence()
        {
            _state = _nextState;
            
            // Besides the state change, the base call adds one to the page count that
            // getIsCompleted compares with maximum-repeats.
            base.advancePageSequence();
        }

        public override void getAllSinglePageMasterNames( ibex4.collections.GenericList names )
        {
            // Uses the specified text of master-reference rather than its resolved string.
            names.push_back(get(Ids.MASTER_REFERENCE).getSpecifiedWithUnits());
        }
    }
}
