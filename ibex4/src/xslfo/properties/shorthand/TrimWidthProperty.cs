namespace xslfo.properties.shorthand {
    using System;
    using xslfo.constants;
    using xslfo.logical;

    /// <summary>
    /// Four-part expander over the trim-width sides, with the same before, end, after, start order
    /// listed twice as for bleed width.
    /// </summary>
    class TrimWidthProperty : FourPartPropertyExpander {
        public TrimWidthProperty() : base((Int16)PropertyNumbers.TRIM_WIDTH_BEFORE, (Int16)PropertyNumbers.TRIM_WIDTH_END, (Int16)PropertyNumbers.TRIM_WIDTH_AFTER,
                (Int16)PropertyNumbers.TRIM_WIDTH_START, (Int16)PropertyNumbers.TRIM_WIDTH_BEFORE, (Int16)PropertyNumbers.TRIM_WIDTH_END, 
                (Int16)PropertyNumbers.TRIM_WIDTH_AFTER, (Int16)PropertyNumbers.TRIM_WIDTH_START, 
                PrecisionLevels.TRIM_WIDTH) {
        }

        public override String getName() {
            return getPropertyName();
        }

        public static String getPropertyName() {
            // Like bleed width, this uses the ibex: extension prefix.
            return "ibex:trim-width";
        }
    }
}
