/*
 * Writes a table-and-caption wrapper by recording its ids, then letting the caption and the table
 * each write themselves, caption first. A missing part is skipped, and the wrapper draws no border
 * of its own.
 */
using xslfo.constants;
using torbera.destinations.pdf;
using xslfo.formattingobjects;
using xslfo.interfaces;
using xslfo.properties;

namespace xslfo.destinations.pdf.writers
{
	/// <summary>
	/// Summary description for PDFFOTableAndCaptionWriter.
	/// </summary>
	internal class PDFFOTableAndCaptionWriter: IDCollector, IPDFWriter
	{
		public void write(PDFPage page, object obj)
        {
			FOTableAndCaption tac = (FOTableAndCaption)obj;
			if(tac == null)
				return;
			collectIds(page, tac);
			FOTableCaption caption = tac.getCaption();
			FOTable table = tac.getTable();
			if(caption != null)
				caption.write(page);
			if(table != null)
				table.write(page);
        }
	}
}
