/*
 * Writes a composite block to a PDF page through one shared instance. It records the block's ids,
 * draws full borders rather than background only (false), then hands the children to the writer
 * factory.
 */
using xslfo.constants;
using torbera.destinations.pdf;
using xslfo.formattingobjects;
using xslfo.interfaces;
using xslfo.properties;

namespace xslfo.destinations.pdf.writers
{
	/// <summary>
	/// Summary description for PDFFOCompositeBlockWriter.
	/// </summary>
	internal class PDFFOCompositeBlockWriter: IDCollector, IPDFWriter
	{

        protected PDFFOCompositeBlockWriter()
        {
        }
		private static PDFFOCompositeBlockWriter _instance = new PDFFOCompositeBlockWriter();
		public static PDFFOCompositeBlockWriter instance()
		{
			return _instance;
		}
		
		public virtual void write(PDFPage page, object obj)
		{
			FOCompositeBlock block = (FOCompositeBlock)obj;
			if(block == null)
				return;
			collectIds(page, block);
			PDFBorderWriter.write(page, block, false);
			PDFWriterFactory.write(page, block.getChildren());
		}
	}
}
