/*
 * Collects regular-expression sources for recognising XSL-FO attribute values, including lengths,
 * percentages, colours, fonts, borders, background positions and url() references. make turns any
 * of them into a RegexWrapper. Patterns whose every alternative is wrapped in ^ and $ must match
 * the whole value; the others succeed on any substring when used with IsMatch.
 */
namespace xslfo.utils
{
    using System;

    internal class RegexFactory
    {
        /// <summary>
        /// Matches any value that contains one of the relative direction suffixes, e.g.
        /// "padding-start" through "-start".
        /// </summary>
        public const String Relative = "-after|-before|-start|-end";

        /// <summary>
        /// Matches wherever an arithmetic operator, parenthesis, percent sign or one of the listed
        /// unit or function names occurs, e.g. "10pt+2pt" through "+".
        /// </summary>
        public const String Expression =
            @"[\+\-\/\*\(\)]|em|min|max|abs|round|floor|ceiling|%|label-end|body-start|from-table-column";

        /// <summary>
        /// The optional leading slash lets a token such as "/12pt" be read as one word; trailing
        /// whitespace is consumed but kept out of group 1.
        /// </summary>
        public const String WordFollowedByOptionalWhitespace = @"(/?[a-z_\-A-Z0-9]+%?)\s*";
        public const String WordFollowedByOptionalWhitespaceIncludingDot = @"([a-z_\.\-A-Z0-9]+%?)";

        public const String WordsInDoubleQuotes = "(?:\"([\\w+|\\s]*)\")";
        public const String WordsInSingleQuotes = "(?:'([\\w+|\\s]*)')";
        public const String FontStyle = "^oblique$|^italic$|^backslant$|^roman$";
        public const String QualifiedURL = "^http://|^file://";

        public const String FontSize =
            "^xx\\-small$|^x\\-small$|^small$|^medium$|^large$|^x\\-large$|^xx\\-large$|^larger$|^smaller$|^\\d+pt$|^\\d+pc$|^\\d+%|^\\d+$|^[\\d|\\.]+pt$";

        /// <summary>
        /// Group numbers follow the order of the alternatives: 1 is a bare word, 2 the text inside
        /// double quotes, 3 the text inside single quotes. For example, 'Times' gives group 3 =
        /// Times.
        /// </summary>
        public const String Word = WordFollowedByOptionalWhitespace + "|" + WordsInDoubleQuotes + "|" +
                                                 WordsInSingleQuotes;

        public const String WordIncludingDot = WordFollowedByOptionalWhitespaceIncludingDot + "|" +
                                                          WordsInDoubleQuotes + "|" + WordsInSingleQuotes;

        /// <summary>
        /// Unlike the word patterns, any characters may stand between the quotes, and .* is greedy,
        /// so the match runs to the last quote of the same kind.
        /// </summary>
        public const String FontWordsInDoubleQuotes = "(?:\"(.*)\")";
        public const String FontWordsInSingleQuotes = "(?:'(.*)')";

        public const String FontWordIncludingDot = WordFollowedByOptionalWhitespaceIncludingDot + "|" +
                                                              FontWordsInDoubleQuotes + "|" +
                                                              FontWordsInSingleQuotes;

        public const String LineHeight = @"^/\d+pt|^/\d+%";
        public const String FontVariant = @"^small-caps$";

        public const String FontWeight =
            @"^bold$|^bolder$|^lighter$|^100$|^200$|^300$|^400$|^500$|^600$|^700$|^800$|900$|^inherit$";

        public const String ColorRGB =
            @"transparent|aqua|orange|black|blue|fuchsia|gray|green|lime|maroon|navy|olive|purple|red|silver|teal|white|yellow|#[0-9a-fA-F]+|rgb\(.*\)";

        public const String ColorCMYK = @"rgb-icc\(.*\)";
        /// <summary>
        /// Group 1 takes an optional opening quote, and \1 requires the same character before the
        /// closing parenthesis. Both url('a.png') and url(a.png) put a.png in group 2, which is why
        /// SRC_URL_CONTENT_GROUP is 2.
        /// </summary>
        public const String SRC_URL = @"^url\(\s*(['|""]?)(.*)\1\s*\)$";
        public const int SRC_URL_CONTENT_GROUP = 2;
        public const String Repeat = @"repeat|repeat-x|repeat-y|no-repeat";
        public const String BackgroundAttachment = @"scroll|fixed";
        public const String LengthInString = @"[0-9\.]+|[0-9\.]+pt|[0-9\.]+mm|[0-9\.]+cm|[0-9\.]+pc|[0-9\.]+px";
        public const String Number = @"-?\d+(\.\d*)?|\.\d+";
        public const String NumberOnly = @"^(-?\d+(\.\d*)?|\.\d+)$";

        /// <summary>
        /// Each alternative carries two groups, so the number lands in group 1, 3, 5, 7, 9 or 11
        /// for no unit, pt, mm, cm, px or pc; e.g. "12.5mm" fills group 5.
        /// </summary>
        public const String Length = @"^(-?\d+(\.\d*)?|\.\d+)$|" +
                                                   @"^(-?\d+(\.\d*)?|\.\d+)pt$|" +
                                                   @"^(-?\d+(\.\d*)?|\.\d+)mm$|" +
                                                   @"^(-?\d+(\.\d*)?|\.\d+)cm$|" +
                                                   @"^(-?\d+(\.\d*)?|\.\d+)px$|" +
                                                   @"^(-?\d+(\.\d*)?|\.\d+)pc$";

        /// <summary>
        /// The keywords come first and capture nothing, so the numeric captures start at group 1
        /// and follow the same layout as Length.
        /// </summary>
        public const String BorderWidth =
            @"^thin$|^medium$|^thick$|^(-?\d+(\.\d*)?|\.\d+)$|^(-?\d+(\.\d*)?|\.\d+)pt$|^(-?\d+(\.\d*)?|\.\d+)mm$|^(-?\d+(\.\d*)?|\.\d+)cm$|^(-?\d+(\.\d*)?|\.\d+)px$|^(-?\d+(\.\d*)?|\.\d+)pc$";

        public const String BorderStyle = @"none|hidden|dotted|dashed|solid|double|groove|ridge|inset|outset";

        public const String PercentageInString = @"-?\d+(\.\d*)?|\.\d+%";
        /// <summary>
        /// The outer group is non-capturing, so "12.5%" matches with group 1 holding only the
        /// fraction ".5".
        /// </summary>
        public const String SinglePercentage = @"^(?:-?\d+(\.\d*)?|\.\d+)%$";
        public const String PercentagePercentage = @"-?\d+(\.\d*)?|\.\d+%\s+-?\d+(\.\d*)?|\.\d+%";

        public const String SingleLength = @"^(-?\d+(\.\d*)?|\.\d+)$|" +
                                                         @"^(-?\d+(\.\d*)?|\.\d+)pt$|" +
                                                         @"^(-?\d+(\.\d*)?|\.\d+)mm$|" +
                                                         @"^(-?\d+(\.\d*)?|\.\d+)cm$|" +
                                                         @"^(-?\d+(\.\d*)?|\.\d+)px$|" +
                                                         @"^(-?\d+(\.\d*)?|\.\d+)pc$";

        public const String LengthLength = @"[0-9\.]+|[0-9\.]+pt|[0-9\.]+mm|[0-9\.]+cm|[0-9\.]+pc|[0-9\.]+px\s+[0-9\.]+|[0-9\.]+pt|[0-9\.]+mm|[0-9\.]+cm|[0-9\.]+pc|[0-9\.]+px";
        public const String LengthPercentage = @"[0-9\.]+|[0-9\.]+pt|[0-9\.]+mm|[0-9\.]+cm|[0-9\.]+pc|[0-9\.]+px\s+-?\d+(\.\d*)?|\.\d+%";
        public const String PercentageLength = @"-?\d+(\.\d*)?|\.\d+%\s+[0-9\.]+|[0-9\.]+pt|[0-9\.]+mm|[0-9\.]+cm|[0-9\.]+pc|[0-9\.]+px";
        /// <summary>
        /// \s+ allows any run of whitespace between the two keywords, e.g. "top   left".
        /// </summary>
        public const String TopLeftOrLeftTop = @"^top\s+left$|^left\s+top$";
        public const String TopOrTopCenterOrCenterTop = @"^top$|^top\s+center$|^center\s+top$";
        public const String Left = @"^left$";
        public const String Right = @"^right$";
        public const String Center = @"^center$";
        public const String TopRightOrRightTop = @"^top\s+right$|^right\s+top$";
        public const String LeftOrLeftCenterOrCenterLeft = @"^left$|left\s+center|center\s+left";
        public const String CenterOrCenterCenter = @"^center$|center\s+center";
        public const String RightOrRightCenterOrCenterRight = @"^right$|right\s+center|center\s+right";
        public const String BottomLeftOrLeftBottom = @"bottom\s+left|left\s+bottom";
        public const String BottomOrBottomCenterOrCenterBottom = @"^bottom$|bottom\s+center|center\s+bottom";
        public const String BottomRightOrRightBottom = @"bottom\s+right|right\s+bottom";

        private RegexFactory()
        {
        }

        /// <summary>
        /// Builds and compiles a new wrapper on every call; nothing is cached.
        /// </summary>
        public static xslfo.regex.RegexWrapper make(String expression)
        {
            return new xslfo.regex.RegexWrapper(expression);
        }
    }
}
