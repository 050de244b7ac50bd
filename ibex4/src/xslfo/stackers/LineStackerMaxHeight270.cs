/*
 * Variant of LineStackerMaxHeight for reference orientation two_seventy: the constructor hands
 * that orientation to the base, and line and word positioning pass their arguments unchanged to
 * the base class's 270-degree routines, returning the word routine's result.
 */
using xslfo.constants;
using xslfo.formattingobjects;
using xslfo.renderer;

namespace xslfo.stackers
{
	/// <summary>
	/// see <seealso cref="LineStackerMaxHeight"/>
	/// <p>Implementation for 270 rotation</p>
	/// </summary>
	internal class LineStackerMaxHeight270:LineStackerMaxHeight{

		public LineStackerMaxHeight270(RenderingContext rc):base(rc,eReferenceOrientation.two_seventy){
		}
		public override void positionLine(LineSet lineSet, FOLine line, int startX, int startY, int cummulativeBlockProgressionDirectionDepth) {
			positionLine270(lineSet,line,startX,startY,cummulativeBlockProgressionDirectionDepth);
		}
		protected override int positionWord(xslfo.logical.ObjectWithAttributes lineArea, FOWord word, int cumulativeInlineDimension) {
			return positionWord270(lineArea,word,cumulativeInlineDimension);
		}
	}
}
