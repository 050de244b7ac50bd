/*
 * Chooses the layout placer for an inline-level object by testing its runtime type against a fixed
 * chain. The first type that matches decides, and each call returns a new placer. Several object
 * types share a placer. An object of any other type, or a null object, gets null.
 */
using ibex4.logical;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;

namespace ibex4.layout
{
	/// <summary>
	/// a simple factory to create a placer for inline level objects
	/// </summary>
	internal abstract class InlinePlacerFactory
	{
		/// <summary>
		/// Because the tests use "is", a derived type must be tested before its base type; moving a
		/// check can change which placer is chosen.
		/// </summary>
		public static Placer make(ObjectWithAttributes objectToBePlaced)
		{
			// Inline float anchors are tested before every other type.
			if (objectToBePlaced is FOFloatAnchor_InlineLevel) 
			{
				return new InlineFloatAnchorPlacer();
			}
			if (objectToBePlaced is PCDATA_BidiControlCode) 
			{
				return new BidiControlCodePlacer();
			}
			else if (objectToBePlaced is PCDATA_ZeroWidthSpace) 
			{
				// Zero-width spaces and word breaks get the same word-break placer.
				return new PCDATAWordBreakPlacer();
			}
			else if (objectToBePlaced is PCDATA_WordBreak) 
			{
				return new PCDATAWordBreakPlacer();
			}
			else if (objectToBePlaced is FOExternalGraphic) 
			{
				return new ExternalGraphicPlacer();
			}
			else if (objectToBePlaced is FOInlineFootnoteAnchor) 
			{
				// Footnote anchors, marginalia anchors, basic links, wrappers and plain inlines
				// all use the generic InlinePlacer.
				return new InlinePlacer();
			}
			else if (objectToBePlaced is FOInlineMarginaliaAnchor) 
			{
				return new InlinePlacer();
			}
			else if (objectToBePlaced is FOBasicLink) 
			{
				return new InlinePlacer();
			}
			else if (objectToBePlaced is FOWrapper) 
			{
				return new InlinePlacer();
			}
			else if (objectToBePlaced is FOInlineContainer) 
			{
				return new InlineContainerPlacer();
			}
			else if (objectToBePlaced is FOBidiOverride) 
			{
				return new BidiOverridePlacer();
			}
			else if (objectToBePlaced is FOInline) 
			{
				return new InlinePlacer();
			}
			else if (objectToBePlaced is FootnoteAnchor) 
			{
				return new FootnoteAnchorPlacer();
			}
			else if (objectToBePlaced is FOPageNumber) 
			{
				return new PageNumberPlacer();
			}
			else if (objectToBePlaced is FOLeader) 
			{
				return new LeaderPlacer();
			}
			else if (objectToBePlaced is FOPageNumberCitation) 
			{
				return new PageNumberCitationPlacer();
			}
			else if (objectToBePlaced is FOPageNumberCitationLast) 
			{
				return new PageNumberCitationLastPlacer();
			}
			else if (objectToBePlaced is FOScalingValueCitation) 
			{
				return new ScalingValueCitationPlacer();
			}
			else if (objectToBePlaced is FOCustomPageNumberCitation_InsertMaxValue) 
			{
				return new CustomPageNumberCitationPlacer();
			}
			else if (objectToBePlaced is FOCustomPageNumberCitation_InsertCurrentValue) 
			{
				return new CustomPageNumberOperationCitationPlacer();
			}
			else if (objectToBePlaced is PCDATA_LineBreak) 
			{
				return new PCDATALineBreakPlacer();
			}
			else if (objectToBePlaced is FOCharacter) 
			{
				return new FOCharacterPlacer();
			}
			else if (objectToBePlaced is FOWrapper_Placeholder_Inline) 
			{
				return new WrapperPlaceholderInlinePlacer();
			}
			else if (objectToBePlaced is PCDATA) 
			{
				// Plain PCDATA is tested after the specific PCDATA kinds above, such as bidi
				// control codes, word breaks and line breaks.
				return new PCDATAPlacer();
			}
			else if (objectToBePlaced is LineCreationTrigger) 
			{
				return new LineCreationTriggerPlacer();
			}
			// No match returns null, so callers must handle a missing placer.
			return null;

		}

	}
}
