/*
 * Variant of LineStackerLineHeight for reference orientation ninety: passes that orientation to
 * the base constructor and forwards line and word positioning unchanged to the base class's
 * 90-degree routines, returning the word routine's result.
 */
using xslfo.constants;
using xslfo.formattingobjects;
using xslfo.renderer;

namespace xslfo.stackers
{
	internal class LineStackerLineHeight090:LineStackerLineHeight {
		public LineStackerLineHeight090(RenderingContext rc):base(rc,eReferenceOrientation.ninety) {
		}
		public override void positionLine(LineSet lineSet, FOLine line, int startX, int startY, int cummulativeBlockProgressionDirectionDepth) {
			positionLine090(lineSet, line, startX, startY, cummulativeBlockProgressionDirectionDepth);
		}
		protected override int positionWord(xslfo.logical.ObjectWithAttributes lineArea, FOWord word, int cumulativeInlineDimension) {
			return positionWord090(lineArea, word, cumulativeInlineDimension);
		}
	}
}
