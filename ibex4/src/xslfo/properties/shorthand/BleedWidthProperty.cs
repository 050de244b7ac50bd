namespace xslfo.properties.shorthand {
    using System;
    using xslfo.constants;
    using xslfo.logical;

    /// <summary>
    /// Four-part expander whose eight property numbers are the four bleed-width sides listed twice,
    /// in before, end, after, start order.
    /// </summary>
    class BleedWidthProperty : FourPartPropertyExpander {
        public BleedWidthProperty() : base((Int16)PropertyNumbers.BLEED_WIDTH_BEFORE, (Int16)PropertyNumbers.BLEED_WIDTH_END, 
                (Int16)PropertyNumbers.BLEED_WIDTH_AFTER, (Int16)PropertyNumbers.BLEED_WIDTH_START, (Int16)PropertyNumbers.BLEED_WIDTH_BEFORE, 
                (Int16)PropertyNumbers.BLEED_WIDTH_END, (Int16)PropertyNumbers.BLEED_WIDTH_AFTER, (Int16)PropertyNumbers.BLEED_WIDTH_START, 
                PrecisionLevels.BLEED_WIDTH) {
        }

        public override String getName() {
            return getPropertyName();
        }

        public static String getPropertyName() {
            // The name carries the ibex: prefix, so it is matched as an extension attribute rather
            // than a standard one.
            return "ibex:bleed-width";
        }
    }
}
