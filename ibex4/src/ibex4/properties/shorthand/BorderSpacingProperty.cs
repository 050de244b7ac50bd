/*
 * Expands border-spacing into the inline- and block-progression parts of the container's
 * border-separation property, creating that property through the factory when it is missing.
 */
using ibex4.constants;
using ibex4.logging;
using ibex4.logical;
using ibex4.regularex;
using ibex4.renderer;

namespace ibex4.properties.shorthand
{
    internal
    class BorderSpacingProperty : ShortHandPropertyExpander
    {
        public
        override void createRealProperties( RenderingContext rc, ObjectWithAttributes container, string s )
        {
            // Null or empty input sets nothing and creates no property.
            if ( s == null || s.Length == 0 )
            {
                return;
            }

            // 'inherit' is logged and otherwise ignored.
            if ( "inherit".Equals(s) )
            {
                Logger.getLogger().info("border-spacing using 'inherit' is not supported");
            }
            else
            {
                // Values are split on single spaces; one value applies to both directions, and two
                // values give inline then block, so "2pt 4pt" sets inline to 2pt and block to 4pt.
                string[] values = RegexWrapper.Split( s, " " );            

                Property composite =  null;
                
                if ( container.getHasProperty( Ids.BORDER_SEPARATION ) )
                {
                    composite = container.get(Ids.BORDER_SEPARATION);
                }
                else
                {
                    composite = rc.getFactory().makeNew( Ids.BORDER_SEPARATION );
                    container.addProperty( Ids.BORDER_SEPARATION, composite );
                }

                Property horizontal = composite.get( Ids.INLINE_PROGRESSION_DIRECTION );
                Property vertical = composite.get( Ids.BLOCK_PROGRESSION_DIRECTION );

                if ( values.Length == 1 )
                {
                    horizontal.setSpecified( rc, s );
                    vertical.setSpecified( rc, s );

                    return;
                }

                if ( values.Length == 2 )
                {
                    horizontal.setSpecified( rc, values[0] );
                    vertical.setSpecified( rc, values[1] );

                    return;
                }

                // Three or more values only log a message, although the composite property has
                // already been fetched or created and added.
                Logger.getLogger().info("border-spacing using '" + s + "' is not supported, should be one or two values");
            }
        }

        public
        override string getName(  )
        {
            return getPropertyName(); 
        }

        public static
        string getPropertyName(  )
        {
            return "border-spacing";
        }
    }
}
