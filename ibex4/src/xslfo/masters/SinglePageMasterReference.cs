/*
 * Supplies its master-name for exactly one page. The first call moves it from uninitialised to
 * running, after which completed() is true and any further call throws until reset is called.
 */
namespace xslfo.masters {
    using System;
    using xslfo.constants;
    using torbera.exceptions;
    using xslfo.logical;
    using xslfo.renderer;
    using torbera.logging;
    using xslfo.properties; /// <summary>
    /// <p>Represents the XSL-FO element
    /// <em>fo:single-page-master-reference</em>.</p>
    /// </summary>
    /// <seealso cref="xslfo.masters.Subsequence">Subsequence</seealso>
    class SinglePageMasterReference : Subsequence {
        /// <summary>
        /// Used to check we do not re-enter the sequence.
        /// </summary>
        public eRepeatablePageMasterStates _state;

        public SinglePageMasterReference(RenderingContext rc) : base(rc) {
        }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public override void reset() {
            // Rewinds to uninitialised so the reference can give its single page again in a new
            // page sequence.
            _state = eRepeatablePageMasterStates.uninitialised;
        }

        /// <summary>
        /// Running means the single page has already been given out, so the containing master must
        /// move past this reference instead of calling it again.
        /// </summary>
        public override bool completed() {
            if ((_state == eRepeatablePageMasterStates.running)) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public override String getCurrentSimplePageMasterName(StateSummary stateSummary) {
            // The StateSummary is advanced before the state check, so it is updated even on the
            // call that throws.
            stateSummary.updateForNewPageCreation();
            switch (_state) {
                case eRepeatablePageMasterStates.uninitialised:
                    {
                        _state = eRepeatablePageMasterStates.running;
                        return @get((Int16)PropertyNumbers.MASTER_NAME).getString(this);
                    }

                case eRepeatablePageMasterStates.running:
                default:
                    {
                        throw new TORBERAException("SinglePageMasterReference::getCurrentSimplePageMasterName called more than once");
                    }
            }
        }
    }
}
