/*
 * Writes a line by passing its words to the writer factory; objects other than FOLine are ignored.
 * One shared instance is reached through instance().
 */
namespace xslfo.destinations.pdf.writers
{
	using torbera.destinations.pdf;
	using xslfo.interfaces;
	using xslfo.formattingobjects;

	internal class PDFLineWriter : IDCollector, IPDFWriter
	{
		private static PDFLineWriter _instance = new PDFLineWriter();

		private PDFLineWriter()
		{
		}

		public static PDFLineWriter instance()
		{
			return _instance;
		}

		public void write(PDFPage page, object obj)
		{
			if (obj is FOLine)
			{
				FOLine line = (FOLine) obj;
				PDFWriterFactory.write(page, line.getWords());
			}
		}
	}
}
