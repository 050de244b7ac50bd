/*
 * Variant of LineStackerFontHeight for reference orientation zero: the constructor passes that
 * orientation to the base, and line and word positioning forward their arguments unchanged to the
 * base class's 0-degree routines, the word routine's result returned as is.
 */
using xslfo.constants;
using xslfo.formattingobjects;
using xslfo.renderer;
using xslfo.logical;

namespace xslfo.stackers
{
	/// <summary>
	/// see <seealso cref="LineStackerFontHeight"/>
	/// <p>Implementation for 0 rotation</p>
	/// </summary> 
	internal class LineStackerFontHeight000:LineStackerFontHeight{

		public LineStackerFontHeight000(RenderingContext rc):base(rc,eReferenceOrientation.zero){
		}

		public override void positionLine(LineSet lineSet, FOLine line, int startX, int startY, int cummulativeBlockProgressionDirectionDepth){
			positionLine000(lineSet, line, startX, startY, cummulativeBlockProgressionDirectionDepth);
		}

		protected override int positionWord(ObjectWithAttributes lineArea,FOWord word,int cumulativeInlineDimension){
			return positionWord000(lineArea, word, cumulativeInlineDimension);
		}
	}

}
