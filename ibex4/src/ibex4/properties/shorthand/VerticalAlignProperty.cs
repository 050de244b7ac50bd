/*
 * Maps a CSS-style vertical-align keyword onto four XSL properties: vertical-align, display-align,
 * baseline-shift and dominant-baseline. Each is written only if not already set, at VERTICAL_ALIGN
 * precision. For every named keyword, display-align and dominant-baseline are set to auto, and the
 * keyword decides the vertical-align and baseline-shift values.
 */
using ibex4.constants;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.properties.shorthand
{
    internal
    class VerticalAlignProperty : ShortHandPropertyExpander
    {
        public
        override string getName(  )
        {
            return getPropertyName();
        }

        public static
        string getPropertyName(  )
        {
            return "vertical-align";
        }

        public
        override void createRealProperties( RenderingContext rc, ObjectWithAttributes container, string s )
        {
            // Keywords are compared exactly and case-sensitively; baseline sets no shift and keeps
            // the baseline alignment.
            if ( "baseline".Equals(s) )
            {
                setAttributeIfNotAlreadySet( rc, container, Ids.VERTICAL_ALIGN, "baseline", PrecisionLevels.VERTICAL_ALIGN );
                setAttributeIfNotAlreadySet( rc, container, Ids.DISPLAY_ALIGN, "auto", PrecisionLevels.VERTICAL_ALIGN );
                setAttributeIfNotAlreadySet( rc, container, Ids.BASELINE_SHIFT, "baseline", PrecisionLevels.VERTICAL_ALIGN );
                setAttributeIfNotAlreadySet( rc, container, Ids.DOMINANT_BASELINE, "auto", PrecisionLevels.VERTICAL_ALIGN );
            }
            else
            if ( "top".Equals(s) )
            {
                // top maps to the before-edge alignment value.
                setAttributeIfNotAlreadySet( rc, container, Ids.VERTICAL_ALIGN, "before-edge", PrecisionLevels.VERTICAL_ALIGN );
                setAttributeIfNotAlreadySet( rc, container, Ids.DISPLAY_ALIGN, "auto", PrecisionLevels.VERTICAL_ALIGN );
                setAttributeIfNotAlreadySet( rc, container, Ids.BASELINE_SHIFT, "baseline", PrecisionLevels.VERTICAL_ALIGN );
                setAttributeIfNotAlreadySet( rc, container, Ids.DOMINANT_BASELINE, "auto", PrecisionLevels.VERTICAL_ALIGN );
            }
            else
            if ( "text-top".Equals(s) )
            {
                // text-top maps to text-before-edge, the text-relative counterpart of top.
                setAttributeIfNotAlreadySet( rc, container, Ids.VERTICAL_ALIGN, "text-before-edge", PrecisionLevels.VERTICAL_ALIGN );
                setAttributeIfNotAlreadySet( rc, container, Ids.DISPLAY_ALIGN, "auto", PrecisionLevels.VERTICAL_ALIGN );
                setAttributeIfNotAlreadySet( rc, container, Ids.BASELINE_SHIFT, "baseline", PrecisionLevels.VERTICAL_ALIGN );
                setAttributeIfNotAlreadySet( rc, container, Ids.DOMINANT_BASELINE, "auto", PrecisionLevels.VERTICAL_ALIGN );
            }
            else
            if ( "middle".Equals(s) )
            {
                // middle passes through unchanged as the vertical-align value.
                setAttributeIfNotAlreadySet( rc, container, Ids.VERTICAL_ALIGN, "middle", PrecisionLevels.VERTICAL_ALIGN );
                setAttributeIfNotAlreadySet( rc, container, Ids.DISPLAY_ALIGN, "auto", PrecisionLevels.VERTICAL_ALIGN );
                setAttributeIfNotAlreadySet( rc, container, Ids.BASELINE_SHIFT, "baseline", PrecisionLevels.VERTICAL_ALIGN );
                setAttributeIfNotAlreadySet( rc, container, Ids.DOMINANT_BASELINE, "auto", PrecisionLevels.VERTICAL_ALIGN );
            }
            else
            if ( "bottom".Equals(s) )
            {
                // bottom maps to the after-edge alignment value.
                setAttributeIfNotAlreadySet( rc, container, Ids.VERTICAL_ALIGN, "after-edge", PrecisionLevels.VERTICAL_ALIGN );
                setAttributeIfNotAlreadySet( rc, container, Ids.DISPLAY_ALIGN, "auto", PrecisionLevels.VERTICAL_ALIGN );
                setAttributeIfNotAlreadySet( rc, container, Ids.BASELINE_SHIFT, "baseline", PrecisionLevels.VERTICAL_ALIGN );
                setAttributeIfNotAlreadySet( rc, container, Ids.DOMINANT_BASELINE, "auto", PrecisionLevels.VERTICAL_ALIGN );
            }
            else
            if ( "text-bottom".Equals(s) )
            {
                // text-bottom maps to text-after-edge.
                setAttributeIfNotAlreadySet( rc, container, Ids.VERTICAL_ALIGN, "text-after-edge", PrecisionLevels.VERTICAL_ALIGN );
                setAttributeIfNotAlreadySet( rc, container, Ids.DISPLAY_ALIGN, "auto", PrecisionLevels.VERTICAL_ALIGN );
                setAttributeIfNotAlreadySet( rc, container, Ids.BASELINE_SHIFT, "baseline", PrecisionLevels.VERTICAL_ALIGN );
                setAttributeIfNotAlreadySet( rc, container, Ids.DOMINANT_BASELINE, "auto", PrecisionLevels.VERTICAL_ALIGN );
            }
            else
            if ( "sub".Equals(s) )
            {
                // sub keeps a baseline vertical-align and carries the keyword in baseline-shift
                // instead.
                setAttributeIfNotAlreadySet( rc, container, Ids.VERTICAL_ALIGN, "baseline", PrecisionLevels.VERTICAL_ALIGN );
                setAttributeIfNotAlreadySet( rc, container, Ids.DISPLAY_ALIGN, "auto", PrecisionLevels.VERTICAL_ALIGN );
                setAttributeIfNotAlreadySet( rc, container, Ids.BASELINE_SHIFT, "sub", PrecisionLevels.VERTICAL_ALIGN );
                setAttributeIfNotAlreadySet( rc, container, Ids.DOMINANT_BASELINE, "auto", PrecisionLevels.VERTICAL_ALIGN );
            }
            else
            if ( "super".Equals(s) )
            {
                // super works like sub, with baseline-shift set to super.
                setAttributeIfNotAlreadySet( rc, container, Ids.VERTICAL_ALIGN, "baseline", PrecisionLevels.VERTICAL_ALIGN );
                setAttributeIfNotAlreadySet( rc, container, Ids.DISPLAY_ALIGN, "auto", PrecisionLevels.VERTICAL_ALIGN );
                setAttributeIfNotAlreadySet( rc, container, Ids.BASELINE_SHIFT, "super", PrecisionLevels.VERTICAL_ALIGN );
                setAttributeIfNotAlreadySet( rc, container, Ids.DOMINANT_BASELINE, "auto", PrecisionLevels.VERTICAL_ALIGN );
            }
            else
            {
                setAttributeIfNotAlreadySet( rc, container, Ids.VERTICAL_ALIGN, "baseline", PrecisionLevels.VERTICAL_ALIGN );
                setAttributeIfNotAlreadySet( rc, container, Ids.DISPLAY_ALIGN, s, PrecisionLevels.VERTICAL_ALIGN );
                setAttributeIfNotAlreadySet( rc, container, Ids.BASELINE_SHIFT, "super", PrecisionLevels.VERTICAL_ALIGN );
                setAttributeIfNotAlreadySet( rc, container, Ids.DOMINANT_BASELINE, "auto", PrecisionLevels.VERTICAL_ALIGN );
            }
        }
    }
}
