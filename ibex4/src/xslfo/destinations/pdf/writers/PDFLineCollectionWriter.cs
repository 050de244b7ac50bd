/*
 * Writes each FOLine of a list to the page in list order, and does nothing for a null or empty
 * list.
 */
using xslfo.collections;
using torbera.destinations.pdf;
using xslfo.formattingobjects;
using xslfo.logical;

namespace xslfo.destinations.pdf.writers
{
	/// <summary>
	/// Summary description for PDFLineCollectionWriter.
	/// </summary>
	internal class PDFLineCollectionWriter
	{
		
		public void write(PDFPage page, GenericList lines)
		{
			if(lines == null || lines.Count == 0)
				return;

			foreach(FOLine line in lines)
			{
				line.write(page);
			}

		}
	}
}
