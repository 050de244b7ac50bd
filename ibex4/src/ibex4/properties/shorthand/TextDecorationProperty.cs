/*
 * Expands text-decoration into separate overline, underline and line-through properties by
 * searching the value for each keyword, with 'none' first rewritten to turn all three off.
 */
using ibex4.constants;
using ibex4.renderer;
using ibex4.logical;
using ibex4.utils.helpers;

namespace ibex4.properties.shorthand
{
    internal
    class TextDecorationProperty : ShortHandPropertyExpander
    {
        public 
        override string getName(  )
        {
            return getPropertyName();
        }

        public static
        string getPropertyName(  )
        {
            return "text-decoration";
        }

        public
        override void createRealProperties( RenderingContext rc, ObjectWithAttributes container, string s )
        {
            // Empty input sets nothing.
            if ( StringHelper.empty( s ) )
            {
                return;
            }

            // Plain equality, so 'none' combined with other words is not rewritten.
            if ( s == "none" )
            {
                s = "no-overline no-underline no-line-through";
            }

            // The no- form must be tested first because each plain keyword is a substring of its
            // no- form. Substring search also means word order does not matter and unknown words
            // are ignored, so "underline overline" sets both.
            if ( s.IndexOf("no-overline") != - 1 )
            {
                base.setAttributeIfNotAlreadySet( rc, container, Ids.TEXT_DECORATION_OVERLINE, "no-overline", PrecisionLevels.NOT_FROM_SHORTHAND );
            }
            else
            if ( s.IndexOf("overline") != - 1 )
            {
                setAttributeIfNotAlreadySet( rc, container, Ids.TEXT_DECORATION_OVERLINE, "overline", PrecisionLevels.NOT_FROM_SHORTHAND );
            }

            if ( s.IndexOf("no-underline") != - 1 )
            {
                setAttributeIfNotAlreadySet( rc, container, Ids.TEXT_DECORATION_UNDERLINE, "no-underline", PrecisionLevels.NOT_FROM_SHORTHAND );
            }
            else
            if ( s.IndexOf("underline") != - 1 )
            {
                setAttributeIfNotAlreadySet( rc, container, Ids.TEXT_DECORATION_UNDERLINE, "underline", PrecisionLevels.NOT_FROM_SHORTHAND );
            }

            if ( s.IndexOf("no-line-through") != - 1 )
            {
                setAttributeIfNotAlreadySet( rc, container, Ids.TEXT_DECORATION_LINE_THROUGH, "no-line-through", PrecisionLevels.NOT_FROM_SHORTHAND );
            }
            else
            if ( s.IndexOf("line-through") != - 1 )
            {
                setAttributeIfNotAlreadySet( rc, container, Ids.TEXT_DECORATION_LINE_THROUGH, "line-through", PrecisionLevels.NOT_FROM_SHORTHAND );
            }
        }
    }
}
