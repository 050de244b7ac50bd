using torbera.destinations.pdf;
using xslfo.interfaces;

namespace xslfo.destinations.pdf.writers
{
	/// <summary>PDFFOListItemWriter writes out an FOListItem object.
	/// The FOListItem must have been converted into PDF before being sent to
	/// this class.
	/// The PDFWriters writes out the border and padding, then writes out
	/// the label and the body of the FOListItem.
	/// </summary>
	internal class PDFFOListItemWriter : IDCollector, IPDFWriter
	{
		// CONSTRUCTORS -----------------------------------------------

		/// <summary>Constructor for PDFFOListItemWriter.
		/// </summary>
		public PDFFOListItemWriter()
		{
		}

		// PUBLIC INSTANCE METHODS -----------------------------------------------

		/// <summary>Write an FOListitem object.
		/// </summary>
		public void write(PDFPage page, object obj)
		{
			// A null or non-FOListItem argument writes nothing and raises no error.
			xslfo.formattingobjects.FOListItem fli = obj as xslfo.formattingobjects.FOListItem;
			if (fli == null)
				return;
			// collect id
			collectIds(page, fli);
			// Write out borders and padding
			PDFBorderWriter.write(page, fli, false);
			// Label is written before body; either may be null and is then skipped, and the other
			// is still written.
			xslfo.logical.ObjectWithAttributes owa = fli.getLabel();
			if(owa != null)
				owa.write(page);
			owa = fli.getBody();
			if(owa != null)
				owa.write(page);

		}

	}
}
