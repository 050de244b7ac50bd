/*
 * Writes a table row through one shared instance. It records the row's ids and draws its
 * background only, because BorderEval returns true for rows. It then passes the row's cells to the
 * writer factory.
 */
using xslfo.constants;
using torbera.destinations.pdf;
using xslfo.formattingobjects;
using xslfo.interfaces;
using xslfo.properties;

namespace xslfo.destinations.pdf.writers
{
	/// <summary>
	/// Summary description for PDFFOTableRowWriter.
	/// </summary>
	internal class PDFFOTableRowWriter: IDCollector, IPDFWriter
	{
		private PDFFOTableRowWriter()
		{
		}
		
		private static PDFFOTableRowWriter _instance = new PDFFOTableRowWriter();
		public static PDFFOTableRowWriter instance()
		{
			return _instance;
		}
		
		public void write(PDFPage page, object obj)
		{
			FOTableRow row = obj as FOTableRow;
			if(row == null)
				return;
			
			collectIds(page, row);
			PDFBorderWriter.write(page, row, BorderEval.backgroundOnly(row));

			PDFWriterFactory.write(page, row.getCells());
		}
	}
}
