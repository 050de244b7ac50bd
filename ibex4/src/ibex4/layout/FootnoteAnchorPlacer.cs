/*
 * Inline placer using the inline_start_marker_footnote_anchor behaviour, with no overrides.
 */
namespace ibex4.layout
{
    internal class FootnoteAnchorPlacer : AbstractInlinePlacer
    {

        public FootnoteAnchorPlacer() : base(Behaviours.inline_start_marker_footnote_anchor)
        {
        }
    }

}
