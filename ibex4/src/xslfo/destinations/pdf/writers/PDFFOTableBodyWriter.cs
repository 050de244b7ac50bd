/*
 * Writes a table body: it records the body's ids and draws its background only, since BorderEval
 * gives borders just to cells and tables. It then sends the rows to the writer factory.
 */
using xslfo.constants;
using torbera.destinations.pdf;
using xslfo.formattingobjects;
using xslfo.interfaces;
using xslfo.properties;

namespace xslfo.destinations.pdf.writers
{
	
	internal class PDFFOTableBodyWriter: IDCollector, IPDFWriter
	{
        public void write(PDFPage page, object obj)
        {
			FOTableBody body = obj as FOTableBody;
			if(body == null)
				return;
			collectIds(page, body);
			PDFBorderWriter.write(page, body, BorderEval.backgroundOnly(body));

			PDFWriterFactory.write(page, body.getRows().getArrayList());
        }
	}


}
