/*
 * Writes a SegmentListHolder by asking each of its segments for its own writer, so each segment
 * type decides how it reaches the page.
 */
namespace xslfo.destinations.pdf.writers
{
	using torbera.destinations.pdf;
	using torbera.destinations.pdf.writers;
	using xslfo.destinations.pdf.writers;
	using xslfo.interfaces;
	using xslfo.logical;
	using xslfo.renderer;
	using xslfo.utils;
    internal class PDFSegmentListHolderWriter : IPDFWriter
    {
        public PDFSegmentListHolderWriter()
        {
        }

        virtual public void write(PDFPage page, object obj)
		{
			SegmentListHolder rect = obj as SegmentListHolder ;
			if (rect == null) return;
			// A holder with no segment list is skipped. Each segment must implement IPDFWritable,
			// or the cast below throws.
			if (rect.getSegments() == null) return;
			foreach (GraphicObjectWithAttributes go in rect.getSegments())
			{
			    ((IPDFWritable) go).getWriter().write(page,go);
			}
		}
	}
}
