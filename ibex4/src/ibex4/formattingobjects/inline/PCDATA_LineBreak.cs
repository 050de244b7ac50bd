/*
 * A line-break word that never creates a PDF text object and keeps with neither neighbour for
 * natural-language breaks. It still writes through the shared word writer, and
 * FOLine.getTerminatedByLineFeed looks for it as a line's last child.
 */
using ibex4.destinations.pdf.writers;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;
namespace ibex4.formattingobjects.inline
{
	internal class PCDATA_LineBreak : WordBase, IPDFWritable
	{
		public PCDATA_LineBreak(RenderingContext rc, float fontSize, LogicalPage page) : base(rc, fontSize, page){
		}
		public PCDATA_LineBreak(RenderingContext rc) : base(rc){
		}
		public override bool getShouldCreateTextObject(RenderingContext rc)
		{
			return false;
		}
		public override IPDFWriter getWriter()
		{
			return WriterFactory.wordWriter;
		}
		public override bool getNaturalLanguageBreaksKeepWithNext() { return false; }
		public override bool getNaturalLanguageBreaksKeepWithPrev() { return false; }
	}
}
