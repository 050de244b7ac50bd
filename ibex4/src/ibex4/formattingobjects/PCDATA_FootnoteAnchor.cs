/*
 * Ties a PCDATA run to a footnote number and never counts as whitespace. With no letters it hands
 * back the shared NullWriter instance instead of the base writer, so an empty anchor is not
 * written as text.
 */
using ibex4.interfaces;
using ibex4.renderer;
using ibex4.logical;

using ibex4.destinations.pdf.writers;
using ibex4.collections;
using ibex4.constants;

namespace ibex4.formattingobjects
{
	/// <summary>
	/// Summary description for PCDATA_FootnoteAnchor.
	/// </summary>
	internal class PCDATA_FootnoteAnchor : PCDATA, IPDFWritable
	{
		private int _footnoteNumber;

		public PCDATA_FootnoteAnchor(RenderingContext rc, float fs, LogicalPage page, int footnoteNumber) : base(rc, fs, page)
		{
			_footnoteNumber = footnoteNumber;
		}
		
		public override bool getIsWhitespace(){
			return false;
		}

		public int  getFootnoteNumber()
		{
			return _footnoteNumber;
		}

		public override IPDFWriter getWriter()
		{
			if (getLetterCount() == 0){
				return NullWriter.getInstance();
			}
			return base.getWriter();
		}	
	}
}
