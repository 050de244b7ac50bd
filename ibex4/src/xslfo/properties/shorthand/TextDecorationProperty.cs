/*
 * Expands a text-decoration shorthand by scanning the text for keywords and setting the overline,
 * underline and line-through properties on the container independently of one another. Each match
 * is applied through setAttributeIfNotAlreadySet at the NOT_FROM_SHORTHAND precision level.
 */
namespace xslfo.properties.shorthand {
    using System;
    using xslfo.renderer;
    using xslfo.utils.helpers;
    using xslfo.logical;
    using xslfo.constants;
    using xslfo.properties; /// <summary>
    /// <p>Properties expander for the shorthand xfol
    /// property named 'text-decoration'.</p>
    /// </summary>
    class TextDecorationProperty : ShortHandPropertyExpander {
        /// <returns> the name for the property 'text-decoration'
        /// </returns>
        public override String getName() {
            return getPropertyName();
        }

        /// <summary>
        /// {@inheritDoc}
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="container"></param>
        /// <param name="s"></param>
        public override void createRealProperties(RenderingContext rc, ObjectWithAttributes container, String s) {
            // Null or empty text sets nothing.
            if (StringHelper.nullOrEmpty(s)) {
                return;
            }
            // The negated keyword is tested first because 'overline' is also a substring of
            // 'no-overline'. In the other order, 'no-overline' would set an overline. For
            // 'underline no-overline' this pair yields no-overline.
            if ((s.IndexOf("no-overline") != -
                    1)) {
                setAttributeIfNotAlreadySet(rc, container, (Int16)PropertyNumbers.TEXT_DECORATION_OVERLINE, "no-overline", PrecisionLevels.NOT_FROM_SHORTHAND);
            }
            else {
                if ((s.IndexOf("overline") != -
                        1)) {
                    setAttributeIfNotAlreadySet(rc, container, (Int16)PropertyNumbers.TEXT_DECORATION_OVERLINE, "overline", PrecisionLevels.NOT_FROM_SHORTHAND);
                }
            }
            // Matching is by plain substring, so keywords may appear in any order and among other
            // words. Text with none of them, such as 'none', sets nothing for this pair.
            if ((s.IndexOf("no-underline") != -
                    1)) {
                setAttributeIfNotAlreadySet(rc, container, (Int16)PropertyNumbers.TEXT_DECORATION_UNDERLINE, "no-underline", PrecisionLevels.NOT_FROM_SHORTHAND);
            }
            else {
                if ((s.IndexOf("underline") != -
                        1)) {
                    setAttributeIfNotAlreadySet(rc, container, (Int16)PropertyNumbers.TEXT_DECORATION_UNDERLINE, "underline", PrecisionLevels.NOT_FROM_SHORTHAND);
                }
            }
            // Same pattern for line-through: 'no-line-through' contains 'line-through', so the
            // negated form is tested first.
            if ((s.IndexOf("no-line-through") != -
                    1)) {
                setAttributeIfNotAlreadySet(rc, container, (Int16)PropertyNumbers.TEXT_DECORATION_LINETHROUGH, "no-line-through", PrecisionLevels.NOT_FROM_SHORTHAND);
            }
            else {
                if ((s.IndexOf("line-through") != -
                        1)) {
                    setAttributeIfNotAlreadySet(rc, container, (Int16)PropertyNumbers.TEXT_DECORATION_LINETHROUGH, "line-through", PrecisionLevels.NOT_FROM_SHORTHAND);
                }
            }
        }

        public static String getPropertyName() {
            return "text-decoration";
        }
    }
}
