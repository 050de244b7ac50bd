/*
 * A marker placer behaviour with the same three overrides as FootnoteAnchorPlacerBehaviour. A word
 * is never suppressed by white-space collapse, white-space treatment never blocks a new line, and
 * spaces are never suppressed near the preceding word's right margin.
 */
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;

namespace ibex4.layout
{
	/// <summary>Summary description for WrapperPlaceholderInlineBehaviour.</summary>
	internal class WrapperPlaceholderInlineBehaviour : InlineMarkerPlacerBehaviour
	{
		public override bool getIsSuppressedByWhiteSpaceCollapse( FOLine currentLine, InlineLevelNode word )
		{
			return false;
		}

		public override bool getWhitespaceTreatmentPreventsCreationOfNewLine( FOBlock block, InlineLevelNode word )
		{
			return false;
		}

		public override bool getSuppressSpacesIfWithinRightMarginOfPreceedingWord( FOLine currentLine, InlineLevelNode word )
		{
			return false;
		}
	}
}
