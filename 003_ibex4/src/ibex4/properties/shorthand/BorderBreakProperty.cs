using ibex4.constants;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.properties.shorthand
{
    internal
    class BorderBreakProperty : ShortHandPropertyExpander
    {
        public
        override string getName(  )
        {
            return getPropertyName();
        }

        public static
        string getPropertyName(  )
        {
            return "border-break";
        }

        /// <summary>
        /// The one value is copied unchanged to all four break properties. Properties already set
        /// on the container are kept.
        /// </summary>
        public
        override void createRealProperties( RenderingContext rc, ObjectWithAttributes container, string value )
        {
            setAttributeIfNotAlreadySet( rc, container, PropertySet.BLOCK_BREAK_AFTER, value, PrecisionLevels.BORDER );
            setAttributeIfNotAlreadySet( rc, container, PropertySet.BLOCK_BREAK_BEFORE, value, PrecisionLevels.BORDER );
            setAttributeIfNotAlreadySet( rc, container, PropertySet.LINE_BREAK_AFTER, value, PrecisionLevels.BORDER );
            setAttributeIfNotAlreadySet( rc, container, PropertySet.LINE_BREAK_BEFORE, value, PrecisionLevels.BORDER );
        }
    }
}
