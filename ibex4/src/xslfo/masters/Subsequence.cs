namespace xslfo.masters {
    using System;
    using xslfo.collections;
    using xslfo.constants;
    using torbera.exceptions;
    using xslfo.logical;
    using xslfo.renderer;
    using torbera.logging; /// <summary>
    /// Superclass for
    /// <see cref="xslfo.masters.SinglePageMasterReference">SinglePageMasterReference</see>
    /// , and
    /// <see cref="xslfo.masters.RepeatablePageMasterReference">RepeatablePageMasterReference</see>
    /// .
    /// </summary>
    abstract class Subsequence : ObjectWithAttributes {
        /// <summary>
        /// Set by PageSequenceMaster.addSubsequence; getParentName throws NullReferenceException
        /// until then.
        /// </summary>
        private PageSequenceMaster _container;

        public Subsequence(RenderingContext rc)
            : base(rc) {
        }

        internal void setContainer(PageSequenceMaster containingPageSequenceMaster) {
            _container = containingPageSequenceMaster;
        }

        /// <returns> the containing pagesequence master name </returns>
        public String getParentName() {
            return _container.getName();
        }

        /// <summary>
        /// Resets the subsequence to a pristine 'undone' state ready
        /// for use on a new fo:page-sequence
        /// </summary>
        public abstract void reset();

        /// <summary>
        /// Tells the owning PageSequenceMaster whether to move on to the next subsequence.
        /// </summary>
        public abstract bool completed();

        /// <summary>
        /// Implementations call stateSummary.updateForNewPageCreation, which clears the first-page
        /// flag.
        /// </summary>
        public abstract String getCurrentSimplePageMasterName(StateSummary stateSummary);
    }
}
