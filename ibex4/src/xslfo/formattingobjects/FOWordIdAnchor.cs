/*
 * A word subclass that always reports it must be rendered and never counts as white space, while
 * writing through the ordinary word writer.
 */
using xslfo.renderer;
using xslfo.interfaces;
using xslfo.logical;

namespace xslfo.formattingobjects
{
	internal class FOWordIdAnchor : FOWord, IPDFWritable
	{
		public FOWordIdAnchor(RenderingContext rc, float fs, LogicalPage page) : 
			base(rc, fs, page)
		{
		}

		public override bool mustBeRendered()
		{
			return true;
		}

		public override IPDFWriter getWriter()
		{
			return base.getWriter();
		}

		public override bool isWhiteSpace()
		{
			return false;
		}
	}
}
