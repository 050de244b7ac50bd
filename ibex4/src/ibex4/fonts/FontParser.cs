/*
 * Parses a CSS-style font shorthand string into size, family, style, variant, weight and line
 * height. The results are kept in fields, which the getters read after parseFontAttribute returns.
 * The string is split into words and the size word is located. Words before the size are sorted
 * into style, variant and weight, and words after it give the line height and the comma-joined
 * family. Each string is cached per instance, so repeating a call restores the saved result
 * without parsing again. The static constructor registers generic family substitutions with the
 * FontDatabase singleton once.
 */
using ibex4.renderer;
using ibex4.properties.generated;

namespace ibex4.fonts {
    using ibex4.constants;
    using ibex4.fontdatabase;
    using ibex4.properties.generated;
    using ibex4.renderer;

    /**
 * <p>Parses the shorthand font attribute into size, family, style, variant, weight
 * and line height.
 */
    class FontParser {
        /// <summary>
        /// Shared by all instances and returned by getStandardFontNameSubtitutions.
        /// </summary>
        private static collections.GenericMap _standardNameSubstitutions;

        static FontParser() {
            _standardNameSubstitutions = new collections.GenericMap();
            // The database singleton is obtained before the substitutions below are registered
            // with it.
            FontDatabase.instance();

            // Generic families are mapped to concrete fonts. Serif, cursive and fantasy map to
            // times new roman, sans-serif maps to arial, and monospace maps to courier.
            setFontSubstitution("serif", "times new roman", false);
            setFontSubstitution("sans-serif", "arial", false);
            setFontSubstitution("cursive", "times new roman", FontWeights.NORMAL, FontStyles.ITALIC, true);
            setFontSubstitution("fantasy", "times new roman", FontWeights.NORMAL, FontStyles.ITALIC, true);
            setFontSubstitution("monospace", "courier", false);
        }

        /// <summary>
        /// Maps each font string that this instance has already parsed to its FontParserResult.
        /// </summary>
        private collections.GenericMap _parseCache = new collections.GenericMap();

        private string _size, _font, _family, _selectionStrategy, _sizeAdjust, _stretch, _style, _variant, _weight, _lineHeight;

        /// <summary>
        /// Returns without doing anything if either name is null. Otherwise it passes the name pair
        /// to the font database.
        /// </summary>
        public static void setFontSubstitution(string xmlName, string fontName, string weight, string style) {
            if (xmlName == null || fontName == null) {
                return;
            }

            FontDatabase.instance().setFontSubstitution(xmlName, fontName);
        }

        /// <summary>
        /// This overload and the others below forward to the four-argument form, passing normal as
        /// both weight and style.
        /// </summary>
        public static void setFontSubstitution(string xmlName, string fontName, string weight, string style, bool overRide) {
            setFontSubstitution(xmlName, fontName, "normal", "normal");
        }

        public static void setFontSubstitution(string xmlName, string fontName, string weight) {
            setFontSubstitution(xmlName, fontName, "normal", "normal");
        }

        public static void setFontSubstitution(string xmlName, string fontName) {
            setFontSubstitution(xmlName, fontName, "normal", "normal");
        }

        public static void setFontSubstitution(string xmlName, string fontName, bool overRide) {
            setFontSubstitution(xmlName, fontName, "normal", "normal");
        }

        public string getSize() {
            return _size;
        }

        public string getFamily() {
            return _family;
        }

        public string getSelectionStrategy() {
            return _selectionStrategy;
        }

        public string getSizeAdjust() {
            return _sizeAdjust;
        }

        public string getStretch() {
            return _stretch;
        }

        public string getStyle() {
            return _style;
        }

        public string getVariant() {
            return _variant;
        }

        public string getLineHeight() {
            return _lineHeight;
        }

        public string getWeight() {
            return _weight;
        }

        public void parseFontAttribute(RenderingContext rc, string font) {
            // On a cache hit the six parsed fields are restored. Selection strategy and size
            // adjust are reset to their property defaults, and stretch is reset to null.
            FontParserResult result = (FontParserResult)_parseCache[font];
            if (result != null) {
                _selectionStrategy = FontSelectionStrategyProperty.getDefault(rc);
                _sizeAdjust = FontSizeAdjustProperty.getDefault(rc);
                _stretch = null;
                _size = result.size;
                _family = result.family;
                _style = result.style;
                _variant = result.variant;
                _weight = result.weight;
                _lineHeight = result.lineHeight;
                return;
            }

            // Fields start at their property defaults, so any part missing from the string keeps
            // its default. Line height starts as null.
            _font = font;
            _size = FontSizeProperty.getDefault(rc);
            _family = FontFamilyProperty.getDefault(rc);
            _style = FontStyleProperty.getDefault(rc);
            _variant = FontVariantProperty.getDefault(rc);
            _weight = FontWeightProperty.getDefault(rc);
            _lineHeight = null;

            // A token is a bare word, which may start with / and end in %, or a double- or
            // single-quoted string whose quotes are removed.
            regularex.RegexWrapper lexer = rc.getRegexWrapperFactory().make("(/?[a-z_\\.\\-A-Z0-9]+%?)|(?:\"([^\"]*)\")|(?:'([^']*)')");
            regularex.RegexWrapper sfReg = rc.getRegexWrapperFactory().make("^xx\\-small$|^x\\-small$|^small$|^medium$|^large$|^x\\-large$|^xx\\-large$|^larger$|^smaller$|^\\d+em$|^\\d+pt$|^\\d+pc$|^\\d+%|^\\d+$|^[\\d|\\.]+pt$");
            regularex.RegexWrapper linePropReg = rc.getRegexWrapperFactory().make("^/\\d+pt|^/\\d+%");
            regularex.RegexWrapper styleReg = rc.getRegexWrapperFactory().make("^oblique$|^italic$|^backslant$|^roman$");
            regularex.RegexWrapper variantReg = rc.getRegexWrapperFactory().make("^small-caps$");
            regularex.RegexWrapper weightReg = rc.getRegexWrapperFactory().make("^bold$|^bolder$|^lighter$|^100$|^200$|^300$|^400$|^500$|^600$|^700$|^800$|900$|^inherit$");

            regularex.RegexResult arrayOfStrings = lexer.execute(_font);
            System.Collections.ArrayList words = new System.Collections.ArrayList();
            // Each match contributes its non-empty capture groups, skipping group 0. A repeated
            // word is kept once, so "bold bold 12pt arial" yields bold, 12pt and arial.
            for (int i = 0; i < arrayOfStrings.matchCount(); i++) {
                for (int j = 1; j < arrayOfStrings.groupCount(i); j++) {
                    string word = arrayOfStrings.value(i, j);
                    if (word != null && word.Length > 0 && !words.Contains(word)) {
                        words.Add(word);
                    }
                }
            }
            collections.GenericList illegals = new collections.GenericList();
            string[] validWords = (string[])words.ToArray(typeof(string));
            int sindex = -1;
            for (int i = 0; i < validWords.Length; i++) {
                // The first size-like word becomes the size. The exception is a number that is
                // also a weight and is followed by another size word. For example, in "700 12pt
                // arial" the 700 is passed over, 12pt becomes the size, and 700 is later read as
                // the weight.
                if (sfReg.getIsMatch(validWords[i]) && !(weightReg.getIsMatch(validWords[i]) && i + 1 < validWords.Length && sfReg.getIsMatch(validWords[i + 1]))) {
                    sindex = i;
                    _size = validWords[i];
                    break;
                }
            }

            // With no size found, 12pt is used and sindex stays -1. No word is then read as style
            // or weight, and every word goes to the family, so "bold arial" gives the family
            // "bold,arial".
            if (sindex == -1) {
                logging.Logger.getLogger().warning("could not find a font size in value '" + _font + "', using 12pt");
                _size = "12pt";
            }

            for (int i = 0; i < sindex; i++) {
                int sum = 0;
                string candidate = validWords[i];
                // The word normal is accepted without a warning and changes no field.
                if ("normal".Equals(candidate)) {
                    continue;
                }
                if (i != sindex && variantReg.getIsMatch(candidate)) {
                    _variant = candidate;
                    sum++;
                }
                if (styleReg.getIsMatch(candidate)) {
                    _style = candidate;
                    sum++;
                }
                if (weightReg.getIsMatch(candidate)) {
                    _weight = candidate;
                    sum++;
                }
                // A word before the size that matches none of style, variant or weight is only
                // warned about. Such words never become part of the family.
                if (sum == 0) {
                    illegals.push_back(candidate);
                }
            }

            foreach (string s in illegals) {
                logging.Logger.getLogger().warning("problem parsing font attribute '" + _font + "' did not understand the value '" + s + "'");
            }
            illegals.clear();

            // After the size, a word such as /14pt is the line height and every other word is a
            // family name. For example, "12pt/14pt arial" gives a line height of 14pt and the
            // family arial.
            for (int i = sindex + 1; i < validWords.Length; i++) {
                string candidate = validWords[i];
                // The lexer keeps a leading "/" on the word, which the pattern requires; the line
                // height is stored without it.
                if (linePropReg.getIsMatch(candidate)) {
                    _lineHeight = candidate.Substring(1);
                } else {
                    illegals.push_back(candidate);
                }
            }

            // Family words are joined with commas in their original order, so "12pt 'Times New
            // Roman' serif" gives "Times New Roman,serif".
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (string s in illegals) {
                if (sb.Length > 0) {
                    sb.Append(",");
                }
                sb.Append(s);
            }
            _family = sb.ToString();
            // When no family words follow the size, the family falls back to helvetica.
            if (_family == null || _family.Length == 0) {
                logging.Logger.getLogger().warning("Cannot find font family in '" + _font + "' using Helvetica");
                _family = "helvetica";
            }

            result = new FontParserResult();
            result.weight = _weight;
            result.family = _family;
            result.size = _size;
            result.style = _style;
            result.variant = _variant;
            result.lineHeight = _lineHeight;
            // This point is reached only on a cache miss, so the key is not yet in the cache when
            // it is added.
            _parseCache.Add(font, result);
        }

        public static collections.GenericMap getStandardFontNameSubtitutions() {
            return _standardNameSubstitutions;
        }
    }
}
