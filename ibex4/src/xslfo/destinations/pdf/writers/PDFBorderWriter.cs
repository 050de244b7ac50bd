/*
 * Turns an object with borders into page content. The object fills two holders taken from the
 * rendering context with its border segments and background images, and these are then handed back
 * to the page's writers.
 */
namespace xslfo.destinations.pdf.writers
{
	using torbera.destinations.pdf;
	using xslfo.collections;
	using xslfo.destinations.pdf.writers;
	using xslfo.interfaces;
	using xslfo.renderer;
	using xslfo.utils;
    internal class PDFBorderWriter
    {
        private PDFBorderWriter()
        {
        }

        public static void write(PDFPage page, object obj, bool backgroundOnly)
		{
            // Anything that is not an AnObjectWithBorders, including null, is ignored silently.
            if (obj == null || !(obj is AnObjectWithBorders)) return;
            AnObjectWithBorders aobj = (AnObjectWithBorders) obj;
            RenderingContext rc = page.getRC();	
			
			SegmentListHolder borders = rc.getBlockToHoldBordersCleared();
			
			GenericList backgroundImages = rc.getImageListCleared();
			aobj.getBorders(rc, borders,backgroundImages,backgroundOnly);

			if (backgroundImages.Count > 0)
			{
				PDFWriterFactory.write(page,backgroundImages);
			}
			if (borders.size() > 0)
				borders.write(page);
		}
	}
}
