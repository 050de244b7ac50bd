/*
 * Base for word breaks: treated as whitespace, writes through the shared word-break writer, and
 * allows line breaks on either side.
 */
using ibex4.renderer;
using ibex4.destinations.pdf.writers;
using ibex4.interfaces;

namespace ibex4.formattingobjects.inline 
{
	/// <summary>
	/// Summary description for PCDATA_WordBreakBase.
	/// </summary>
	abstract class PCDATA_WordBreakBase : PCDATA, IPDFWritable
	{
		public PCDATA_WordBreakBase(RenderingContext rc, float fontSize, ibex4.logical.LogicalPage page)
			: base(rc, fontSize, page)
		{
		}

		public PCDATA_WordBreakBase(RenderingContext rc)
			: base(rc)
		{
		}

		public override bool getIsWhitespace()
		{
			return true;
		}
		
		/// <summary>
		/// Left empty, so stretching applied to non-space content never widens a word break.
		/// </summary>
		public override void expandNonSpacesBy(float increase)
		{
		}

		// implements PCDATA
		public override IPDFWriter getWriter()
		{
			// Every word break uses the same writer instance from WriterFactory.
			return WriterFactory.wordBreakWriter;
		}

		// overridden from PCDATA
		public override bool getNaturalLanguageBreaksKeepWithNext()
		{
			return false;
		}

		// overridden from PCDATA
		public override bool getNaturalLanguageBreaksKeepWithPrev()
		{
			return false;
		}
	}
}
