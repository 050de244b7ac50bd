/*
 * Picks a PDF font creator from the runtime type of a logical font and returns the font that
 * creator builds. Standard fonts are tested first, then composite TrueType fonts, then Type 1
 * fonts. A font of any other type yields null. FontCreator is a base class with no members that
 * the creators share.
 */
using ibex4.destinations.pdf.primitives;
using ibex4.renderer;

namespace ibex4.destinations.pdf.fonts {
    class FontObjectFactory {
        public static PDFFont create(RenderingContext rc, ibex4.interfaces.ILogicalFontRO font) {
            if (font is ibex4.fonts.generated.LogicalStandardFont) {
                return new StandardFontCreator().create((ibex4.fonts.generated.LogicalStandardFont)font);
            } else if (font is ibex4.fonts.LogicalCompositeFont) {
                if (rc.Settings.EmbedTrueTypeFonts) {
                    return new CompositeFontCreator().create(rc, (ibex4.fonts.LogicalCompositeFont)font);
                } else {
                    return new CompositeFontCreator().create(rc, (ibex4.fonts.LogicalCompositeFont)font);
                }
            } else if (font is ibex4.fonts.LogicalType1Font) {
                return new Type1FontCreator().create((ibex4.fonts.LogicalType1Font)font);
            }
            // Callers receive null for an unrecognised font type and have to handle it.
            return null;
        }
    }

    /** base class of the font creators */
    abstract class FontCreator {
        /// <summary>
        /// Protected, so a creator can be constructed only through a subclass.
        /// </summary>
        protected FontCreator() {
        }
    }
}
