/*
 * An id anchor built on WordBase; it never counts as whitespace and uses the base class writer
 * unchanged.
 */
using ibex4.renderer;
using ibex4.logical;
using ibex4.interfaces;

using ibex4.destinations.pdf.writers;

namespace ibex4.formattingobjects
{
	/// <summary>
	/// Summary description for PCDATA_IdAnchor.
	/// </summary>
	internal class PCDATA_IdAnchor : WordBase, IPDFWritable
	{
		public PCDATA_IdAnchor (RenderingContext rc, float fs, LogicalPage page)
			: base(rc, fs, page)
		{
		}

		public override IPDFWriter getWriter()
		{
			return base.getWriter();
		}
		
		public override bool getIsWhitespace()
		{
			return false;
		}
	}
}
