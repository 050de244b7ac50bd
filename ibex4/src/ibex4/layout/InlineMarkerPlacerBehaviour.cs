/*
 * Shared placer behaviour for inline markers. It treats a marker as blocking a new line unless it
 * draws nothing and lacks property 216, and lets it carry space-start and space-end.
 */
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.utils;

namespace ibex4.layout
{
	internal abstract class InlineMarkerPlacerBehaviour : PlacerBehaviour {

		/// <summary>
		/// @see #getWhitespaceTreatmentPreventsCreationOfNewLine(FOBlock, InlineLevelNode)
		/// </summary>
		/// <param name="block"></param>
		/// <param name="word"></param>
		/// <returns></returns>
        public override bool getWhitespaceTreatmentPreventsCreationOfNewLine(FOBlock block, InlineLevelNode word) {
			// The cast requires the word to be an InlineMarker.
			InlineMarker im = (InlineMarker) word;
			// getMakesMarks is true for background, borders or non-zero raw start or end space.
			return ! im.getMakesMarks() && ! im.getHasProperty(216);
		}

        public override bool getElementCanHaveSpaceStartAndEnd() {
			return true;
		}

        /// <summary>
        /// The marker is kept if any one of three checks holds: property 216, visible marks, or a
        /// keep attribute.
        /// </summary>
        protected bool getStartOrEndMarkerIsRetained(InlineLevelNode word) {
            if (word.getHasProperty(216)) {
                return true;
            }
            if (word.getMakesMarks()) {
                return true;
            }
			if (word.getHasAnyKeepAttributes() == true) {
				return true;
			}
			return false;
        }
	}
}
