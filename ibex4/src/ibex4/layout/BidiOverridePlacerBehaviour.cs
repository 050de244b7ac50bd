/*
 * A placer behaviour whose one override means white-space collapse never suppresses a word,
 * whatever line or word is passed.
 */
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;

namespace ibex4.layout
{
	/// <summary>Summary description for BidiOverridePlacerBehaviour.</summary>
	internal class BidiOverridePlacerBehaviour : PlacerBehaviour
	{
		public override bool getIsSuppressedByWhiteSpaceCollapse( FOLine currentLine, InlineLevelNode word )
		{
			return false;
		}
	}
}
