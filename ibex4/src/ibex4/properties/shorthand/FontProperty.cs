/*
 * Hands the font shorthand to the rendering context's FontParser, then reads its family, size,
 * style, weight, variant and line height and stores them under ids 64, 66, 69, 71, 70 and 105 at
 * FONT precision. The getters are read right after parseFontAttribute on the same parser object,
 * so they reflect this value. Any part returned as null is skipped by setAttributeIfNotAlreadySet.
 */
using System;
using ibex4.constants;
using ibex4.fonts;
using ibex4.logical;
using ibex4.properties.compound;
using ibex4.properties.generated;
using ibex4.renderer;
using ibex4.utils.helpers;
namespace ibex4.properties.shorthand {
    internal class FontProperty : ShortHandPropertyExpander {
        public override String getName() {
            return getPropertyName();
        }
        public static String getPropertyName() {
            return "font";
        }
        public override void createRealProperties(RenderingContext rc,ObjectWithAttributes container,String font) {
            FontParser fp=rc.getFontParser();
            fp.parseFontAttribute(rc,font);
            setAttributeIfNotAlreadySet(
                rc,
                container,
                64,
                fp.getFamily(),
                PrecisionLevels.FONT);
            setAttributeIfNotAlreadySet(
                rc,
                container,
                66,
                fp.getSize(),
                PrecisionLevels.FONT);
            setAttributeIfNotAlreadySet(
                rc,
                container,
                69,
                fp.getStyle(),
                PrecisionLevels.FONT);
            setAttributeIfNotAlreadySet(
                rc,
                container,
                71,
                fp.getWeight(),
                PrecisionLevels.FONT);
            setAttributeIfNotAlreadySet(
                rc,
                container,
                70,
                fp.getVariant(),
                PrecisionLevels.FONT);
            setAttributeIfNotAlreadySet(
                rc,
                container,
                105,
                fp.getLineHeight(),
                PrecisionLevels.FONT);
        }
    }
}
