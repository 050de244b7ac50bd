/*
 * Specialises LineStacker4MaxHeight for the one_eighty reference orientation, which it passes to
 * the base constructor. Line and word positioning go straight to the 180 helpers with the
 * arguments unchanged, and positionWord returns what positionWord180 returns. The class adds no
 * state or logic of its own.
 */
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.renderer;

namespace ibex4.stackers
{
	internal class LineStacker4MaxHeight180 : LineStacker4MaxHeight
	{
		//--------------------------------------------------------------------

		public LineStacker4MaxHeight180(RenderingContext rc)
										:base(rc, eReferenceOrientation.one_eighty)
		{
		}

		//--------------------------------------------------------------------

		public override void positionLineXValue(FOBlock block, FOLine line, int startX, int startY, int cummulativeBlockProgressionDirectionDepth)
		{
			positionLine180(block, line, startX, startY, cummulativeBlockProgressionDirectionDepth);
		}

		protected override int positionWord(FOLine lineArea, InlineLevelNode word, int cumulativeInlineDimension)
		{
			return this.positionWord180(lineArea, word, cumulativeInlineDimension);
		}

	}
}
