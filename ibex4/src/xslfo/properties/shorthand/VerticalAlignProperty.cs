/*
 * Translates a vertical-align shorthand value into four properties: alignment-adjust,
 * baseline-shift, alignment-baseline and dominant-baseline. Each recognised keyword sets all four
 * and returns at once. Anything unrecognised falls through to a final branch that treats the text
 * as a baseline-shift. Every setting goes through setAttributeIfNotAlreadySet at the
 * VERTICAL_ALIGN precision level, so all branches share the same precision.
 */
namespace xslfo.properties.shorthand {
    using System;
    using torbera.logging;
    using xslfo.renderer;
    using xslfo.logical;
    using xslfo.properties;
    using xslfo.constants;

    /// <summary>
    /// <p>Properties expander for the shorthand property
    /// for one of 'top middle bottom sub super'.</p>
    /// </summary>
    class VerticalAlignProperty : ShortHandPropertyExpander {
        /// 
        /// <returns> the name
        /// </returns>
        public override String getName() {
            // Returns the same shorthand name as the static getPropertyName.
            return getPropertyName();
        }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="container"></param>
        /// <param name="s"></param>
        public override void createRealProperties(RenderingContext rc, ObjectWithAttributes container, String s) {
            // Keywords are matched by exact, case-sensitive comparison. Every keyword branch sets
            // baseline-shift and dominant-baseline to auto, so branches differ only in
            // alignment-adjust and alignment-baseline. For baseline, both of those are baseline.
            if (("baseline".Equals(s))) {
                setAttributeIfNotAlreadySet(rc, container, (Int16)PropertyNumbers.ALIGNMENT_ADJUST, "baseline", PrecisionLevels.VERTICAL_ALIGN);
                setAttributeIfNotAlreadySet(rc, container, (Int16)PropertyNumbers.BASELINE_SHIFT, "auto", PrecisionLevels.VERTICAL_ALIGN);
                setAttributeIfNotAlreadySet(rc, container, (Int16)PropertyNumbers.ALIGNMENT_BASELINE, "baseline", PrecisionLevels.VERTICAL_ALIGN);
                setAttributeIfNotAlreadySet(rc, container, (Int16)PropertyNumbers.DOMINANT_BASELINE, "auto", PrecisionLevels.VERTICAL_ALIGN);
                return;
            }
            // top maps to alignment-adjust before-edge and keeps alignment-baseline at baseline.
            if (("top".Equals(s))) {
                setAttributeIfNotAlreadySet(rc, container, (Int16)PropertyNumbers.ALIGNMENT_ADJUST, "before-edge", PrecisionLevels.VERTICAL_ALIGN);
                setAttributeIfNotAlreadySet(rc, container, (Int16)PropertyNumbers.BASELINE_SHIFT, "auto", PrecisionLevels.VERTICAL_ALIGN);
                setAttributeIfNotAlreadySet(rc, container, (Int16)PropertyNumbers.ALIGNMENT_BASELINE, "baseline", PrecisionLevels.VERTICAL_ALIGN);
                setAttributeIfNotAlreadySet(rc, container, (Int16)PropertyNumbers.DOMINANT_BASELINE, "auto", PrecisionLevels.VERTICAL_ALIGN);
                return;
            }
            // text-top differs from top only in using text-before-edge for alignment-adjust.
            if (("text-top".Equals(s))) {
                setAttributeIfNotAlreadySet(rc, container, (Int16)PropertyNumbers.ALIGNMENT_ADJUST, "text-before-edge", PrecisionLevels.VERTICAL_ALIGN);
                setAttributeIfNotAlreadySet(rc, container, (Int16)PropertyNumbers.BASELINE_SHIFT, "auto", PrecisionLevels.VERTICAL_ALIGN);
                setAttributeIfNotAlreadySet(rc, container, (Int16)PropertyNumbers.ALIGNMENT_BASELINE, "baseline", PrecisionLevels.VERTICAL_ALIGN);
                setAttributeIfNotAlreadySet(rc, container, (Int16)PropertyNumbers.DOMINANT_BASELINE, "auto", PrecisionLevels.VERTICAL_ALIGN);
                return;
            }
            // middle sets alignment-adjust to middle; the other three settings match the baseline
            // branch.
            if (("middle".Equals(s))) {
                setAttributeIfNotAlreadySet(rc, container, (Int16)PropertyNumbers.ALIGNMENT_ADJUST, "middle", PrecisionLevels.VERTICAL_ALIGN);
                setAttributeIfNotAlreadySet(rc, container, (Int16)PropertyNumbers.BASELINE_SHIFT, "auto", PrecisionLevels.VERTICAL_ALIGN);
                setAttributeIfNotAlreadySet(rc, container, (Int16)PropertyNumbers.ALIGNMENT_BASELINE, "baseline", PrecisionLevels.VERTICAL_ALIGN);
                setAttributeIfNotAlreadySet(rc, container, (Int16)PropertyNumbers.DOMINANT_BASELINE, "auto", PrecisionLevels.VERTICAL_ALIGN);
                return;
            }
            // bottom mirrors top, using after-edge for alignment-adjust.
            if (("bottom".Equals(s))) {
                setAttributeIfNotAlreadySet(rc, container, (Int16)PropertyNumbers.ALIGNMENT_ADJUST, "after-edge", PrecisionLevels.VERTICAL_ALIGN);
                setAttributeIfNotAlreadySet(rc, container, (Int16)PropertyNumbers.BASELINE_SHIFT, "auto", PrecisionLevels.VERTICAL_ALIGN);
                setAttributeIfNotAlreadySet(rc, container, (Int16)PropertyNumbers.ALIGNMENT_BASELINE, "baseline", PrecisionLevels.VERTICAL_ALIGN);
                setAttributeIfNotAlreadySet(rc, container, (Int16)PropertyNumbers.DOMINANT_BASELINE, "auto", PrecisionLevels.VERTICAL_ALIGN);
                return;
            }
            // text-bottom mirrors text-top, using text-after-edge for alignment-adjust.
            if (("text-bottom".Equals(s))) {
                setAttributeIfNotAlreadySet(rc, container, (Int16)PropertyNumbers.ALIGNMENT_ADJUST, "text-after-edge", PrecisionLevels.VERTICAL_ALIGN);
                setAttributeIfNotAlreadySet(rc, container, (Int16)PropertyNumbers.BASELINE_SHIFT, "auto", PrecisionLevels.VERTICAL_ALIGN);
                setAttributeIfNotAlreadySet(rc, container, (Int16)PropertyNumbers.ALIGNMENT_BASELINE, "baseline", PrecisionLevels.VERTICAL_ALIGN);
                setAttributeIfNotAlreadySet(rc, container, (Int16)PropertyNumbers.DOMINANT_BASELINE, "auto", PrecisionLevels.VERTICAL_ALIGN);
                return;
            }
            // sub and super are the only keywords that change alignment-baseline. alignment-adjust
            // stays baseline and baseline-shift stays auto, so the raise or lowering comes from
            // the alignment-baseline value and not from a length.
            if (("sub".Equals(s))) {
                setAttributeIfNotAlreadySet(rc, container, (Int16)PropertyNumbers.ALIGNMENT_ADJUST, "baseline", PrecisionLevels.VERTICAL_ALIGN);
                setAttributeIfNotAlreadySet(rc, container, (Int16)PropertyNumbers.BASELINE_SHIFT, "auto", PrecisionLevels.VERTICAL_ALIGN);
                setAttributeIfNotAlreadySet(rc, container, (Int16)PropertyNumbers.ALIGNMENT_BASELINE, "sub", PrecisionLevels.VERTICAL_ALIGN);
                setAttributeIfNotAlreadySet(rc, container, (Int16)PropertyNumbers.DOMINANT_BASELINE, "auto", PrecisionLevels.VERTICAL_ALIGN);
                return;
            }
            // super follows the same pattern as sub, with alignment-baseline set to super.
            if (("super".Equals(s))) {
                setAttributeIfNotAlreadySet(rc, container, (Int16)PropertyNumbers.ALIGNMENT_ADJUST, "baseline", PrecisionLevels.VERTICAL_ALIGN);
                setAttributeIfNotAlreadySet(rc, container, (Int16)PropertyNumbers.BASELINE_SHIFT, "auto", PrecisionLevels.VERTICAL_ALIGN);
                setAttributeIfNotAlreadySet(rc, container, (Int16)PropertyNumbers.ALIGNMENT_BASELINE, "super", PrecisionLevels.VERTICAL_ALIGN);
                setAttributeIfNotAlreadySet(rc, container, (Int16)PropertyNumbers.DOMINANT_BASELINE, "auto", PrecisionLevels.VERTICAL_ALIGN);
                return;
            }
            // Any other value, such as a length or percentage, is passed through unchanged as the
            // baseline-shift, and alignment-baseline stays at baseline.
            setAttributeIfNotAlreadySet(rc, container, (Int16)PropertyNumbers.ALIGNMENT_ADJUST, "baseline", PrecisionLevels.VERTICAL_ALIGN);
            // Because matching is exact, text such as 'Top' or ' top' also reaches this branch and
            // is passed on as a baseline-shift. A null value matches no keyword either, so null is
            // passed on as the baseline-shift text.
            setAttributeIfNotAlreadySet(rc, container, (Int16)PropertyNumbers.BASELINE_SHIFT, s, PrecisionLevels.VERTICAL_ALIGN);
            setAttributeIfNotAlreadySet(rc, container, (Int16)PropertyNumbers.ALIGNMENT_BASELINE, "baseline", PrecisionLevels.VERTICAL_ALIGN);
            setAttributeIfNotAlreadySet(rc, container, (Int16)PropertyNumbers.DOMINANT_BASELINE, "auto", PrecisionLevels.VERTICAL_ALIGN);
        }

        /// <summary>
        /// Shorthand name under which this expander is known; getName returns the same text.
        /// </summary>
        public static String getPropertyName() {
            return "vertical-align";
        }
    }
}
