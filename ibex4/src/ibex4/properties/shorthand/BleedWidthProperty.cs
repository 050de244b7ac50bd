/*
 * Declares the ibex:bleed-width shorthand; the split into four parts is done by
 * FourPartPropertyExpander, using the fixed arguments passed here and the BLEED_WIDTH precision
 * level.
 */
using ibex4.constants;

namespace ibex4.properties.shorthand
{
    internal
    class BleedWidthProperty : FourPartPropertyExpander
    {
        public BleedWidthProperty() : base( 298, 301, 300, 299, 298, 301, 300, 299, PrecisionLevels.BLEED_WIDTH )
        {
        }

        public
        override string getName(  )
        {
            return getPropertyName();
        }

        public static
        string getPropertyName(  )
        {
            return "ibex:bleed-width";
        }
    }
}
