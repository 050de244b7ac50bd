using torbera.destinations.pdf;
using xslfo.interfaces;

namespace xslfo.destinations.pdf.writers
{
	/// <summary>PDFRegionWriter writes out a region.
	/// It uses the helper classes PDFBorderWriter, etc. to do most of the work.
	/// </summary>
	internal class PDFRegionWriter : IDCollector, IPDFWriter
	{
		/// <summary>Constructor
		/// </summary>
		public PDFRegionWriter() { }

		/// <summary>Writes out a region.
		/// write must be passed a FORegion (or subclass) as its second parameter.
		/// </summary>
		/// <param name="page">page onto which to write.
		/// 			write does not create any new pages.</param>
		/// <param name="obj">
		/// a FORegion (or subclass) that is this region.</param>
		public void write(PDFPage page, object obj)
		{
			// Any object that is not a FORegion is silently ignored, so nothing is written to the
			// page for it.
			xslfo.regions.FORegion fr = obj as xslfo.regions.FORegion;
			if(fr== null)
				return ;
			collectIds(page,fr );
			PDFBorderWriter.write(page, fr, false);
			PDFWriterFactory.write(page, fr.getTopLevelBlocks());
			// Only a body region carries footnotes; other regions stop after their blocks.
			if(fr is xslfo.regions.BodyRegion)
			{
				xslfo.regions.FootnoteRegion frNote = fr.getFootnoteRegion();
				// The separator is written only when there is footnote content, so an empty
				// footnote area produces no separator line.
				if(frNote != null && ! frNote.isEmpty())
				{
					frNote.write(page);
					xslfo.regions.FootnoteSeparatorRegion frSeparator = fr.getFootnoteSeparatorRegion();
					if(frSeparator != null)
						frSeparator.write(page);
				}
			}
		}
	}
}
