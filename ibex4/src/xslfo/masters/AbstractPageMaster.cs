namespace xslfo.masters {
    using System;
    using xslfo.renderer;
    using xslfo.logical;
    using xslfo.collections;
    using xslfo.constants;
    using xslfo.utils; /// <summary>
    /// <p>Represents an XSFO <em>fo:page-master</em>
    /// element.</p>
    /// </summary>
    /// <seealso cref="xslfo.logical.ObjectWithAttributes">ObjectWithAttributes</seealso>
    abstract class AbstractPageMaster : ObjectWithAttributes {
        private String _name;

        /// <summary>
        /// The name is the master-name used to select this master from a page sequence.
        /// </summary>
        public AbstractPageMaster(RenderingContext rc, String name) : base(rc) {
            _name = name;
        }

        /// <returns> the name
        /// of this <em>fo:page-master</em>
        /// </returns>
        public String getName() {
            return _name;
        }

        /// <summary>
        /// Renaming changes what getName and getCurrentSimplePageMasterName report later.
        /// </summary>
        public void setName(String s) {
            _name = s;
        }

        /// <summary>
        /// <p>Resets the _status of the pagemaster to initialise it for a new
        /// page sequence.  This is a no-op for single page masters. 
        /// Subclasses should override this as and when necessary.</p>
        /// </summary>
        public virtual void reset() {
        }

        /// <summary>
        /// Gets the name of the simple page master currently in use.  
        /// The returned name should match one of the child elements
        /// of a <em>fo:layout-master-set</em>
        /// </summary>
        /// <param name="logicalPageNumber">the logical page number (not "page-number")</param>
        /// <returns></returns>
        public abstract String getCurrentSimplePageMasterName(int logicalPageNumber);
    }
}
