namespace ibex4.utils
{
using System;
using ibex4.regularex;


/// <summary>
/// Pattern strings for parsing property values; several are built by joining the shorter ones.
/// </summary>
abstract class RegexFactory
{
/**
	'relative' and 'expression' are used as sub-expressions in the
	following two.
*/
public const string Relative = "-after|-before|-start|-end";
/// <summary>
/// The alternatives are unanchored, so any occurrence of them in a value matches.
/// </summary>
public const string Expression = @"[\+\-\/\*\(\)]|em|min|max|abs|round|floor|ceiling|%|label-end|body-start|from-table-column";

/***********************************************************************/
/** Used to split font-family add trailing space back
/***********************************************************************/
public const string WordFollowedByOptionalWhitespace = @"(/?[a-z_\-A-Z0-9]+%?)\s*";
/***********************************************************************/
/** Used to split font-family add trailing dot back
/***********************************************************************/
public const string WordFollowedByOptionalWhitespaceIncludingDot = @"([a-z_\.\-A-Z0-9]+%?)";
/***********************************************************************/
/** Used to split font-family with trailing space and trailing double quotes
/***********************************************************************/
public const string WordsInDoubleQuotes = "(?:\"([\\w+|\\s]*)\")";
/***********************************************************************/
/** Used to split font-family with trailing space and trailing single quotes
/***********************************************************************/
public const string WordsInSingleQuotes = "(?:'([\\w+|\\s]*)')";
/***********************************************************************/
/** Used to split a list of font styles.
/***********************************************************************/
public const string FontStyle = @"^oblique$|^italic$|^backslant$|^roman$";
/***********************************************************************/
/** Used to split a list of url.
/***********************************************************************/
public const string QualifiedURL = @"^http://|^file://";


/***********************************************************************/
/** Used to match the font size
/***********************************************************************/
public const string FontSize = @"^xx\-small$|^x\-small$|^small$|^medium$|^large$|^x\-large$|^xx\-large$|^larger$|^smaller$|^\d+em$|^\d+pt$|^\d+pc$|^\d+%|^\d+$|^[\d|\.]+pt$";
/***********************************************************************/
/** Used to split the comma separated border color into 4.
/***********************************************************************/
public const string CommaSplit = @"(.*),?";
/***********************************************************************/
/** Used to split a word with leading slash and trailing %
/***********************************************************************/
public const string Word = "(/?[a-z_\\-A-Z0-9]+%?)\\s*" + "|" + "(?:\"([\\w+|\\s]*)\")" + "|" + "(?:'([\\w+|\\s]*)')";
/***********************************************************************/
/** Used to split a word with trailing dot
/***********************************************************************/
public const string WordIncludingDot = "([a-z_\\.\\-A-Z0-9]+%?)" + "|" + "(?:\"([\\w+|\\s]*)\")" + "|" + "(?:'([\\w+|\\s]*)')";
/***********************************************************************/
/** Used to match font family in double quotes
/***********************************************************************/
public const string FontWordsInDoubleQuotes = "(?:\"(.*)\")";
/***********************************************************************/
/** Used to match font family in single quotes
/***********************************************************************/
public const string FontWordsInSingleQuotes = "(?:'(.*)')";
/***********************************************************************/
/** Used to match font family in either single or double quotes or dot not in quotes
/***********************************************************************/
public const string FontWordIncludingDot = "([a-z_\\.\\-A-Z0-9]+%?)" + "|" + "(?:\"(.*)\")" + "|" + "(?:'(.*)')";
/***********************************************************************/
/** Used to match the line height
/***********************************************************************/
public const string LineHeight = @"^/\d+pt|^/\d+%";
/***********************************************************************/
/** Used to match the font variant
/***********************************************************************/
public const string FontVariant = @"^small-caps$";
/***********************************************************************/
/** Used to match the font weight
/***********************************************************************/
public const string FontWeight = @"^bold$|^bolder$|^lighter$|^100$|^200$|^300$|^400$|^500$|^600$|^700$|^800$|900$|^inherit$";
/***********************************************************************/
/** Used to match the RGB color
/***********************************************************************/
public const string ColorRGB = @"black|silver|gray|white|maroon|red|purple|fuchsia|green|lime|navy|olive|blue|teal|aqua|lightgray|lightgrey|pink|orange|magenta|cyan|transparent|yellow|#[0-9a-fA-F]+|rgb\(.*\)";
/***********************************************************************/
/** Used to match the HTML color
/***********************************************************************/
public const string Color_HTML = @"black|silver|gray|white|maroon|red|purple|fuchsia|green|lime|navy|olive|blue|teal|aqua|lightgray|lightgrey|pink|orange|magenta|cyan|transparent|yellow";
/***********************************************************************/
/** Used to match the hashcode for the color
/***********************************************************************/
public const string Color_HashCode = @"#[0-9a-fA-F]+";
/***********************************************************************/
/** Used to match the rgb function
/***********************************************************************/
public const string Color_RGB_Function = @"rgb\(.*\)";
/***********************************************************************/
/** Used to match the CMYK color
/***********************************************************************/
public const string ColorCMYK = @"rgb-icc\(.*\)";
/***********************************************************************/
/** Used to match the URL syntax for background image src
/***********************************************************************/
public const string SRC_URL = @"^url\(\s*(['|""]?)(.*)\1\s*\)$";
/***********************************************************************/
/** Content group in the match
/***********************************************************************/
public const int SRC_URL_CONTENT_GROUP = 2;
/***********************************************************************/
/** Used to match the repeat for background
/***********************************************************************/
public const string Repeat = @"repeat|repeat-x|repeat-y|no-repeat";
/***********************************************************************/
/** Used to match the Attachment for background
/***********************************************************************/
public const string BackgroundAttachment = @"scroll|fixed";
/***********************************************************************/
/** Used to match the Length in String
/***********************************************************************/
public const string LengthInString = @"[0-9\.]+|[0-9\.]+pt|[0-9\.]+mm|[0-9\.]+cm|[0-9\.]+pc|[0-9\.]+px|[0-9\.]+in";
/***********************************************************************/
/** Used to match the Length in Number
/***********************************************************************/
public const string Number = @"-?\d+(\.\d*)?|\.\d+";
/***********************************************************************/
/** Used to match the NumberWithPercent in Number
/***********************************************************************/
public const string NumberWithPercent = @"-?\d+(\.\d*)?%|\.\d+%";
/***********************************************************************/
/** Used to match the a Number Only
/***********************************************************************/
public const string NumberOnly = @"^(-?\d+(\.\d*)?|\.\d+)$";
/***********************************************************************/
/** Used to match the Single length
/***********************************************************************/
public const string Length = "^(" + Number + ")$|" +
					"^(" + Number + @")pt$|" +
					"^(" + Number + @")mm$|" +
					"^(" + Number + @")in$|" +
					"^(" + Number + @")cm$|" +
					"^(" + Number + @")px$|" +
					"^(" + Number + @")pc$";
/***********************************************************************/
/** Used to match the Border Width
/***********************************************************************/
public const string BorderWidth = "^thin$|^medium$|^thick$|" +
							"^(" + Number + ")$|" +
							"^(" + Number + @")pt$|" +
							"^(" + Number + @")mm$|" +
							"^(" + Number + @")in$|" +
							"^(" + Number + @")cm$|" +
							"^(" + Number + @")px$|" +
							"^(" + Number + @")pc$";
/***********************************************************************/
/** Used to match the Border Style
/***********************************************************************/
public const string BorderStyle = @"none|hidden|dotted|dashed|solid|double|groove|ridge|inset|outset";
/***********************************************************************/
/** Used to match the Percentage in a string
/***********************************************************************/
public const string PercentageInString = @"-?\d+(\.\d*)?|\.\d+%";
/***********************************************************************/
/** Used to match the Single Percentage
/***********************************************************************/
public const string SinglePercentage = @"^(?:-?\d+(\.\d*)?|\.\d+)%$";
/***********************************************************************/
/** Used to match the percentage percentage
/***********************************************************************/
public const string PercentagePercentage = "-?\\d+(\\.\\d*)?|\\.\\d+%" + @"\s+-?\d+(\.\d*)?|\.\d+%";
/***********************************************************************/
/** Used to match the Single Length
/***********************************************************************/
public const string SingleLength = "^(" + Number + ")$|" +
					"^(" + Number + @")pt$|" +
					"^(" + Number + @")mm$|" +
					"^(" + Number + @")in$|" +
					"^(" + Number + @")cm$|" +
					"^(" + Number + @")px$|" +
					"^(" + Number + @")pc$";
/***********************************************************************/
/** Used to match the length length
/***********************************************************************/
public const string LengthLength = LengthInString + @"\s+" + LengthInString;
/***********************************************************************/
/** Used to match the Length percentage
/***********************************************************************/
public const string LengthPercentage = LengthInString + @"\s+" + PercentageInString;
/***********************************************************************/
/** Used to match the Percentage Length
/***********************************************************************/
public const string PercentageLength = PercentageInString + @"\s+" + LengthInString;
/***********************************************************************/
/** Used to match top and left
/***********************************************************************/
public const string TopLeftOrLeftTop = @"^top\s+left$|^left\s+top$";
/***********************************************************************/
/** Used to match top center
/***********************************************************************/
public const string TopOrTopCenterOrCenterTop = @"^top$|^top\s+center$|^center\s+top$";
/***********************************************************************/
/** Used to match left
/***********************************************************************/
public const string Left= @"^left$";
/***********************************************************************/
/** Used to match right
/***********************************************************************/
public const string Right = @"^right$";
/***********************************************************************/
/** Used to match center
/***********************************************************************/
public const string Center = @"^center$";
/***********************************************************************/
/** Used to match top and right
/***********************************************************************/
public const string TopRightOrRightTop = @"^top\s+right$|^right\s+top$";
/***********************************************************************/
/** Used to match left center
/***********************************************************************/
public const string LeftOrLeftCenterOrCenterLeft = "^left$|left\\s+center|center\\s+left";
/***********************************************************************/
/** Used to match center center
/***********************************************************************/
public const string CenterOrCenterCenter	= "^center$|center\\s+center";
/***********************************************************************/
/** Used to match right center
/***********************************************************************/
public const string RightOrRightCenterOrCenterRight = "^right$|right\\s+center|center\\s+right";
/***********************************************************************/
/** Used to match bottom left
/***********************************************************************/
public const string BottomLeftOrLeftBottom = "bottom\\s+left|left\\s+bottom";
/***********************************************************************/
/** Used to match bottom center
/***********************************************************************/
public const string BottomOrBottomCenterOrCenterBottom = "^bottom$|bottom\\s+center|center\\s+bottom";
/***********************************************************************/
/** Used to match bottom and right
/***********************************************************************/
public const string BottomRightOrRightBottom = "bottom\\s+right|right\\s+bottom";
}
}
