/*
 * A word object for a line break that creates no text object and is written by the shared word
 * writer.
 */
using ibex4.destinations.pdf.writers;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.formattingobjects
{
    internal class PCDATA_LineBreak : WordBase, IPDFWritable
    {
	public PCDATA_LineBreak(RenderingContext rc, float fontSize, LogicalPage page)
	    : base(rc, fontSize, page)
	{
	}

	public PCDATA_LineBreak(RenderingContext rc)
	    : base(rc)
	{
	}
	public override bool getShouldCreateTextObject()
	{
	    return false;
	}

	public override IPDFWriter getWriter()
	{
	    return WriterFactory.wordWriter;
	}
    }
}
