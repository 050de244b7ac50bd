/*
 * Expands the border shorthand by handing the same value to each border-side expander in turn:
 * top, right, bottom, left. Each expander is looked up through the rendering context, and its
 * precision level is switched to the border level only for the duration of its own call.
 */
using ibex4.constants;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.properties.shorthand
{
    class BorderProperty : ShortHandPropertyExpander
    {
        /// <summary>
        /// Get our name
        /// </summary>
        public override string getName()
        {
            return getPropertyName();
        }
        
        /// <summary>
        /// Get our canonical name
        /// </summary>
        public static string getPropertyName()
        {
            return PropertyNames.BORDER;
        }

        public override void createRealProperties(RenderingContext rc, ObjectWithAttributes container, string s)
        {
            ShortHandPropertyExpander expander;

            // A side whose expander cannot be found is skipped, and the remaining sides are still
            // set.
            expander = rc.getExpander(Ids.BORDER_TOP);
            if (expander != null)
            {
                // The override must come before the call so that this side's writes carry the
                // border level; the restore call after it undoes the override before the next use
                // of that expander.
                expander.overridePrecisionLevel(PrecisionLevels.BORDER);
                expander.createRealProperties(rc, container, s);
                expander.restorePrecisionLevel();
            }

            expander = rc.getExpander(Ids.BORDER_RIGHT);
            if (expander != null)
            {
                expander.overridePrecisionLevel(PrecisionLevels.BORDER);
                expander.createRealProperties(rc, container, s);
                expander.restorePrecisionLevel();
            }

            expander = rc.getExpander(Ids.BORDER_BOTTOM);
            if (expander != null)
            {
                expander.overridePrecisionLevel(PrecisionLevels.BORDER);
                expander.createRealProperties(rc, container, s);
                expander.restorePrecisionLevel();
            }

            expander = rc.getExpander(Ids.BORDER_LEFT);
            if (expander != null)
            {
                expander.overridePrecisionLevel(PrecisionLevels.BORDER);
                expander.createRealProperties(rc, container, s);
                expander.restorePrecisionLevel();
            }
        }
    }
}
