/*
 * Whitespace behaviour for inline markers at the start of content.
 * getIsSuppressedByWhiteSpaceCollapse returns false without a line or when the line's block
 * doesn't collapse whitespace. getWhitespaceTreatmentPreventsCreationOfNewLine is overridden to
 * return false, replacing InlineMarkerPlacerBehaviour's marks check.
 */
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.utils;

namespace ibex4.layout
{
	internal abstract class InlineMarkerAtStartBehaviour : InlineMarkerPlacerBehaviour {

        public override bool getIsSuppressedByWhiteSpaceCollapse(FOLine currentLine, InlineLevelNode word) {
            // A marker placed before any line exists has nothing to collapse against.
            if (currentLine == null) {
                return false;
            }

            // The cast requires the line's parent to be an FOBlock; anything else throws
            // InvalidCastException.
            FOBlock blockToCarryConstrainedWhitepace = (FOBlock) currentLine.getParent();
			eWhitespaceCollapse collapses = blockToCarryConstrainedWhitepace.getWhitespaceCollapse();
            if (eWhitespaceCollapse.collapse != collapses) {
                return false;
            }

            // forced line break, need this marker regardless
            bool ret = this.getStartOrEndMarkerIsRetained(word);
            return ret && false;
		}

		/// <summary>
		/// @see #getWhitespaceTreatmentPreventsCreationOfNewLine(FOBlock, InlineLevelNode)
		/// </summary>
		/// <param name="block"></param>
		/// <param name="word"></param>
		/// <returns></returns>
		public override bool getWhitespaceTreatmentPreventsCreationOfNewLine(FOBlock block, InlineLevelNode word) {
			return false;
		}

	}
}
