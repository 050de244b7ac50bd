/*
 * Variant of LineStackerFontHeight for reference orientation ninety: the constructor passes that
 * orientation to the base, and line and word positioning forward their arguments unchanged to the
 * base class's 90-degree routines, the word routine's result returned as is.
 */
using xslfo.constants;
using xslfo.formattingobjects;
using xslfo.renderer;

namespace xslfo.stackers
{
	/// <summary>
	/// see <seealso cref="LineStackerFontHeight"/>
	/// <p>Implementation for 90 rotation</p>
	/// </summary> 
	internal class LineStackerFontHeight090:LineStackerFontHeight{
		public LineStackerFontHeight090(RenderingContext rc):base(rc,eReferenceOrientation.ninety){
		}
		public override void positionLine(LineSet lineSet, FOLine line, int startX, int startY, int cummulativeBlockProgressionDirectionDepth) {
			positionLine090(lineSet, line, startX, startY, cummulativeBlockProgressionDirectionDepth);
		}
		protected override int positionWord(xslfo.logical.ObjectWithAttributes lineArea, FOWord word, int cumulativeInlineDimension) {
			return  positionWord090(lineArea, word, cumulativeInlineDimension);
		}
	}
}
