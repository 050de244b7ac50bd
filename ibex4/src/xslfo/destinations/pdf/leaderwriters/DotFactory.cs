/*
 * Turns a leader word into a list of one-character FOWord dots for rendering. The public entry
 * dispatches on the leader's reference orientation to one of four private builders. The zero and
 * ninety builders step forward along x or y. The one-eighty and two-seventy builders compute their
 * range, then swap the bounds so the loop still walks upward. Each builder picks a start edge from
 * the alignment string, copies the leader's layout fields onto every new dot, and keeps only the
 * dots that fall on the leader's side of its start. Calls share no state, and the class cannot be
 * instantiated.
 */
using System;

namespace xslfo.destinations.pdf.leaderwriters
{
    using xslfo.logical;
    using xslfo.constants;
    using xslfo.collections;
    using xslfo.formattingobjects;
    using xslfo.properties;
    using xslfo.renderer;
    using xslfo.utils;
    using torbera.logical;
    using torbera.interfaces;

    /// <summary>
    /// This Factory mints dots of all the appropriate types and returns them as writable graphics only.
    /// </summary>
    internal class DotFactory
    {
        /// <summary>
        /// Property keys read through word.get. The first supplies the string held in ruleStyle.
        /// The second supplies the alignment string that is matched against reference-area, page
        /// and none.
        /// </summary>
        private const short LEADER_RULE_STYLE = 91;
        private const short LEADER_ALIGNMENT = 148;

        /// <summary>
        /// Private constructor, so the factory is used only through its static getWritableGraphics.
        /// </summary>
        private DotFactory()
        {
        }

        /// <summary>
        /// Returns a list of FOWords that represent the dots appearing in this leader. 
        /// </summary>
        public static GenericList getWritableGraphics( FOWordLeader word, RenderingContext rc, LogicalPage page)
        {
            GenericList dots = new GenericList();
            // A null leader, context or page yields the empty list rather than an exception, so
            // callers can still iterate the result.
            if ( word == null || rc == null || page == null) return dots;

            // Each orientation has its own builder. Zero and one-eighty lay dots along x, while
            // ninety and two-seventy lay them along y. One-eighty and two-seventy set the leader's
            // end at a lower coordinate than its start.
            switch( word.traits_orientation)
            {
                case eReferenceOrientation.one_eighty:
                    getWritableGraphics180( dots, word, rc, page);
                    break;
                case eReferenceOrientation.ninety:
                    getWritableGraphics090( dots, word, rc, page);
                    break;
                case eReferenceOrientation.two_seventy:
                    getWritableGraphics270( dots, word, rc, page);
                    break;
                case eReferenceOrientation.zero:
                // Any orientation value not listed falls through to the unrotated builder.
                default:
                    getWritableGraphics000( dots, word, rc, page);
                    break;
            }
            return dots;
        }

        /// <summary>
        /// Builds dots left to right along x, all at the leader's y. The leader spans start.x to
        /// start.x plus its inline progression dimension. Dot positions are generated from an
        /// alignment edge and advanced by the measured dot width times the user agent's
        /// LeaderDotSpacing. Only positions at or beyond start.x are kept.
        /// </summary>
        private static void getWritableGraphics000( GenericList dots, FOWordLeader word, RenderingContext rc, LogicalPage page)
        {
            int startEx = word.getIndentStartEx();
            if ( word.traits_rtl) word.getIndentEndEx();
            FOColor color = word.traits.color;
            XY start = word.getStart();
            // len is the leader's right end. A dot is generated only while its right edge, begin +
            // dotWidth, stays below it.
            int len = start.x + word.area_inlineProgressionDimension;
            Property p = word.get( LEADER_RULE_STYLE);
            String ruleStyle = p.getString( word);

            // Without a recognised alignment, positions are counted from the leader's own start.
            int begin = start.x;
            String alignment = word.get( LEADER_ALIGNMENT).getString( word);
            // For reference-area alignment, counting starts at the containing reference area's
            // start edge. A precomputed edge is used when one is set, reduced by the word's
            // deferment adjustment. Anchoring at an edge rather than at start.x gives leaders in
            // the same area dot positions drawn from one common series.
            if ( "reference-area".Equals( alignment))
            {
                if ( word._containingReferAreaStartEdgeSet)
                {
                    begin = word._containingReferAreaStartEdge - word._amountOfDeferrementAdjustmentX;
                }
                else
                {
                    ObjectWithAttributes owa = word.getContainingReferenceArea();
                    if ( owa != null) begin = owa.area_content_x;
                }
            }
            else if ( "page".Equals( alignment))
            {
                ObjectWithAttributes owa = word.getContainingRegion();
                if ( owa != null) begin = owa.area_content_x;
            }
            else if ( "none".Equals( alignment))
            {
                ObjectWithAttributes owa = word.getContainingRegion();
                if ( owa != null) begin = owa.area_content_x;
            }

            ILogicalFont font = word.getFont();
            // Without a font no dot width can be measured, so no dots are produced and the list
            // stays empty.
            if ( font != null)
            {
                float size = word.getCachedFontSize();
                // A cached size of zero falls back to 12, so the dot is not measured at size zero.
                if ( size == 0) size = 12;
                // Width of the user agent's LeaderDot character at this size. It is both the
                // offset of the first dot from the edge and the margin the loop keeps from len.
                int dotWidth = font.getWidthOf( rc.getUserAgent().LeaderDot, size);
                ObjectWithAttributes parent = word.getParent();
                // The first candidate sits one dot width past the edge. Example: start.x 1000,
                // inline dimension 10000, no alignment match and dotWidth 300 give len 11000 and
                // begin 1300. If each step comes out as 600, dots sit at 1300, 1900 and so on up
                // to 10300, sixteen in all, because 10900 + 300 is not below 11000.
                begin += dotWidth;
                while ( begin + dotWidth < len)
                {
                    // Each dot is a new FOWord bound to the page, at the leader's font size.
                    FOWord dot = new FOWord( rc, size, page);

                    dot.area_zOrder = word.area_zOrder;
                    // Every dot shares the leader's y and baseline; only its x advances.
                    dot.area_x = dot.area_content_x = begin;
                    dot.area_y = dot.area_content_y = start.y;
                    dot.area_baseline = word.area_baseline;

                    // The text-area fields are copied one by one so that each dot is offset,
                    // aligned and handled for deferment in the same way as the leader itself.
                    dot.textarea_ascender = word.textarea_ascender;
                    dot.textarea_baselineShift = word.textarea_baselineShift;
                    dot.textarea_controllingBaselineIsX = word.textarea_controllingBaselineIsX;
                    dot.textarea_deferredParentX = word.textarea_deferredParentX;
                    dot.textarea_deferredParentY = word.textarea_deferredParentY;
                    dot.textarea_descender = word.textarea_descender;
                    dot.textarea_halfleading = word.textarea_halfleading;
                    dot.textarea_isdeferred = word.textarea_isdeferred;
                    dot.textarea_offsetOfBottomDownFromLineAreaY = word.textarea_offsetOfBottomDownFromLineAreaY;
                    dot.textarea_precedenceLeft = word.textarea_precedenceLeft;
                    dot.textarea_precedenceRight = word.textarea_precedenceRight;
                    dot.textarea_raw_margin_left = word.textarea_raw_margin_left;
                    dot.textarea_raw_margin_right = word.textarea_raw_margin_right;
                    dot.textarea_resolvedSpaceStart = word.textarea_resolvedSpaceStart;
                    dot.textarea_retainLeft = word.textarea_retainLeft;
                    dot.textarea_retainRight = word.textarea_retainRight;
                    dot.setParent( parent);
                    dot.area_inlineProgressionDimension = dot.area_content_inlineProgressionDimension = dotWidth;
                    // After these two assignments the dot holds the leader's inline dimension
                    // until calculateWidth runs. The value left after that call is what the
                    // spacing step below multiplies.
                    dot.area_inlineProgressionDimension = dot.area_content_inlineProgressionDimension = word.area_inlineProgressionDimension;
                    DocumentUserAgent ua = rc.getUserAgent();
                    // Attributes are copied from the leader before the dot character is appended
                    // and the font is set. calculateWidth comes last so that it measures the
                    // finished one-character word.
                    dot.appendAttributes( word);
                    dot.push_back( ua.LeaderDot);
                    dot.setFont( font);
                    dot.calculateWidth( rc, null);
                    // Positions generated before the leader's start, which happens when begin came
                    // from an area or region edge, are still stepped over but not returned.
                    if ( begin >= start.x) dots.Add( dot);
                    // Example: a measured width of 300 with LeaderDotSpacing 2 advances begin by
                    // 600. The cast drops any fraction.
                    begin += (int) ( dot.area_inlineProgressionDimension * ua.LeaderDotSpacing);		//dots are spaced fairly by convention.
                }
            }
        }

        /// <summary>
        /// Mirror of the unrotated builder for one-eighty. The leader runs from start.x down to
        /// start.x minus its inline dimension, and the start edge is the area's far side, its
        /// content x plus its content inline dimension.
        /// </summary>
        private static void getWritableGraphics180( GenericList dots, FOWordLeader word, RenderingContext rc, LogicalPage page)
        {
            int startEx = word.getIndentStartEx();
            if ( word.traits_rtl) word.getIndentEndEx();
            FOColor color = word.traits.color;
            XY start = word.getStart();
            int len = start.x - word.area_inlineProgressionDimension;
            Property p = word.get( LEADER_RULE_STYLE);
            String ruleStyle = p.getString( word);

            int begin = start.x;
            String alignment = word.get( LEADER_ALIGNMENT).getString( word);
            if ( "reference-area".Equals( alignment))
            {
                if ( word._containingReferAreaStartEdgeSet)
                {
                    begin = word._containingReferAreaStartEdge - word._amountOfDeferrementAdjustmentX;
                }
                else
                {
                    ObjectWithAttributes owa = word.getContainingReferenceArea();
                    if ( owa != null) begin = owa.area_content_x + owa.area_content_inlineProgressionDimension;
                }
            }
            else if ( "page".Equals( alignment))
            {
                ObjectWithAttributes owa = word.getContainingRegion();
                if ( owa != null) begin = owa.area_content_x + owa.area_content_inlineProgressionDimension;
            }
            else if ( "none".Equals( alignment))
            {
                ObjectWithAttributes owa = word.getContainingRegion();
                if ( owa != null) begin = owa.area_content_x + owa.area_content_inlineProgressionDimension;
            }
            ILogicalFont font = word.getFont();
            if ( font != null)
            {
                float size = word.getCachedFontSize();
                if ( size == 0) size = 12;
                int dotWidth = font.getWidthOf( rc.getUserAgent().LeaderDot, size);
                ObjectWithAttributes parent = word.getParent();
                // After one dot width is added to the edge, the bounds are swapped so the loop
                // walks upward from the leader's far end toward the edge. Example: start.x 11000,
                // inline dimension 10000, no alignment match and dotWidth 300 give len 1000 and
                // begin 11300. After the swap, begin is 1000 and the loop runs while begin + 300
                // is below 11300.
                begin += dotWidth;
                int tmp = begin;
                begin = len;
                len = tmp;

                while ( begin + dotWidth < len)
                {
                    FOWord dot = new FOWord( rc, size, page);

                    dot.area_zOrder = word.area_zOrder;
                    dot.area_x = dot.area_content_x = begin;
                    dot.area_y = dot.area_content_y = start.y;
                    dot.area_baseline = word.area_baseline;

                    dot.textarea_ascender = word.textarea_ascender;
                    dot.textarea_baselineShift = word.textarea_baselineShift;
                    dot.textarea_controllingBaselineIsX = word.textarea_controllingBaselineIsX;
                    dot.textarea_deferredParentX = word.textarea_deferredParentX;
                    dot.textarea_deferredParentY = word.textarea_deferredParentY;
                    dot.textarea_descender = word.textarea_descender;
                    dot.textarea_halfleading = word.textarea_halfleading;
                    dot.textarea_isdeferred = word.textarea_isdeferred;
                    dot.textarea_offsetOfBottomDownFromLineAreaY = word.textarea_offsetOfBottomDownFromLineAreaY;
                    dot.textarea_precedenceLeft = word.textarea_precedenceLeft;
                    dot.textarea_precedenceRight = word.textarea_precedenceRight;
                    dot.textarea_raw_margin_left = word.textarea_raw_margin_left;
                    dot.textarea_raw_margin_right = word.textarea_raw_margin_right;
                    dot.textarea_resolvedSpaceStart = word.textarea_resolvedSpaceStart;
                    dot.textarea_retainLeft = word.textarea_retainLeft;
                    dot.textarea_retainRight = word.textarea_retainRight;
                    dot.setParent( parent);
                    dot.area_inlineProgressionDimension = dot.area_content_inlineProgressionDimension = dotWidth;
                    dot.area_inlineProgressionDimension = dot.area_content_inlineProgressionDimension = word.area_inlineProgressionDimension;
                    DocumentUserAgent ua = rc.getUserAgent();
                    dot.appendAttributes( word);
                    dot.push_back( ua.LeaderDot);
                    dot.setFont( font);
                    dot.calculateWidth( rc, null);
                    // Positions beyond start.x, between the leader's start and the edge, are
                    // stepped over but not returned.
                    if ( begin <= start.x) dots.Add( dot);
                    begin += (int) ( dot.area_inlineProgressionDimension * ua.LeaderDotSpacing);		//dots are spaced fairly by convention.
                }
            }
        }

        /// <summary>
        /// Builds dots along y for ninety, each at the leader's start.x. The leader spans start.y
        /// to start.y plus its inline dimension. Area and region edges are taken as content y minus
        /// content inline dimension.
        /// </summary>
        private static void getWritableGraphics090( GenericList dots, FOWordLeader word, RenderingContext rc, LogicalPage page)
        {
            int startEx = word.getIndentStartEx();
            if ( word.traits_rtl) word.getIndentEndEx();
            FOColor color = word.traits.color;
            XY start = word.getStart();
            int len = start.y + word.area_inlineProgressionDimension;
            Property p = word.get( LEADER_RULE_STYLE);
            String ruleStyle = p.getString( word);

            int begin = start.y;
            String alignment = word.get( LEADER_ALIGNMENT).getString( word);
            if ( "reference-area".Equals( alignment))
            {
                if ( word._containingReferAreaStartEdgeSet)
                {
                    begin = word._containingReferAreaStartEdge - word._amountOfDeferrementAdjustmentX;
                }
                else
                {
                    ObjectWithAttributes owa = word.getContainingReferenceArea();
                    if ( owa != null) begin = owa.area_content_y - owa.area_content_inlineProgressionDimension;
                }
            }
            else if ( "page".Equals( alignment))
            {
                ObjectWithAttributes owa = word.getContainingRegion();
                if ( owa != null) begin = owa.area_content_y - owa.area_content_inlineProgressionDimension;
            }
            else if ( "none".Equals( alignment))
            {
                ObjectWithAttributes owa = word.getContainingRegion();
                if ( owa != null) begin = owa.area_content_y - owa.area_content_inlineProgressionDimension;
            }

            ILogicalFont font = word.getFont();
            if ( font != null)
            {
                float size = word.getCachedFontSize();
                if ( size == 0) size = 12;
                int dotWidth = font.getWidthOf( rc.getUserAgent().LeaderDot, size);
                ObjectWithAttributes parent = word.getParent();
                begin += dotWidth;
                // The loop condition and the spacing step are the same as in the unrotated
                // builder, applied to y.
                while ( begin + dotWidth < len)
                {
                    FOWord dot = new FOWord( rc, size, page);

                    dot.area_zOrder = word.area_zOrder;
                    // x stays at start.x for every dot, and only y advances.
                    dot.area_x = dot.area_content_x = start.x;
                    dot.area_y = dot.area_content_y = begin;
                    dot.area_baseline = word.area_baseline;

                    dot.textarea_ascender = word.textarea_ascender;
                    dot.textarea_baselineShift = word.textarea_baselineShift;
                    dot.textarea_controllingBaselineIsX = word.textarea_controllingBaselineIsX;
                    dot.textarea_deferredParentX = word.textarea_deferredParentX;
                    dot.textarea_deferredParentY = word.textarea_deferredParentY;
                    dot.textarea_descender = word.textarea_descender;
                    dot.textarea_halfleading = word.textarea_halfleading;
                    dot.textarea_isdeferred = word.textarea_isdeferred;
                    dot.textarea_offsetOfBottomDownFromLineAreaY = word.textarea_offsetOfBottomDownFromLineAreaY;
                    dot.textarea_precedenceLeft = word.textarea_precedenceLeft;
                    dot.textarea_precedenceRight = word.textarea_precedenceRight;
                    dot.textarea_raw_margin_left = word.textarea_raw_margin_left;
                    dot.textarea_raw_margin_right = word.textarea_raw_margin_right;
                    dot.textarea_resolvedSpaceStart = word.textarea_resolvedSpaceStart;
                    dot.textarea_retainLeft = word.textarea_retainLeft;
                    dot.textarea_retainRight = word.textarea_retainRight;
                    dot.setParent( parent);
                    dot.area_inlineProgressionDimension = dot.area_content_inlineProgressionDimension = dotWidth;
                    dot.area_inlineProgressionDimension = dot.area_content_inlineProgressionDimension = word.area_inlineProgressionDimension;
                    DocumentUserAgent ua = rc.getUserAgent();
                    dot.appendAttributes( word);
                    dot.push_back( ua.LeaderDot);
                    dot.setFont( font);
                    dot.calculateWidth( rc, null);
                    // Only positions at or after start.y are returned.
                    if ( begin >= start.y) dots.Add( dot);
                    begin += (int) ( dot.area_inlineProgressionDimension * ua.LeaderDotSpacing);		//dots are spaced fairly by convention.
                }
            }
        }

        /// <summary>
        /// Builds dots along y for two-seventy. The leader spans start.y down to start.y minus its
        /// inline dimension, and, as in the one-eighty builder, the bounds are swapped so the loop
        /// counts upward.
        /// </summary>
        private static void getWritableGraphics270( GenericList dots, FOWordLeader word, RenderingContext rc, LogicalPage page)
        {
            int startEx = word.getIndentStartEx();
            if ( word.traits_rtl) word.getIndentEndEx();
            FOColor color = word.traits.color;
            XY start = word.getStart();
            int len = start.y - word.area_inlineProgressionDimension;
            Property p = word.get( LEADER_RULE_STYLE);
            String ruleStyle = p.getString( word);

            int begin = start.y;
            String alignment = word.get( LEADER_ALIGNMENT).getString( word);
            if ( "reference-area".Equals( alignment))
            {
                if ( word._containingReferAreaStartEdgeSet)
                {
                    begin = word._containingReferAreaStartEdge - word._amountOfDeferrementAdjustmentX;
                }
                else
                {
                    ObjectWithAttributes owa = word.getContainingReferenceArea();
                    if ( owa != null) begin = owa.area_content_y - owa.area_content_inlineProgressionDimension;
                }
            }
            else if ( "page".Equals( alignment))
            {
                ObjectWithAttributes owa = word.getContainingRegion();
                if ( owa != null) begin = owa.area_content_y - owa.area_content_inlineProgressionDimension;
            }
            else if ( "none".Equals( alignment))
            {
                ObjectWithAttributes owa = word.getContainingRegion();
                // As with the other alignments here, none begins at area_content_y less the
                // inline progression dimension.
                if ( owa != null) begin = owa.area_content_y - owa.area_content_inlineProgressionDimension;
            }
            ILogicalFont font = word.getFont();
            if ( font != null)
            {
                float size = word.getCachedFontSize();
                if ( size == 0) size = 12;
                int dotWidth = font.getWidthOf( rc.getUserAgent().LeaderDot, size);
                ObjectWithAttributes parent = word.getParent();
                // Example: start.y 20000, inline dimension 5000, no alignment match and dotWidth
                // 250 give len 15000 and begin 20250. After the swap, the loop runs from 15000
                // while begin + 250 is below 20250.
                begin += dotWidth;
                int tmp = begin;
                begin = len;
                len = tmp;

                while ( begin + dotWidth < len)
                {
                    FOWord dot = new FOWord( rc, size, page);

                    dot.area_zOrder = word.area_zOrder;
                    dot.area_x = dot.area_content_x = start.x;
                    dot.area_y = dot.area_content_y = begin;
                    dot.area_baseline = word.area_baseline;

                    dot.textarea_ascender = word.textarea_ascender;
                    dot.textarea_baselineShift = word.textarea_baselineShift;
                    dot.textarea_controllingBaselineIsX = word.textarea_controllingBaselineIsX;
                    dot.textarea_deferredParentX = word.textarea_deferredParentX;
                    dot.textarea_deferredParentY = word.textarea_deferredParentY;
                    dot.textarea_descender = word.textarea_descender;
                    dot.textarea_halfleading = word.textarea_halfleading;
                    dot.textarea_isdeferred = word.textarea_isdeferred;
                    dot.textarea_offsetOfBottomDownFromLineAreaY = word.textarea_offsetOfBottomDownFromLineAreaY;
                    dot.textarea_precedenceLeft = word.textarea_precedenceLeft;
                    dot.textarea_precedenceRight = word.textarea_precedenceRight;
                    dot.textarea_raw_margin_left = word.textarea_raw_margin_left;
                    dot.textarea_raw_margin_right = word.textarea_raw_margin_right;
                    dot.textarea_resolvedSpaceStart = word.textarea_resolvedSpaceStart;
                    dot.textarea_retainLeft = word.textarea_retainLeft;
                    dot.textarea_retainRight = word.textarea_retainRight;
                    dot.setParent( parent);
                    dot.area_inlineProgressionDimension = dot.area_content_inlineProgressionDimension = dotWidth;
                    dot.area_inlineProgressionDimension = dot.area_content_inlineProgressionDimension = word.area_inlineProgressionDimension;
                    DocumentUserAgent ua = rc.getUserAgent();
                    dot.appendAttributes( word);
                    dot.push_back( ua.LeaderDot);
                    dot.setFont( font);
                    dot.calculateWidth( rc, null);
                    // Positions past start.y are stepped over but not returned, leaving only the
                    // dots within the leader.
                    if ( begin <= start.y) dots.Add( dot);
                    // The step is the measured dot width times LeaderDotSpacing, truncated to an
                    // int as in the other builders.
                    begin += (int) ( dot.area_inlineProgressionDimension * ua.LeaderDotSpacing);		//dots are spaced fairly by convention.
                }
            }
        }
    }
}
