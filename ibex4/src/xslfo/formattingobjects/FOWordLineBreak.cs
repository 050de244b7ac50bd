/*
 * A word whose only change from its base is reporting itself as a line break.
 */
using xslfo.renderer;
using xslfo.utils;
using xslfo.logical;


namespace xslfo.formattingobjects
{
	internal class FOWordLineBreak : FOWord
	{
		public FOWordLineBreak(RenderingContext rc , float fontSize , LogicalPage page) : base(rc , fontSize , page)
		{
		}
		public override bool isLineBreak()
		{
			return true;
		}
	}
}
