/*
 * Specialises LineStacker4MaxHeight for the ninety reference orientation, which it passes to the
 * base constructor. Line and word positioning go straight to the 090 helpers with the arguments
 * unchanged, and positionWord returns what positionWord090 returns. The class adds no state or
 * logic of its own.
 */
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.renderer;

namespace ibex4.stackers
{
	internal class LineStacker4MaxHeight090 : LineStacker4MaxHeight
	{
		//--------------------------------------------------------------------

		public LineStacker4MaxHeight090(RenderingContext rc)
										:base(rc, eReferenceOrientation.ninety)
		{
		}

		//--------------------------------------------------------------------

		public override void positionLineXValue(FOBlock block, FOLine line, int startX, int startY, int cummulativeBlockProgressionDirectionDepth)
		{
			positionLine090(block, line, startX, startY, cummulativeBlockProgressionDirectionDepth);
		}

		protected override int positionWord(FOLine lineArea, InlineLevelNode word, int cumulativeInlineDimension)
		{
			return this.positionWord090(lineArea, word, cumulativeInlineDimension);
		}

	}
}
