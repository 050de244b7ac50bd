namespace torbera.destinations
{
    using xslfo.renderer;
    using xslfo;
    using xslfo.logical;

    /// <summary>
    /// This class sits between the FO tree root and the more specific destination-oriented
    /// APIs. It serves as a generic was to get a page onto a destination.
    /// </summary>
    internal abstract class Destination
    {
        RenderingContext _rc;

        /// <summary>
        /// Implemented by PDFDestination to fuss over pages.
        /// </summary>
        public abstract void addLogicalPageImpl( LogicalPage page);

        public Destination( RenderingContext rc)
        {
            _rc = rc;
        }

        protected RenderingContext getRC()
        {
            return _rc;
        }

        /// <summary>
        /// Pages go through addLogicalPageImpl, which each destination type supplies.
        /// </summary>
        public void addLogicalPage( LogicalPage page)
        {
            PDFDocumentBase document = _rc.getDocument();            
            addLogicalPageImpl( page);
        }

        /// <summary>
        /// Nothing to do by default; a subclass overrides this to finish its output.
        /// </summary>
        public virtual void terminate()
        {
        }
    }
}
