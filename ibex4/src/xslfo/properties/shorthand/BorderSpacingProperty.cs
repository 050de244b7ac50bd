/*
 * Expands a border-spacing shorthand into the horizontal and vertical components of a compound
 * BORDER_SPACING property on the container. One length sets both components, and two lengths set
 * horizontal then vertical. Any other count is logged and ignored.
 */
namespace xslfo.properties.shorthand {
    using System;
    using torbera.logging;
    using xslfo.properties;
    using xslfo.renderer;
    using xslfo.regex;
    using xslfo.utils;
    using xslfo.logical;
    using xslfo.constants;

    /// <summary>
    /// <p>Properties expander short-hand XFOL property
    /// 'border-spacing'.</p>
    /// </summary>
    class BorderSpacingProperty : ShortHandPropertyExpander {
        /// <summary>
        /// <p>Splits the input text into tokens and sets
        /// the corresponding absolute length properties.</p>
        /// </summary>
        /// <param name="rc">the render context</param>
        /// <param name="container">the logical object</param>
        /// <param name="s">the input property text</param>
        public override void createRealProperties(RenderingContext rc, ObjectWithAttributes container, String s) {
            // Null or empty text leaves the container untouched; inherit is logged and also leaves
            // it untouched.
            if (((s == null) || (s.Length == 0))) {
                return;
            }
            if (("inherit".Equals(s))) {
                Logger.getLogger().info("border-spacing using 'inherit' is not supported");
                return;
            }
            String[] pieces = RegexWrapper.Split(s, " ");
            Property compound = null;
            // An existing compound property is reused, so its components are overwritten in place.
            // Otherwise a new one is made and attached before the token count is checked, so input
            // with three values still leaves an attached compound.
            if (container.hasProperty((Int16)PropertyNumbers.BORDER_SPACING)) {
                compound = container.@get((Int16)PropertyNumbers.BORDER_SPACING);
            }
            else {
                compound = rc.getFactory().makeNew((Int16)PropertyNumbers.BORDER_SPACING);
                container.addProperty((Int16)PropertyNumbers.BORDER_SPACING, compound);
            }
            Property horizontal = compound.@get((Int16)PropertyNumbers.BORDER_SPACING_HORIZONTAL);
            Property vertical = compound.@get((Int16)PropertyNumbers.BORDER_SPACING_VERTICAL);
            // A single token, such as '2pt', sets both components to the whole text.
            if ((pieces.Length == 1)) {
                horizontal.setSpecified(rc, s);
                vertical.setSpecified(rc, s);
                return;
            }
            if ((pieces.Length == 2)) {
                // Both orientation branches give the first token to horizontal and the second to
                // vertical, so '2pt 4pt' yields horizontal 2pt and vertical 4pt either way.
                if (OrientationHelper.isHorizontal(container.traits_orientation)) {
                    horizontal.setSpecified(rc, pieces[0]);
                    vertical.setSpecified(rc, pieces[1]);
                    return;
                }
                vertical.setSpecified(rc, pieces[1]);
                horizontal.setSpecified(rc, pieces[0]);
                return;
            }
            // Reached for three or more space-separated tokens; neither component is set.
            Logger.getLogger().info((("border-spacing using '" + s) + "' is not supported, should be one or two values"));
        }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        /// <returns></returns>
        public override String getName() {
            return getPropertyName();
        }

        public static String getPropertyName() {
            return "border-spacing";
        }
    }
}
