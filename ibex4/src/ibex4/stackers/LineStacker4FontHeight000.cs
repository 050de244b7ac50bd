/*
 * Specialises LineStacker4FontHeight for the zero reference orientation, which it passes to the
 * base constructor. Line and word positioning go straight to the 000 helpers with the arguments
 * unchanged, and positionWord returns what positionWord000 returns. The class adds no state or
 * logic of its own.
 */
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.renderer;

namespace ibex4.stackers
{
	internal class LineStacker4FontHeight000 : LineStacker4FontHeight
	{
		//--------------------------------------------------------------------

		public LineStacker4FontHeight000(RenderingContext rc)
										:base(rc, eReferenceOrientation.zero)
		{
		}

		//--------------------------------------------------------------------

		public override void positionLineXValue(FOBlock block, FOLine line, int startX, int startY, int cummulativeBlockProgressionDirectionDepth)
		{
			positionLine000(block, line, startX, startY, cummulativeBlockProgressionDirectionDepth);
		}

		protected override int positionWord(FOLine lineArea, InlineLevelNode word, int cumulativeInlineDimension)
		{
			return this.positionWord000(lineArea, word, cumulativeInlineDimension);
		}

	}
}
