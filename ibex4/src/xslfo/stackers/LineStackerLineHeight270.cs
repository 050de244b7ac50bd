/*
 * Variant of LineStackerLineHeight for reference orientation two_seventy: passes that orientation
 * to the base constructor and forwards line and word positioning unchanged to the base class's
 * 270-degree routines, returning the word routine's result.
 */
using xslfo.constants;
using xslfo.formattingobjects;
using xslfo.renderer;

namespace xslfo.stackers
{
	internal class LineStackerLineHeight270:LineStackerLineHeight {
		public LineStackerLineHeight270(RenderingContext rc):base(rc,eReferenceOrientation.two_seventy) {
		}
		public override void positionLine(LineSet lineSet, FOLine line, int startX, int startY, int cummulativeBlockProgressionDirectionDepth) {
			positionLine270(lineSet, line, startX, startY, cummulativeBlockProgressionDirectionDepth);
		}
		protected override int positionWord(xslfo.logical.ObjectWithAttributes lineArea, FOWord word, int cumulativeInlineDimension) {
			return positionWord270(lineArea, word, cumulativeInlineDimension);
		}
	}
}
