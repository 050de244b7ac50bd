/*
 * Variant of LineStackerMaxHeight for reference orientation one_eighty: the constructor hands that
 * orientation to the base, and line and word positioning pass their arguments unchanged to the
 * base class's 180-degree routines, returning the word routine's result.
 */
using xslfo.constants;
using xslfo.formattingobjects;
using xslfo.renderer;

namespace xslfo.stackers
{
	/// <summary>
	/// see <seealso cref="LineStackerMaxHeight"/>
	/// <p>Implementation for 180 rotation</p>
	/// </summary> 
	internal class LineStackerMaxHeight180:LineStackerMaxHeight{
		public LineStackerMaxHeight180(RenderingContext rc):base(rc,eReferenceOrientation.one_eighty){
		}
		public override void positionLine(LineSet lineSet, FOLine line, int startX, int startY, int cummulativeBlockProgressionDirectionDepth) {
			positionLine180(lineSet, line, startX, startY, cummulativeBlockProgressionDirectionDepth);
		}
		protected override int positionWord(xslfo.logical.ObjectWithAttributes lineArea, FOWord word, int cumulativeInlineDimension) {
			return positionWord180(lineArea, word, cumulativeInlineDimension);
		}
	}

}
