/*
 * Variant of LineStackerFontHeight for reference orientation two_seventy: the constructor passes
 * that orientation to the base, and line and word positioning forward their arguments unchanged to
 * the base class's 270-degree routines, the word routine's result returned as is.
 */
using xslfo.constants;
using xslfo.formattingobjects;
using xslfo.renderer;

namespace xslfo.stackers
{
	/// <summary>
	/// see <seealso cref="LineStackerFontHeight"/>
	/// <p>Implementation for 270 rotation</p>
	/// </summary> 
	internal class LineStackerFontHeight270:LineStackerFontHeight{
		public LineStackerFontHeight270(RenderingContext rc):base(rc,eReferenceOrientation.two_seventy){
		}
		public override void positionLine(LineSet lineSet, FOLine line, int startX, int startY, int cummulativeBlockProgressionDirectionDepth) {
			positionLine270(lineSet, line, startX, startY, cummulativeBlockProgressionDirectionDepth);
		}
		protected override int positionWord(xslfo.logical.ObjectWithAttributes lineArea, FOWord word, int cumulativeInlineDimension) {
			return positionWord270(lineArea, word, cumulativeInlineDimension);
		}
	}
}
