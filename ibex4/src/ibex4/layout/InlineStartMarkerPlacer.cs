using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.renderer;

namespace ibex4.layout {
	/// <summary>
	/// For use with an InlineStartMarker
	/// </summary>
	internal class InlineStartMarkerPlacerBehaviour : InlineMarkerAtStartBehaviour {	}

	//#######################################################################################
	/// <summary>
	/// For use with an InlineEndMarker
	/// </summary>
	internal class InlineEndMarkerPlacerBehaviour : InlineMarkerPlacerBehaviour {
		//--------------------------------------------------------------------------------
		/// <summary>
		/// An InlineEndMarker behaves differently from a normal InlineLevelNode. This
		/// method returns false so that the InlineEndMarker is not suppressed
		/// because of whitespace collapse.
		/// </summary>
		///<param name="currentLine">A line or null if one does not yet exist.</param>
		///<param name="word">NOT NULL</param>
		///<returns>true if the item should be suppressed. For InlineEndMarker the return value is false</returns>
		//--------------------------------------------------------------------------------
		public override bool getIsSuppressedByWhiteSpaceCollapse(FOLine currentLine, InlineLevelNode word) {
			// With no line yet there is no block to read the collapse setting from, so the marker
			// is kept.
			if(currentLine == null) {
				return false;
			}
			// The line's parent must be an FOBlock; any other parent makes this cast throw.
			FOBlock block = (FOBlock)currentLine.getParent();
            eWhitespaceCollapse whitespaceCollapse = block.getWhitespaceCollapse();

			// Only a whitespace-collapse value of collapse goes on to the retention check; every
			// other setting keeps the marker.
			if(eWhitespaceCollapse.collapse != whitespaceCollapse) {
				return false;
			}

			return (getStartOrEndMarkerIsRetained(word)
				&&
				false)
				;
		}
	}

	/// <summary>
	/// A processor that places InlineStartMarker objects onto an InlineLine.
	/// </summary>
	internal class InlineStartMarkerPlacer : AbstractInlinePlacer {
		/// <summary>
		/// The placers differ only in the Behaviours entry passed to the base, which selects the
		/// rules for their marker kind.
		/// </summary>
		public InlineStartMarkerPlacer() : base( Behaviours.inline_start_marker ) { }
	}

	/// <summary>
	/// A processor that places InlineContinuationMarker objects onto an InlineLine.
	/// </summary>
	internal class InlineContinuationMarkerPlacer : AbstractInlinePlacer {
		public InlineContinuationMarkerPlacer() : base( Behaviours.inline_continuation_marker ) { }
	}

	/// <summary>
	/// A processor that places InlineStartMarkerFootnoteAnchor objects onto an InlineLine.
	/// </summary>
	internal class InlineStartMarkerFootnoteAnchorPlacer : AbstractInlinePlacer {
		/// <summary>
		/// Footnote anchors get their own behaviour, so whitespace collapse, line creation and
		/// margin checks do not remove the anchor.
		/// </summary>
		public InlineStartMarkerFootnoteAnchorPlacer() : base( Behaviours.inline_start_marker_footnote_anchor ) { }
	}

	/// <summary>
	/// A processor that places InlineEndMarker objects onto an InlineLine.
	/// </summary>
	internal class InlineEndMarkerPlacer : AbstractInlinePlacer {
		public InlineEndMarkerPlacer() : base(Behaviours.inline_end_marker) { }
	}

	/// <summary>
	/// For use with an InlineStartMarkerFootnoteAnchor
	/// </summary>
	internal class InlineStartMarkerFootnoteAnchorPlacerBehaviour : InlineMarkerPlacerBehaviour {
		//--------------------------------------------------------------------------------
		/// <summary>
		/// An InlineStartMarker behaves differently from a normal InlineLevelNode. This
		/// method returns false so that the InlineStartMarker is not suppressed
		/// because of whitespace collapse.
		/// </summary>
		///<param name="currentLine">A line or null if one does not yet exist.</param>
		///<param name="word">NOT NULL</param>
		///<returns>true if the item should be suppressed. For InlineStartMarker the return value is false</returns>
		//--------------------------------------------------------------------------------
		public override bool getIsSuppressedByWhiteSpaceCollapse(FOLine currentLine, InlineLevelNode word) {
			// Unlike the end marker, this ignores the line and the block settings, so a footnote
			// anchor is kept under every whitespace-collapse mode.
			return false;
		}

		//--------------------------------------------------------------------------------
		/// <summary>
		/// An InlineStartMarker behaves differently from normal objects.
		/// </summary>
		///<param name="block">The block that contains the item.</param>
		///<param name="word">The item to test.</param>
		///<returns>false</returns>
		//--------------------------------------------------------------------------------
		public override bool getWhitespaceTreatmentPreventsCreationOfNewLine(FOBlock block, InlineLevelNode word) {
			// The anchor's whitespace treatment never by itself stops a new line from being
			// created.
			return false;
		}

		//--------------------------------------------------------------------------------
		/// <summary>
		/// An InlineStartMarker behaves differently from normal objects.
		/// </summary>
		///<param name="currentLine">A line or null if one does not yet exist.</param>
		///<param name="word">A word that might be an InlineStartMarker.</param>
		///<returns>false</returns>
		//--------------------------------------------------------------------------------
		public override bool getSuppressSpacesIfWithinRightMarginOfPreceedingWord(
			FOLine currentLine,
			InlineLevelNode word) 
		{
			// Spaces next to the anchor are not suppressed, even when they fall within the right
			// margin of the preceding word.
			return false;
		}
	}	
	
	//########################################################################################
	/// <summary>
	/// For use with an InlineContinuationMarker
	/// </summary>
	internal class InlineContinuationMarkerPlacerBehaviour : InlineMarkerAtStartBehaviour {
		//--------------------------------------------------------------------------------
		/// <summary>
		/// An InlineContinuationMarker behaves differently from a normal InlineLevelNode. This
		/// method returns false so that the InlineContinuationMarker is not suppressed
		/// because of whitespace collapse.
		/// </summary>
		///<param name="currentLine">A line or null if one does not yet exist.</param>
		///<param name="word">NOT NULL</param>
		///<returns>true if the item should be suppressed. For InlineContinuationMarker the return value is false</returns>
		//--------------------------------------------------------------------------------
		public override bool getIsSuppressedByWhiteSpaceCollapse(FOLine currentLine, InlineLevelNode word) {
			// A continuation marker is kept whatever the line or the whitespace-collapse setting,
			// including when no line exists yet.
			return false;
		}
	}
}
