using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;

namespace ibex4.layout {
	internal class LeaderPlacerBehaviour : PCDATAPlacerBehaviour {
		public override bool getElementCanHaveSpaceStartAndEnd() {
			return true;
		}

		/* leaders do not suppress the space following them in a line */
		public override bool getSuppressSpacesIfWithinRightMarginOfPreceedingWord(FOLine currentLine, InlineLevelNode word) {
			// The "&& false" makes this always return false, so a leader never suppresses the
			// space that follows it.
			return (currentLine == null || currentLine.empty()) && false;
		}

		/// <summary>
		/// Turning this on lets LeaderPlacer.shrink run for leaders.
		/// </summary>
		public override bool getShouldTryShrinkingWidth() {
			return true;
		}
	}
}
