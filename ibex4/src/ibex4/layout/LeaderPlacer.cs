/*
 * Line-fitting rule for leaders. When a leader would overflow the line, shrink can narrow it so
 * that it fills only the width that is left.
 */
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.renderer;

namespace ibex4.layout {
	internal class LeaderPlacer : AbstractInlinePlacer {
		public LeaderPlacer() : base(Behaviours.leader) { }

		/// <summary>
		/// Example: lineWidth 1000, widthSoFar 700 and proposedWidth 1200 give availableWidth 300.
		/// A length of 200, or auto taken as 0, fits, so the leader is reduced to 300; a length of
		/// 400 leaves it unchanged. The result is 700 plus the leader's allocation, or
		/// proposedWidth unchanged if it fits or the line has no words.
		/// </summary>
		override protected int shrink(AreaStack stack, int widthSoFar, int proposedWidth, int lineWidth, FOLine currentLine, InlineLevelNode word) {
			FOLeader wordAsLeader = (FOLeader)word;
			if (proposedWidth > lineWidth && !currentLine.getHasNoWords()) {
				int availableWidth = lineWidth - widthSoFar;
				ibex4.properties.Property leaderLength = wordAsLeader.get(145).get(283);
				int leaderMps = 0;
				if (!leaderLength.getIsAuto(wordAsLeader)) {
					leaderMps = leaderLength.getMps(currentLine, 0);
				}
				if (leaderMps <= availableWidth) {
					wordAsLeader.reduceWidthTo(availableWidth, true);
				}
				proposedWidth = widthSoFar + wordAsLeader.allocation_inline_progression_dimension;
			}
			return proposedWidth;
		}
	}
}
