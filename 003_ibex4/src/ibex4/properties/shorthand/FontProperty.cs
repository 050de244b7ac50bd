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
        /// <summary>
        /// Parses the font shorthand once, then writes each component that the parser returns as
        /// non-null. Components that are already set at equal or higher precision are kept.
        /// </summary>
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
            // Line height goes through the Space property's setSpecified rather than the factory.
            // A property created here is not added to the container.
            var lh=fp.getLineHeight();
            if (lh!=null) {
                var line_height_prop=(Space)container.get(105);
                if (line_height_prop==null) {
                    line_height_prop=new LineHeightProperty(rc);
                }
                line_height_prop.setSpecified(rc,lh);
            }
        }
    }
}
