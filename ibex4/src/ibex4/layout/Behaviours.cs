/*
 * Keeps one shared PlacerBehaviour object for each kind of inline content the layout places: text,
 * word and line breaks, single characters, inline start, continuation and end markers, inline
 * containers, graphics, page numbers, leaders, citations, float anchors and bidi handling. Every
 * field is static and is created once, when the class is first used, so all code that reads a
 * field gets the same object. The class is never needed as an instance, because all its state
 * lives in these static fields.
 */
using ibex4.properties;

namespace ibex4.layout
{
    internal sealed class Behaviours
    {
        public Behaviours()
        {
        }

        /// <summary>
        /// Used for placeholder inlines that wrap other content.
        /// </summary>
        public static PlacerBehaviour wrapper_placeholder_inline = new WrapperPlaceholderInlineBehaviour();

        public static PlacerBehaviour pcdata = new PCDATAPlacerBehaviour();
        public static PlacerBehaviour focharacter = new FOCharacterPlacerBehaviour();
        /// <summary>
        /// Word breaks inside character data get their own behaviour, separate from plain pcdata
        /// placement.
        /// </summary>
        public static PlacerBehaviour wordbreak = new PCDATAWordBreakPlacerBehaviour();

        /// <summary>
        /// The three marker fields handle the start, continuation and end of an inline area.
        /// </summary>
        public static PlacerBehaviour inline_start_marker = new InlineStartMarkerPlacerBehaviour();
        public static PlacerBehaviour inline_continuation_marker = new InlineContinuationMarkerPlacerBehaviour();
        public static PlacerBehaviour inline_end_marker = new InlineEndMarkerPlacerBehaviour();
        /// <summary>
        /// The footnote anchor shares the inline start marker naming but holds a
        /// FootnoteAnchorPlacerBehaviour.
        /// </summary>
        public static PlacerBehaviour inline_start_marker_footnote_anchor = new FootnoteAnchorPlacerBehaviour();

        public static PlacerBehaviour inline = new InlinePlacerBehaviour();
        public static PlacerBehaviour inline_container = new InlineContainerPlacerBehaviour();

        public static PlacerBehaviour externalgraphic = new ExternalGraphicPlacerBehaviour();
        public static PlacerBehaviour pagenumber = new PageNumberPlacerBehaviour();
        public static PlacerBehaviour leader = new LeaderPlacerBehaviour();

        /// <summary>
        /// Citation behaviours, including the one that cites a last page number.
        /// </summary>
        public static PlacerBehaviour pagenumbercitation = new PageNumberCitationPlacerBehaviour();
        public static PlacerBehaviour scalingvaluecitation = new ScalingValueCitationPlacerBehaviour();
        public static PlacerBehaviour pagenumbercitationlast = new PageNumberCitationLastPlacerBehaviour();
        /// <summary>
        /// Explicit line breaks inside character data.
        /// </summary>
        public static PlacerBehaviour linebreak = new PCDATALineBreakPlacerBehaviour();

        public static PlacerBehaviour floatanchor = new InlineFloatAnchorPlacerBehaviour();
        public static PlacerBehaviour bidi_override = new BidiOverridePlacerBehaviour();

        /// <summary>
        /// The custom citation variants; the second one handles an operation on the cited page
        /// number.
        /// </summary>
        public static PlacerBehaviour custompagenumbercitation = new CustomPageNumberCitationPlacerBehaviour();
        public static PlacerBehaviour custompagenumberoperationcitation = new CustomPageNumberCitationOperationPlacerBehaviour();
        public static PlacerBehaviour bidi_control_code = new BidiControlCodePlacerBehaviour();
    }
}
