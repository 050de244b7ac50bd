/*
 * Specialises LineStacker4FontHeight for the two_seventy reference orientation, which it passes to
 * the base constructor. Line and word positioning go straight to the 270 helpers with the
 * arguments unchanged, and positionWord returns what positionWord270 returns. The class adds no
 * state or logic of its own.
 */
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.renderer;

namespace ibex4.stackers
{
	internal class LineStacker4FontHeight270 : LineStacker4FontHeight
	{
		//--------------------------------------------------------------------

		public LineStacker4FontHeight270(RenderingContext rc)
											:base(rc, eReferenceOrientation.two_seventy)
		{
		}

		//--------------------------------------------------------------------

		public override void positionLineXValue(FOBlock block, FOLine line,int startX, int startY, int cummulativeBlockProgressionDirectionDepth)
		{
			positionLine270(block, line, startX, startY, cummulativeBlockProgressionDirectionDepth);
		}

		protected override int positionWord(FOLine lineArea, InlineLevelNode word, int cumulativeInlineDimension)
		{
			return this.positionWord270(lineArea, word, cumulativeInlineDimension);
		}

	}
}
