/*
 * Maps the position shorthand onto the relative-position and absolute-position properties, writing
 * each at the position precision level.
 */
using System;
using ibex4.constants;
using ibex4.logical;
using ibex4.logging;
using ibex4.renderer;

namespace ibex4.properties.shorthand
{
    class PositionProperty : ShortHandPropertyExpander
    {
        /// <summary>
        /// Get our canonical name
        /// </summary>
        public static string getPropertyName()
        {
            return PropertyNames.POSITION;
        }

        /// <summary>
        /// Get our name
        /// </summary>
        public override string getName()
        {
            return getPropertyName();
        }

        public override void createRealProperties(RenderingContext rc, ObjectWithAttributes container, string s)
        {
            // "static" and "relative" set only relative-position, to the same word.
            if ("static".Equals(s))
            {
                setAttributeIfNotAlreadySet(rc, container, Ids.RELATIVE_POSITION, @"static", PrecisionLevels.POSITION);
            }
            else if ("relative".Equals(s))
            {
                setAttributeIfNotAlreadySet(rc, container, Ids.RELATIVE_POSITION, @"relative", PrecisionLevels.POSITION);
            }
            else if ("absolute".Equals(s))
            {
                // "absolute" and "fixed" set relative-position to "static" and put the keyword
                // itself in absolute-position.
                setAttributeIfNotAlreadySet(rc, container, Ids.RELATIVE_POSITION, @"static", PrecisionLevels.POSITION);
                setAttributeIfNotAlreadySet(rc, container, Ids.ABSOLUTE_POSITION, @"absolute", PrecisionLevels.POSITION);
            }
            else if ("fixed".Equals(s))
            {
                setAttributeIfNotAlreadySet(rc, container, Ids.RELATIVE_POSITION, @"static", PrecisionLevels.POSITION);
                setAttributeIfNotAlreadySet(rc, container, Ids.ABSOLUTE_POSITION, @"fixed", PrecisionLevels.POSITION);
            }
            else
            {
                // Unrecognised values, including other letter cases and null, write nothing and
                // only log a warning.
                Logger.getLogger().warning(@"Property 'absolute' is set to unrecognised value '" + s + "'");
            }
        }
    }
}
