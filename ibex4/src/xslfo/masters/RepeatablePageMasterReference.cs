/*
 * Hands out one master-name repeatedly, counting the pages it gives, until the count reaches the
 * maximum-repeats property; completed() then tells the containing page sequence master to move on.
 */
namespace xslfo.masters {
    using System;
    using xslfo.constants;
    using xslfo.logical;
    using xslfo.renderer;
    using xslfo.utils;
    using xslfo.properties; /// <summary>
    /// <p>Represents an fo:repeatable-page-master-reference element.</p>
    /// </summary>
    /// <seealso cref="xslfo.masters.Subsequence">Subsequence</seealso>
    class RepeatablePageMasterReference : Subsequence {
        /// <summary>
        /// Pages handed out since the last reset; the first call sets it to 1 and each later call
        /// increments it.
        /// </summary>
        private int _pagesDone;

        /// <summary>
        /// Used to check we do not re-enter the sequence
        /// </summary>
        public eRepeatablePageMasterStates _state;

        public RepeatablePageMasterReference(RenderingContext rc) : base(rc) {
            }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public override void reset() {
            _state = eRepeatablePageMasterStates.uninitialised;
            _pagesDone = 0;
        }

        /// <summary>
        /// Example: with maximum-repeats 3, calls one to three set the count to 1, 2 and 3, so
        /// completed() turns true after the third page. With 0 it is true before any page is given.
        /// </summary>
        public override bool completed() {
            Property p = @get((Int16)PropertyNumbers.MAXIMUM_REPEATS);
            if (_pagesDone >= p.getInteger()) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        public override String getCurrentSimplePageMasterName(StateSummary stateSummary) {
            // The shared StateSummary is advanced on every call, before the name is read.
            stateSummary.updateForNewPageCreation();
            switch (_state) {
                case eRepeatablePageMasterStates.uninitialised:
                    {
                        _state = eRepeatablePageMasterStates.running;
                        _pagesDone = 1;
                        return @get((Int16)PropertyNumbers.MASTER_NAME).getString(this);
                    }

                case eRepeatablePageMasterStates.running:
                default:
                    {
                        _pagesDone++;
                        return @get((Int16)PropertyNumbers.MASTER_NAME).getString(this);
                    }
            }
        }
    }
}
