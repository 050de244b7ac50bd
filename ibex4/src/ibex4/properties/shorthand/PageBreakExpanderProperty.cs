/*
 * Translates the page-break-before and page-break-after shorthands into a break property and a
 * keep property. The base class holds the two target ids and a precision level supplied by the
 * subclass. createRealProperties maps each of five accepted keywords to a fixed pair of values.
 * PageBreakInsideProperty replaces that mapping entirely and writes keep-together instead. Unknown
 * values, including accepted words in another letter case, only log a warning.
 */
using System;
using ibex4.constants;
using ibex4.logical;
using ibex4.logging;
using ibex4.renderer;

namespace ibex4.properties.shorthand
{
    abstract class PageBreakExpanderProperty : ShortHandPropertyExpander
    {
        private short _breakProperty;
        private short _keepProperty;
        private short _precisionLevel;

        public PageBreakExpanderProperty(short breakId, short keepId, short precisionLevel)
        {
            _breakProperty = breakId;
            _keepProperty = keepId;
            _precisionLevel = precisionLevel;
        }

        /// <summary>
        /// Matching is exact and case-sensitive; a null s matches none of the keywords and reaches
        /// the warning.
        /// </summary>
        public override void createRealProperties(RenderingContext rc, ObjectWithAttributes container, string s)
        {
            if ("auto".Equals(s))
            {
                setAttributeIfNotAlreadySet(rc, container, _breakProperty, @"auto", _precisionLevel);
                setAttributeIfNotAlreadySet(rc, container, _keepProperty, @"auto", _precisionLevel);
            }
            else if ("always".Equals(s))
            {
                // "always" forces a break to a new page and leaves the keep at auto.
                setAttributeIfNotAlreadySet(rc, container, _breakProperty, @"page", _precisionLevel);
                setAttributeIfNotAlreadySet(rc, container, _keepProperty, @"auto", _precisionLevel);
            }
            else if ("avoid".Equals(s))
            {
                // "avoid" is the only value that sets the keep property, to "always", and it
                // leaves the break at auto.
                setAttributeIfNotAlreadySet(rc, container, _breakProperty, @"auto", _precisionLevel);
                setAttributeIfNotAlreadySet(rc, container, _keepProperty, @"always", _precisionLevel);
            }
            else if ("left".Equals(s))
            {
                // "left" breaks to an even page and "right" to an odd page, both with the keep at
                // auto.
                setAttributeIfNotAlreadySet(rc, container, _breakProperty, @"even-page", _precisionLevel);
                setAttributeIfNotAlreadySet(rc, container, _keepProperty, @"auto", _precisionLevel);
            }
            else if ("right".Equals(s))
            {
                setAttributeIfNotAlreadySet(rc, container, _breakProperty, @"odd-page", _precisionLevel);
                setAttributeIfNotAlreadySet(rc, container, _keepProperty, @"auto", _precisionLevel);
            }
            else
            {
                Logger.getLogger().warning(" attribute set to '" + s + "' which is not valid ");
            }
        }
    }

    class PageBreakAfterProperty : PageBreakExpanderProperty
    {
        /// <summary>
        /// Writes break-after and keep-with-next.
        /// </summary>
        public PageBreakAfterProperty() :base(Ids.BREAK_AFTER,
            Ids.KEEP_WITH_NEXT, PrecisionLevels.PAGE_BREAK_AFTER){}

        /// <summary>
        /// Get our name
        /// </summary>
        public override string getName()
        {
            return getPropertyName();
        }

        /// <summary>
        /// Get our cananical name
        /// </summary>
        public static string getPropertyName()
        {
            return PropertyNames.PAGE_BREAK_AFTER;
        }
    }

    class PageBreakBeforeProperty : PageBreakExpanderProperty
    {
        /// <summary>
        /// This writes keep-with-previous, where page-break-after writes keep-with-next.
        /// </summary>
        public PageBreakBeforeProperty() :base(Ids.BREAK_BEFORE,
            Ids.KEEP_WITH_PREVIOUS, PrecisionLevels.PAGE_BREAK_BEFORE){}

        /// <summary>
        /// Get our name
        /// </summary>
        public override string getName()
        {
            return getPropertyName();
        }

        /// <summary>
        /// Get our cananical name
        /// </summary>
        public static string getPropertyName()
        {
            return PropertyNames.PAGE_BREAK_BEFORE;
        }
    }

    class PageBreakInsideProperty : PageBreakExpanderProperty
    {
        /// <summary>
        /// The override below writes Ids.KEEP_TOGETHER directly, so the two (short)0 ids given here
        /// are not consulted.
        /// </summary>
        public PageBreakInsideProperty() :base((short)0,
            (short)0, PrecisionLevels.PAGE_BREAK_INSIDE){}

        /// <summary>
        /// Get our name
        /// </summary>
        public override string getName()
        {
            return getPropertyName();
        }

        /// <summary>
        /// Get our cananical name
        /// </summary>
        public static string getPropertyName()
        {
            return PropertyNames.PAGE_BREAK_INSIDE;
        }

        /// <summary>
        /// Only "auto" and "avoid" are accepted, and both set keep-together.
        /// </summary>
        public override void createRealProperties(RenderingContext rc, ObjectWithAttributes container, string s)
        {
            if ("auto".Equals(s))
            {
                setAttributeIfNotAlreadySet(rc, container, Ids.KEEP_TOGETHER, @"auto", PrecisionLevels.PAGE_BREAK_INSIDE);
        }
            else if ("avoid".Equals(s))
            {
                setAttributeIfNotAlreadySet(rc, container, Ids.KEEP_TOGETHER, @"always", PrecisionLevels.PAGE_BREAK_INSIDE);
        }
            else 
            {
                // Anything else, including "always", "left" and "right", logs a warning and sets
                // nothing.
                Logger.getLogger().warning(" attribute set to '" + s + "' which is not valid ");
            }
    }
    }
}
