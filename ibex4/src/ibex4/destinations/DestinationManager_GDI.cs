/*
 * Supplies a PDF rendering context and a matching Destination_GDI for a document, so both come
 * from one manager.
 */
namespace ibex4.destinations
{
    using ibex4.destinations.pdf;
    using ibex4.logical;
    using ibex4.renderer;

    internal class DestinationManager_GDI : DestinationManager
    {
        public override RenderingContext createAppropriateRenderingContext(DocumentBase document)
        {
            // Each context gets a fresh ObjectNumberer and Assembler plus the document's own font
            // factory; the two middle arguments are passed as null.
            return new PDFRenderingContext(new ObjectNumberer(), document, null, null, new Assembler(), document.getFontFactory());
        }

        public override Destination getDestination(RenderingContext rc)
        {
            return new Destination_GDI(rc);
        }
    }
}
