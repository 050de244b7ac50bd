/*
 * Variant of LineStackerMaxHeight for reference orientation zero: the constructor hands that
 * orientation to the base, and line and word positioning pass their arguments unchanged to the
 * base class's 0-degree routines, returning the word routine's result.
 */
using xslfo.constants;
using xslfo.formattingobjects;
using xslfo.renderer;
using xslfo.logical;

namespace xslfo.stackers
{
	/// <summary>
	/// see <seealso cref="LineStackerMaxHeight"/>
	/// <p>Implementation for 0 rotation</p>
	/// </summary>
	internal class LineStackerMaxHeight000:LineStackerMaxHeight{
		public LineStackerMaxHeight000(RenderingContext rc):base(rc,eReferenceOrientation.zero){
		}

		public override void positionLine(LineSet lineSet, FOLine line, int startX, int startY, int cummulativeBlockProgressionDirectionDepth) {
			positionLine000(lineSet, line, startX, startY, cummulativeBlockProgressionDirectionDepth);
		}
		protected override int positionWord(ObjectWithAttributes lineArea, FOWord word, int cumulativeInlineDimension) {
			return positionWord000(lineArea, word, cumulativeInlineDimension);
		}
	}

}
