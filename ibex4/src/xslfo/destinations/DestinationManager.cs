namespace xslfo.destinations
{
    using xslfo.logical;
    using xslfo.renderer;
    using torbera.destinations;
    using torbera.destinations.pdf;

    /// <summary>
    /// This class sits between the logical model and the more specific destination-oriented
    /// APIs. It serves as a generic way to get an occupied logical document rendered onto
    /// a specific destination.
    /// </summary>
    internal abstract class DestinationManager
    {
        /// <summary>
        /// Subclasses should create and return a RenderingContext that has a Destination that
        /// corresponds to their destination type (say PDF, or just an OutputStream)
        /// </summary>
        public abstract RenderingContext createAppropriateRenderingContext( PDFDocumentBase document);
        public abstract Destination getDestination( RenderingContext rc);
    }

    /// <summary>
    /// Given a logical document, can ensure that rendering occurs as expected onto the PDF destination.
    /// </summary>
    internal class PDFDestinationManager : DestinationManager
    {
        public override RenderingContext createAppropriateRenderingContext( PDFDocumentBase document)
        {
            // Each call makes a new numberer and assembler, so object numbering starts fresh for
            // each context. The font factory comes from the document.
            return new PDFRenderingContext( new ObjectNumberer(), document, null, null,  new xslfo.renderer.Assembler(), document.getFontFactory(), false);
        }

        public override Destination getDestination( RenderingContext rc)
        {
            // A new destination is made on every call, bound to the given context.
            return new PDFDestination( rc);
        }

    }
}
