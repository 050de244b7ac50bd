/*
 * Placer behaviour for inline containers. Both whitespace-suppression hooks return false, so these
 * hooks never drop a container.
 */
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;

namespace ibex4.layout
{
	internal class InlineContainerPlacerBehaviour : PlacerBehaviour {
	
			public override bool getIsSuppressedByWhiteSpaceCollapse(FOLine currentLine, InlineLevelNode word) {
				return false;
			}

			public override bool getSuppressSpacesIfWithinRightMarginOfPreceedingWord(FOLine currentLine, InlineLevelNode word) {
				return false;
			}
	}
}
