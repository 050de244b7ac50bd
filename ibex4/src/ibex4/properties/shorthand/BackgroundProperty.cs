/*
 * Expands a background shorthand value into separate attributes. It splits the value on spaces and
 * checks each word against patterns in a fixed order: named or hex or rgb() colours, rgb-icc(),
 * repeat keywords, url(), and scroll or fixed. A word goes to the attribute id of the first
 * pattern it matches, at BACKGROUND precision. Both colour forms share id 27, and any word
 * matching none of the patterns is stored unchanged under id 232. Each write goes through
 * setAttributeIfNotAlreadySet, so an attribute already set at a higher precision is left in place.
 */
using System;
using ibex4.constants;
using ibex4.logical;
using ibex4.regularex;
using ibex4.renderer;
namespace ibex4.properties.shorthand {
    internal class BackgroundProperty : ShortHandPropertyExpander {
        public override String getName() {
            return getPropertyName();
        }
        public static String getPropertyName() {
            return "background";
        }
        public override void createRealProperties(RenderingContext rc,ObjectWithAttributes container,String s) {
            // The patterns are built through the rendering context's factory on every call.
            RegexWrapperFactory factory=rc.getRegexWrapperFactory();
            RegexWrapper colors=factory.make(
                "black|silver|gray|white|maroon|red|purple|fuchsia|green|lime|navy|olive|blue|teal|aqua|lightgray|lightgrey|pink|orange|magenta|cyan|transparent|yellow|#[0-9a-fA-F]+|rgb\\(.*\\)");
            RegexWrapper colorsrgbicc=factory.make("rgb-icc\\(.*\\)");
            RegexWrapper repeats=factory.make("repeat-x|repeat-y|no-repeat|repeat");
            RegexWrapper url=factory.make("^url\\(\\s*(['|\"]?)(.*)\\1\\s*\\)$");
            RegexWrapper attachments=factory.make("scroll|fixed");
            var split=RegexWrapper.Split(s," ");
            foreach (var s1 in split) {
                if (colors.getIsMatch(s1)) {
                    // The value from execute(s1).value(0,0) is stored, not s1 itself. A null
                    // result stores nothing for that word.
                    var color=colors.execute(s1).value(0,0);
                    if (color!=null) {
                        setAttributeIfNotAlreadySet(rc,container,27,color,PrecisionLevels.BACKGROUND);
                    }
                } else if (colorsrgbicc.getIsMatch(s1)) {
                    var color_rgb_icc=colorsrgbicc.execute(s1).value(0,0);
                    if (color_rgb_icc!=null) {
                        setAttributeIfNotAlreadySet(rc,container,27,
                            color_rgb_icc,PrecisionLevels.BACKGROUND);
                    }
                } else if (repeats.getIsMatch(s1)) {
                    var repeat1=repeats.execute(s1).value(0,0);
                    if (repeat1!=null) {
                        setAttributeIfNotAlreadySet(rc,container,29,
                            repeat1,PrecisionLevels.BACKGROUND);
                    }
                } else if (url.getIsMatch(s1)) {
                    // The url pattern is anchored at both ends, so it applies only when the whole
                    // word is a url(...) term.
                    var url1=url.execute(s1).value(0,0);
                    if (url1!=null) {
                        setAttributeIfNotAlreadySet(rc,container,28,
                            url1,PrecisionLevels.BACKGROUND);
                    }
                } else if (attachments.getIsMatch(s1)) {
                    var attachment=attachments.execute(s1).value(0,0);
                    if (attachment!=null) {
                        setAttributeIfNotAlreadySet(rc,container,26,
                            attachment,PrecisionLevels.BACKGROUND);
                    }
                } else {
                    // Words matching no pattern are not dropped: they are stored as-is under id
                    // 232.
                    setAttributeIfNotAlreadySet(rc,container,232,
                        s1,PrecisionLevels.BACKGROUND);
                }
            }
        }
    }
}
