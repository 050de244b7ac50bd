/*
 * A marker placer behaviour that turns off three white-space rules: collapse never suppresses a
 * word, white-space treatment never blocks a new line, and spaces are never suppressed within the
 * preceding word's right margin.
 */
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;

namespace ibex4.layout
{
	/// <summary>Summary description for FootnoteAnchorPlacerBehaviour.</summary>
	internal class FootnoteAnchorPlacerBehaviour : InlineMarkerPlacerBehaviour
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
