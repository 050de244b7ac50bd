/*
 * Variant of LineStackerLineHeight for reference orientation zero: passes that orientation to the
 * base constructor and forwards line and word positioning unchanged to the base class's 0-degree
 * routines, returning the word routine's result.
 */
using xslfo.constants;
using xslfo.formattingobjects;
using xslfo.renderer;
using xslfo.logical;

namespace xslfo.stackers
{
	internal class LineStackerLineHeight000:LineStackerLineHeight {

		public LineStackerLineHeight000(RenderingContext rc):base(rc,eReferenceOrientation.zero) {
		}
		public override void positionLine(LineSet lineSet, FOLine line, int startX, int startY, int cummulativeBlockProgressionDirectionDepth) {
			positionLine000(lineSet, line, startX, startY, cummulativeBlockProgressionDirectionDepth);
		}
		protected override int positionWord(ObjectWithAttributes lineArea,FOWord word,int cumulativeInlineDimension) {
			return positionWord000(lineArea, word, cumulativeInlineDimension);
		}
	}
}
