/*
 * Expands border-break by copying its value unchanged into the after, before, end and start break
 * properties at BORDER precision.
 */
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

        public
        override void createRealProperties( RenderingContext rc, ObjectWithAttributes container, string value )
        {
            // Each part is written only when setAttributeIfNotAlreadySet finds it unset, and the
            // value is not checked here.
            setAttributeIfNotAlreadySet( rc, container, Ids.BORDER_AFTER_BREAK, value, PrecisionLevels.BORDER );
            setAttributeIfNotAlreadySet( rc, container, Ids.BORDER_BEFORE_BREAK, value, PrecisionLevels.BORDER );
            setAttributeIfNotAlreadySet( rc, container, Ids.BORDER_END_BREAK, value, PrecisionLevels.BORDER );
            setAttributeIfNotAlreadySet( rc, container, Ids.BORDER_START_BREAK, value, PrecisionLevels.BORDER );
        }
    }
}
