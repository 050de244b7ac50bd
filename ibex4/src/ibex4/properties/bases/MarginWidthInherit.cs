/*
 * Margin width. It allows "auto", and its percentages refer to the containing block's content
 * width.
 */
using ibex4.logical;
using ibex4.renderer;
using ibex4.constants;

namespace ibex4.properties.bases
{
    internal abstract class MarginWidthInherit : LengthPercentageAutoInherit
    {
        public MarginWidthInherit(RenderingContext rc) : base(rc)
        {
        }

        public MarginWidthInherit(RenderingContext rc, ePercentRefersTo refers) : base(rc, refers)
        {
        }

        /// <summary>
        /// This replaces the reference chosen by refersTo.
        /// </summary>
        public override Len getPercentageOf(ObjectWithAttributes container)
        {
            return getPercentageContentWidthOfContainingBlock(container);
        }
    }
}
