/*
 * Writes each formatted line of a line set to a page. A line is written directly unless it holds
 * deferring words and the context is not rendering deferred lines; in that case it becomes a
 * PDFDeferredLine. For a deferred line, each word inside a basic link also gets a text object and
 * its hyperlink, and the line is then detached from its parent.
 */
namespace xslfo.destinations.pdf.writers
{
	using torbera.destinations.pdf;
	using torbera.destinations.pdf.writers;
	using xslfo.destinations.pdf.writers;
	using xslfo.formattingobjects;
	using xslfo.fonts;
	using xslfo.interfaces;
	using xslfo.renderer;
    internal class PDFLineSetWriter : IPDFWriter
    {
        /// <summary>
        /// The writer keeps no state of its own, so callers share this one instance through
        /// instance().
        /// </summary>
        private static PDFLineSetWriter _instance = new PDFLineSetWriter();
        private PDFLineSetWriter()
        {
        }
        public static PDFLineSetWriter instance()
        {
            return _instance;
        }

        public void write(PDFPage page, object obj)
		{
            LineSet lineSet = obj as LineSet;
            if (lineSet == null) return;
            RenderingContext rc = page.getRC();
            foreach (FOLine line in lineSet.getFormattedLines())
            {
                bool deferred = false;
                if (!rc.renderDeferredLines() && line.containsDeferringWords())
                {
                    deferred = true;
                }

                if (!deferred)
                {
                    line.write(page);
                    continue;
                }

                // The width comes from the parent's inline dimension; a zero there falls back to
                // recalculating it from the line.
                int length = line.getParent().area_inlineProgressionDimension;
                if (length == 0) length = line.recalculateWidth();
                int pageNumber = page.getLogical().getLogicalPageNumber();

                PDFDeferredLine pdfDeferredLine = new PDFDeferredLine(line, pageNumber, length);
                line.setContainingReferenceAreaOfWords(line.getContainingReferenceArea());
                pdfDeferredLine.setObjectNumber((page.getRC().getNext()));

                PDFDeferredLineWriter writer = new PDFDeferredLineWriter();
                writer.write(page, pdfDeferredLine);

                foreach (FOWord word in line.getWords())
                {
                    if (word.isInsideABasicLink())
                    {
                        TextObject txtObj = new TextObject(12, XSLFOFontFactory.getFallback(), word.area_zOrder);
                        txtObj.setSource(rc, word);
                        // Zero sizes are filled in before the hyperlink is written. A zero width
                        // becomes 100000 millipoints (100 points), and a zero height takes the
                        // parent's height when there is a parent.
                        if (word.area_inlineProgressionDimension == 0) word.area_inlineProgressionDimension = 100000;
                        if (word.area_blockProgressionDimension == 0 && word.getParent() != null) word.area_blockProgressionDimension = word.getParent().area_blockProgressionDimension;
                        // Millipoints become points, so area_content_x 72000 gives x = 72. A
                        // nonzero baseline replaces the content y, and the baseline shift is added
                        // in either case.
                        float x = word.area_content_x * 0.001f;
                        float y = word.area_content_y * 0.001f;
                        if (word.area_baseline != 0)
                            y = word.area_baseline / (float)1000;
                        y += word.textarea_baselineShift * 0.001f;
                        txtObj.setPlacedPts(x, y);
                        word.addTextObjectIfKeeping(txtObj);

                       PDFFOWordWriter.writeHyperLink(page, word);

                    }

                    if (word is AnObjectNeedingNumberFormats)
                    {
                        word.appendPageSequenceAttributes();
                    }
                }
                // The line is cut off from its parent only after the PDFDeferredLine built above
                // has been given it and every word has been handled.
                line.disconnectFromParent();
                line.setParent(null);
            }
		}
	}
}
