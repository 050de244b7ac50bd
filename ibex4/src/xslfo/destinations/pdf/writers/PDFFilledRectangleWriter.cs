/*
 * Converts a filled rectangle into a PDFRect and adds it to the page. The PDFRect uses the
 * rectangle's area position, its inline and block dimensions and its background colour, and it
 * takes the background colour priority as its drawing priority.
 */
namespace xslfo.destinations.pdf.writers
{
	using torbera.destinations.pdf;
	using xslfo.color;
	using xslfo.destinations.pdf.writers;
	using xslfo.logical;

    internal class PDFFilledRectangleWriter : PDFSegmentListHolderWriter
    {
        public PDFFilledRectangleWriter() : base()
        {
        }

        public override void write(PDFPage page, object obj)
		{
			FilledRectangle rect = obj as FilledRectangle ;
			// Objects that are not FilledRectangle are skipped without error.
			if (rect == null) return;
			FOColour fc = rect.traits.backgroundColor;
			PDFRect rects = new PDFRect(rect.getBackgroundColorPriority(),rect.area_x, rect.area_y, rect.area_inlineProgressionDimension, rect.area_blockProgressionDimension, fc );
			page.addObject(rects);
		}
	}
}
