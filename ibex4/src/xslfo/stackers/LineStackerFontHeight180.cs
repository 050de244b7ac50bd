/*
 * Variant of LineStackerFontHeight for reference orientation one_eighty: passes that orientation
 * to the base constructor and forwards line and word positioning unchanged to the base class's
 * 180-degree routines, returning the word routine's result.
 */
using xslfo.constants;
using xslfo.formattingobjects;
using xslfo.renderer;

namespace xslfo.stackers
{
	internal class LineStackerFontHeight180:LineStackerFontHeight{
		public LineStackerFontHeight180(RenderingContext rc):base(rc,eReferenceOrientation.one_eighty){
		}
		public override void positionLine(LineSet lineSet, FOLine line, int startX, int startY, int cummulativeBlockProgressionDirectionDepth) {
			positionLine180(lineSet, line, startX, startY, cummulativeBlockProgressionDirectionDepth);
		}
		protected override int positionWord(xslfo.logical.ObjectWithAttributes lineArea, FOWord word, int cumulativeInlineDimension) {
			return positionWord180(lineArea, word, cumulativeInlineDimension);
		}
	}
}
