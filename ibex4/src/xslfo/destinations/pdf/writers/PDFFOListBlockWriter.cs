using torbera.destinations.pdf;
using xslfo.interfaces;

namespace xslfo.destinations.pdf.writers
{
	/// <summary>PDFFOListBlockWriter writes out an FOListBlock object.
	/// The FOListBlock must have been converted into PDF before being sent to
	/// this class.
	/// The PDFWriters writes out the border and padding, then calls a PDFWriter 
	/// on each FOListitem (label and body) in the FOListBlock.
	/// </summary>
	internal class PDFFOListBlockWriter : IDCollector, IPDFWriter
	{
		// CONSTRUCTORS -----------------------------------------------

		/// <summary>Constructor for PDFFOListBlockWriter.
		/// </summary>
		public PDFFOListBlockWriter()
		{
		}

		// PUBLIC INSTANCE METHODS -----------------------------------------------

		/// <summary>Write an FOListBlock object.
		/// </summary>
		public void write(PDFPage page, object obj)
		{
			// A null or non-FOListBlock argument writes nothing and raises no error.
			xslfo.formattingobjects.FOListBlock flb = obj as xslfo.formattingobjects.FOListBlock;
			if (flb == null)
				return;
			// Ids are collected before anything is drawn, so anchors point at this block on this
			// page.
			collectIds(page, flb);
			// Write out borders and padding
			PDFBorderWriter.write(page, flb, false);
			// Borders and padding go first so child content is drawn over the block background.
			PDFWriterFactory.write(page, flb.getChildren());
		}

	}
}
