/*
 * A word holding a footnote number; it always must be rendered, never counts as white space, and
 * writes nothing when it has no letters.
 */
using xslfo.destinations.pdf.writers;
using xslfo.interfaces;
using xslfo.collections;
using xslfo.renderer;
using xslfo.logical;

namespace xslfo.formattingobjects
{
	internal class FOWordFootnoteAnchor : FOWord, IPDFWritable
	{
		private int _footnoteNumber;

		public FOWordFootnoteAnchor(RenderingContext rc, float fs, LogicalPage page, int footnoteNumber) 
			: base(rc, fs, page)
		{
			 _footnoteNumber = footnoteNumber;
		}

		public override bool isWhiteSpace() 
		{
			return false;
		}

		public int getFootnoteNumber() 
		{
			return _footnoteNumber;
		}

		public override bool mustBeRendered()
		{
			return true;
		}

		public override IPDFWriter getWriter()
		{
			// With zero letters the shared NullWriter is returned, so an empty anchor produces no
			// output.
			if (getLetterCount() == 0)
			{
				return NullWriter.getInstance();
			}

			return base.getWriter();
		}
	}
}
