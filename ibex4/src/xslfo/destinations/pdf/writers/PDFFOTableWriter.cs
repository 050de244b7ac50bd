/*
 * Writes a table by recording its ids and drawing full borders only when border-collapse is
 * "separate", otherwise just its background. It then writes the header, the footer and every body,
 * in that order.
 */
using xslfo.collections;
using xslfo.constants;
using torbera.destinations.pdf;
using xslfo.formattingobjects;
using xslfo.interfaces;
using xslfo.properties;

namespace xslfo.destinations.pdf.writers
{
	/// <summary>
	/// Summary description for PDFFOTableWriter.
	/// </summary>
	internal class PDFFOTableWriter: IDCollector, IPDFWriter
	{
        public void write(PDFPage page, object obj)
        {
			FOTable table = (FOTable)obj;
			if(table == null)
				return;
			collectIds(page, table);
			
			PDFBorderWriter.write(page, table, BorderEval.backgroundOnly(table));
			// Header and footer are each optional and are written before any body.
			FOTableHeader header = table.getHeader();
			if(header != null)    header.write(page);
			FOTableFooter footer = table.getFooter();
			if(footer != null)   footer.write(page);

			GenericList bodies = table.getBodies();
			foreach(FOTableBody tb in bodies)
				tb.write(page);
            
        }
	}
}
