using ibex4.constants;

namespace ibex4.properties.shorthand
{
    /// <summary>
    /// Declares the ibex:trim-width shorthand; the split into four parts is done by
    /// FourPartPropertyExpander, using the fixed arguments passed here and the TRIM_WIDTH precision
    /// level.
    /// </summary>
    internal
    class TrimWidthProperty : FourPartPropertyExpander
    {
        public TrimWidthProperty() : base( 303, 306, 305, 304, 303, 306, 305, 304, PrecisionLevels.TRIM_WIDTH )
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
            return "ibex:trim-width";
        }
    }
}
