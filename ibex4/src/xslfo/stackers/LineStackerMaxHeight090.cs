/*
 * Variant of LineStackerMaxHeight for reference orientation ninety: the constructor hands that
 * orientation to the base, and line and word positioning pass their arguments unchanged to the
 * base class's 90-degree routines, returning the word routine's result.
 */
using xslfo.constants;
using xslfo.formattingobjects;
using xslfo.renderer;

namespace xslfo.stackers
{
	/// <summary>
	/// see <seealso cref="LineStackerMaxHeight"/>
	/// <p>Implementation for 90 rotation</p>
	/// </summary> 
	internal class LineStackerMaxHeight090:LineStackerMaxHeight{
		public LineStackerMaxHeight090(RenderingContext rc):base(rc,eReferenceOrientation.ninety){
		}
		public override void positionLine(LineSet lineSet, FOLine line, int startX, int startY, int cummulativeBlockProgressionDirectionDepth) {
			positionLine090(lineSet, line, startX, startY, cummulativeBlockProgressionDirectionDepth);
		}
		protected override int positionWord(xslfo.logical.ObjectWithAttributes lineArea, FOWord word, int cumulativeInlineDimension) {
			return positionWord090(lineArea, word, cumulativeInlineDimension);
		}
	}
}
