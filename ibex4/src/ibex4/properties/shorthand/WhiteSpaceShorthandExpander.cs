/*
 * Expands white-space into linefeed-treatment, suppress-at-line-break, white-space-treatment and
 * wrap-option, each written only if not already set, at WHITE_SPACE precision. Only normal, pre
 * and no-wrap are recognised, and any other value, null included, sets nothing.
 */
using ibex4.constants;
using ibex4.renderer;
using ibex4.logical;
namespace ibex4.properties.shorthand
{
    internal
    class WhiteSpaceShorthandExpander : UnimplementedShortHandProperty
    {
        public
        override string getName(  )
        {
            return getPropertyName();
        }

        public static
        string getPropertyName(  )
        {
            return "white-space";
        }

        public
        override void createRealProperties( RenderingContext rc, ObjectWithAttributes container, string white_space )
        {
            // Keywords are compared exactly and case-sensitively.
            if ( "normal".Equals(white_space) )
            {
                // normal turns linefeeds into spaces, suppresses spaces at line breaks, drops
                // white space around linefeeds and lets lines wrap.
                setAttributeIfNotAlreadySet( rc, container, Ids.LINEFEED_TREATMENT, "treat-as-space", PrecisionLevels.WHITE_SPACE );
                setAttributeIfNotAlreadySet( rc, container, Ids.SUPPRESS_AT_LINE_BREAK, "true", PrecisionLevels.WHITE_SPACE );
                setAttributeIfNotAlreadySet( rc, container, Ids.WHITE_SPACE_TREATMENT, "ignore-if-surrounding-linefeed", PrecisionLevels.WHITE_SPACE );
                setAttributeIfNotAlreadySet( rc, container, Ids.WRAP_OPTION, "wrap", PrecisionLevels.WHITE_SPACE );
            }
            else
            if ( "pre".Equals(white_space) )
            {
                // pre keeps linefeeds and spaces as written and turns wrapping off.
                setAttributeIfNotAlreadySet( rc, container, Ids.LINEFEED_TREATMENT, "preserve", PrecisionLevels.WHITE_SPACE );
                setAttributeIfNotAlreadySet( rc, container, Ids.SUPPRESS_AT_LINE_BREAK, "false", PrecisionLevels.WHITE_SPACE );
                setAttributeIfNotAlreadySet( rc, container, Ids.WHITE_SPACE_TREATMENT, "preserve", PrecisionLevels.WHITE_SPACE );
                setAttributeIfNotAlreadySet( rc, container, Ids.WRAP_OPTION, "no-wrap", PrecisionLevels.WHITE_SPACE );
            }
            else
            if ( "no-wrap".Equals(white_space) )
            {
                // no-wrap matches normal in every part except wrap-option, which becomes no-wrap.
                setAttributeIfNotAlreadySet( rc, container, Ids.LINEFEED_TREATMENT, "treat-as-space", PrecisionLevels.WHITE_SPACE );
                setAttributeIfNotAlreadySet( rc, container, Ids.SUPPRESS_AT_LINE_BREAK, "true", PrecisionLevels.WHITE_SPACE );
                setAttributeIfNotAlreadySet( rc, container, Ids.WHITE_SPACE_TREATMENT, "ignore-if-surrounding-linefeed", PrecisionLevels.WHITE_SPACE );
                setAttributeIfNotAlreadySet( rc, container, Ids.WRAP_OPTION, "no-wrap", PrecisionLevels.WHITE_SPACE );
            }
        }
    }
}
