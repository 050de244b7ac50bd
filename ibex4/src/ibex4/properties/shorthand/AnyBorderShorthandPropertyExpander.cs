/*
 * Splits one border-side shorthand value, such as "2pt solid red", into its width, style and
 * colour properties. Each concrete subclass, like BorderBottomProperty, passes the three target
 * property ids and a precision level to the base constructor, and the base keeps them for every
 * later call. createRealProperties first strips spaces inside an rgb-icc(...) group, so that
 * splitting on spaces keeps the group as one token. It then lowercases and splits the value and
 * sorts each token into a slot by regular expression. A "none" style or a transparent colour
 * zeroes the width, and the three slots are then written with the stored precision level.
 */
using System;
using System.Text;
using ibex4.constants;
using ibex4.logical;
using ibex4.logging;
using ibex4.properties.bases;
using ibex4.renderer;
using ibex4.regularex;
using ibex4.utils.helpers;

namespace ibex4.properties.shorthand
{
    /// <summary>
    /// Holds no per-call state: the only fields are the ids and the precision level fixed at
    /// construction, so one instance can expand any number of values.
    /// </summary>
    abstract class AnyBorderShorthandPropertyExpander : ShortHandPropertyExpander
    {
        /// <summary>
        /// Ids of the three longhand properties this side writes; they are assigned only in the
        /// constructor.
        /// </summary>
        private short _idOfWidthProperty;
        private short _idOfStyleProperty;
        private short _idOfColorProperty;
        /// <summary>
        /// Passed with each of the three writes at the end of createRealProperties.
        /// </summary>
        private short _precisionLevel;

        public AnyBorderShorthandPropertyExpander(short idOfWidthProperty,
            short   idOfStyleProperty,
            short idOfColorProperty,
            short precisionLevel)
        {
            _precisionLevel = precisionLevel;
            _idOfWidthProperty = idOfWidthProperty;
            _idOfStyleProperty      = idOfStyleProperty;
            _idOfColorProperty  = idOfColorProperty;
        }



        /// <remarks>
        /// The W3C spec seems to have changed their idea of how to specify colour
        /// by RGB.
        /// <ul>
        ///     <li>RGB as a list of integers seems no longer to be in the spec</li>
        ///     <li>whitespace is not allowed in e.g.
        ///         rgb-icc(#123, #234, #345, Graycolorspace/eciseof50.icc, 0.1)</li>
        /// </ul>
        /// FOP requires no spaces in rgb-icc(...). This means the it is necessary
        /// to have a function to first strip space from rgb-icc(...) to meet
        /// both the Ibex and FOP specs.
        /// </remarks>
        private string removeSpacesInRGBICC(string specified)
        {
            // A null value is returned untouched, so createRealProperties can call this before its
            // own null check.
            if (specified == null)
            {
                return specified;
            }

            // Only the first "rgb-icc" is handled, and this search runs on the text before the
            // caller lowercases it.
            int rgbItcPos = specified.IndexOf("rgb-icc");

            if (rgbItcPos < 0) 
            {
                return specified;
            }

            // The closing bracket is searched for from the keyword onward; if there is none, the
            // text is returned unchanged because the argument list has no end.
            int closeRGBICC = specified.IndexOf(')', rgbItcPos);

            if (closeRGBICC < 0) 
            {
                return specified;
            }

            // Index just after the keyword; the text up to here, keyword included, is copied
            // unchanged.
            int startOfArgs = rgbItcPos + StringHelper.length("rgb-icc");

            StringBuilder result = new StringBuilder();
            result.Append(specified.Substring(0, startOfArgs));

            // Only plain spaces between the keyword and the closing bracket are dropped; other
            // whitespace stays. For "1pt solid rgb-icc(#123, #234)" the result is "1pt solid
            // rgb-icc(#123,#234)".
            for (int i = startOfArgs; i < closeRGBICC; i++)
            {
                if (specified[i] != ' ')
                {
                    result.Append(specified[i]);
                }
            }
            // The closing bracket and everything after it are copied as they are, so the spaces
            // separating later tokens survive.
            result.Append(specified.Substring(closeRGBICC));
            return result.ToString();
        }
        
        public override void createRealProperties(RenderingContext rc, ObjectWithAttributes container, 
            string specified)
        { 
            // Has to run before the split below, or each comma-separated rgb-icc argument would
            // become its own token and none of them would match the rgb-icc pattern.
            specified = removeSpacesInRGBICC(specified);
            // Lowercasing lets the lowercase keyword and colour patterns below match input written
            // in any case.
            if (specified != null) specified = specified.ToLower();
            String[] parts = RegexWrapper.Split(specified, " ");

            string width  = null;
            string style  = null;
            string colour = null;

            // Width token: thin, medium or thick, and also tokens that start with a number, such
            // as "2pt".
            RegexWrapper regWidth = rc.getRegexWrapperFactory().make(
                @""
                + @"^thin$" + @"|"
                + @"^medium$" + @"|"
                + @"^thick$" + @"|" 
                + @"^-?\d+(\.\d*)?|\.\d+$"
                + @"|^-?\d+(\.\d*)?|\.\d+pt$"
                + @"|^-?\d+(\.\d*)?|\.\d+mm$"
                + @"|^-?\d+(\.\d*)?|\.\d+in$"
                + @"|^-?\d+(\.\d*)?|\.\d+cm$"
                + @"|^-?\d+(\.\d*)?|\.\d+px$"
                + @"|^-?\d+(\.\d*)?|\.\d+pc$");
            // The style and colour patterns carry no anchors, so they match a token that contains
            // one of the listed words anywhere in it.
            RegexWrapper regStyle = rc.getRegexWrapperFactory().make(@""
                + "none|hidden|dotted|dashed|solid|double|groove|ridge|inset|outset" + "");
            RegexWrapper regNameColour =
                rc.getRegexWrapperFactory().make(
                    "black|silver|gray|white|maroon|red|purple|fuchsia|green|" +
                    "lime|navy|olive|blue|teal|aqua|lightgray|lightgrey|" +
                    "pink|orange|magenta|cyan|transparent|yellow"
                );
            RegexWrapper regHexadecimalColour =
                rc.getRegexWrapperFactory().make(
                    "#[0-9a-fA-F]+"
                );
            RegexWrapper regRgbColour =
                rc.getRegexWrapperFactory().make(
                    @"rgb\(.*\)"
                );
            RegexWrapper regRgbIccColour =
                rc.getRegexWrapperFactory().make(
                    @"rgb-icc\(.*\)"
                );
            
            // Each token goes to the first empty slot whose pattern it matches, tested in the
            // order width, style, colour. A token whose slot is already full is tried against the
            // later ones, and a token that matches nothing is dropped. For "solid 2pt red",
            // "solid" fails the width test and becomes the style, "2pt" becomes the width and
            // "red" the colour.
            foreach (string v in parts)
            {
                if ((width == null) && regWidth.getIsMatch(v))
                {
                    width = v;
                }
                else if ((style == null) && regStyle.getIsMatch(v))
                {
                    style = v;
                }
                else if ((colour == null) && regNameColour.getIsMatch(v))
                {
                    colour = v;
                }
                else if (colour == null && regHexadecimalColour.getIsMatch(v))
                {
                    colour = v;
                }
                else if (colour == null && regRgbColour.getIsMatch(v))
                {
                    colour = v;
                }
                else if (colour == null && regRgbIccColour.getIsMatch(v))
                {
                    colour = v;
                }
            }

            // A "none" style forces the width to "0", whatever width token was found.
            if ("none".Equals(style))
            {
                width = "0";
            }

            // A colour equal to ColorInherit.TRANSPARENT likewise forces the width to "0".
            if (ColorInherit.TRANSPARENT.Equals(colour))
            {
                width = "0";
            }

            // Slots that no token filled are passed as null.
            setAttributeIfNotAlreadySet(rc, container, _idOfWidthProperty, width, _precisionLevel);
            setAttributeIfNotAlreadySet(rc, container, _idOfStyleProperty, style, _precisionLevel);
            setAttributeIfNotAlreadySet(rc, container, _idOfColorProperty, colour, _precisionLevel);
        } 
    }

    /// <summary>
    /// Binds the shared border-side parsing to the bottom border's width, style and colour ids and
    /// its precision level.
    /// </summary>
    class BorderBottomProperty : AnyBorderShorthandPropertyExpander
    {
        public BorderBottomProperty() :base(Ids.BORDER_BOTTOM_WIDTH,
            Ids.BORDER_BOTTOM_STYLE, Ids.BORDER_BOTTOM_COLOR, PrecisionLevels.BORDER_BOTTOM) { }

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
            return PropertyNames.BORDER_BOTTOM;
        }
    }
}
