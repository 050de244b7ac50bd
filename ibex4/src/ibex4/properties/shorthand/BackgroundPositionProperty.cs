/*
 * Turns a background-position value into separate horizontal and vertical position properties.
 * createRealProperties builds a set of regular expressions from the rendering context's factory on
 * each call. It tests the value against them in a fixed order: numeric forms first, then lone
 * keywords, then keyword pairs. The first pattern that matches decides both outputs. A one-part
 * value gets "50%" as its vertical position, keyword pairs become percentages, and a value that
 * matches nothing only logs a warning and sets neither property.
 */
using System;
using ibex4.constants;
using ibex4.logical;
using ibex4.logging;
using ibex4.regularex;
using ibex4.renderer;

namespace ibex4.properties.shorthand
{
    class BackgroundPositionProperty : ShortHandPropertyExpander
    {
        public override string getName()
        {
            return getPropertyName();
        }

        public static string getPropertyName()
        {
            return PropertyNames.BACKGROUND_POSITION;
        }

        public override void createRealProperties(RenderingContext rc, ObjectWithAttributes container, string s)
        {
            // The patterns are created anew on every call and are not kept in fields.
            RegexWrapperFactory factory = rc.getRegexWrapperFactory();
            
            // Each alternation is grouped inside the anchors, so these match a single percentage,
            // two percentages and a single length only. A value such as "10% 20%" or "10pt 20pt"
            // is not taken whole as the horizontal position.
            RegexWrapper examplePercentIsOne = factory.make(@"^(-?\d+(\.\d*)?|\.\d+)%$");
            RegexWrapper examplePercentIsTwo = factory.make(@"^(-?\d+(\.\d*)?|\.\d+)%\s+(-?\d+(\.\d*)?|\.\d+)%$");

            // Shared building block for the two-part numeric patterns below; unlike the
            // single-length pattern, it is not anchored.
            string POINT_SIZE_REGEX = @"[0-9\.]+|[0-9\.]+pt|[0-9\.]+mm|[0-9\.]+cm|[0-9\.]+pc|[0-9\.]+px[0-9\.]+in";
            // Matches one number with no unit or with pt, mm, in, cm, px or pc, such as "12pt" or
            // "-3.5mm".
            RegexWrapper examplePointIsOne = factory.make(@""
           + @"^(-?\d+(\.\d*)?|\.\d+)$"
           + @"|^(-?\d+(\.\d*)?|\.\d+)pt$"
           + @"|^(-?\d+(\.\d*)?|\.\d+)mm$"
           + @"|^(-?\d+(\.\d*)?|\.\d+)in$"
           + @"|^(-?\d+(\.\d*)?|\.\d+)cm$"
           + @"|^(-?\d+(\.\d*)?|\.\d+)px$"
           + @"|^(-?\d+(\.\d*)?|\.\d+)pc$");
            RegexWrapper examplePointIsTwo = factory.make(POINT_SIZE_REGEX + @"\s+" + POINT_SIZE_REGEX);
            RegexWrapper examplePointPercent = factory.make(POINT_SIZE_REGEX + @"\s+" + @"-?\d+(\.\d*)?|\.\d+%");
            RegexWrapper examplePercentPoint = factory.make(@"-?\d+(\.\d*)?|\.\d+%" + @"\s+" + POINT_SIZE_REGEX);
            // Keyword pairs below may be given in either order; "top left" and "left top" both map
            // to 0% 0%.
            RegexWrapper inPositionCase = factory.make(@"^top\s+left$|^left\s+top$");
            RegexWrapper inPositionCase3Plus = factory.make(@"^left$");
            RegexWrapper inPositionCase4Plus = factory.make(@"^right$");
            RegexWrapper inPositionCase5Plus = factory.make(@"^center$");

            // "top" alone, or paired with "center", is centred horizontally: 50% across, 0% down.
            RegexWrapper inPositionCase2xPlus = factory.make(@"^top$|^top\s+center$|^center\s+top$");
            RegexWrapper inPositionCase3xPlus = factory.make(@"^top\s+right$|^right\s+top$");

            // Several of these pair patterns have no anchors, so they also match when the pair
            // appears inside a longer value.
            RegexWrapper inPositionCase22ColPlus = factory.make(@"^left$|left\s+center|center\s+left");
            RegexWrapper inPositionCase32Plus = factory.make(@"^center$|center\s+center");
            RegexWrapper inPositionCase42Plus = factory.make(@"^right$|right\s+center|center\s+right");
            RegexWrapper inPositionCase11BandColumPlus = factory.make(@"bottom\s+left|left\s+bottom");
            RegexWrapper inPositionCase12AndColPlus = factory.make(@"^bottom$|bottom\s+center|center\s+bottom");
            RegexWrapper inPositionCase13And2Plus = factory.make(@"bottom\s+right|right\s+bottom");

            // The order of these tests matters, because the first match wins and no later branch
            // is tried.
            if (examplePercentIsOne.getIsMatch(s))
            {
                setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_HORIZONTAL, s, PrecisionLevels.BACKGROUND_POSITION);
                // Only one position is given, so the vertical position defaults to the middle.
                setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_VERTICAL, "50%", PrecisionLevels.BACKGROUND_POSITION);
            }
            else if (examplePercentIsTwo.getIsMatch(s))
            {
                // Two-part values are split on single spaces; the first token becomes the
                // horizontal position and the second the vertical. "10% 20%" gives 10% and 20%.
                string[] tokens = RegexWrapper.Split(s, " ");
                setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_HORIZONTAL, tokens[0], PrecisionLevels.BACKGROUND_POSITION);
                setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_VERTICAL, tokens[1], PrecisionLevels.BACKGROUND_POSITION);
            }
            else if (examplePointIsOne.getIsMatch(s))
            {
                setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_HORIZONTAL, s, PrecisionLevels.BACKGROUND_POSITION);
                setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_VERTICAL, "50%", PrecisionLevels.BACKGROUND_POSITION);
            }
            else if (examplePointIsTwo.getIsMatch(s))
            {
                // Same split for two lengths: "5pt 10pt" gives 5pt horizontal and 10pt vertical.
                string[] tokens = RegexWrapper.Split(s, " ");
                setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_HORIZONTAL, tokens[0], PrecisionLevels.BACKGROUND_POSITION);
                setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_VERTICAL, tokens[1], PrecisionLevels.BACKGROUND_POSITION);
            }
            else if (examplePointPercent.getIsMatch(s))
            {
                string[] tokens = RegexWrapper.Split(s, " ");
                setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_HORIZONTAL, tokens[0], PrecisionLevels.BACKGROUND_POSITION);
                setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_VERTICAL, tokens[1], PrecisionLevels.BACKGROUND_POSITION);
            }
            else if (examplePercentPoint.getIsMatch(s))
            {
                string[] tokens = RegexWrapper.Split(s, " ");
                setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_HORIZONTAL, tokens[0], PrecisionLevels.BACKGROUND_POSITION);
                setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_VERTICAL, tokens[1], PrecisionLevels.BACKGROUND_POSITION);
            }
            else if (inPositionCase3Plus.getIsMatch(s))
            {
                // The lone keywords left, right and center are tested before the keyword-pair
                // rules. They are therefore stored as the keyword text itself, with a vertical of
                // "50%", instead of being turned into a percentage.
                setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_HORIZONTAL, s, PrecisionLevels.BACKGROUND_POSITION);
                setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_VERTICAL, "50%", PrecisionLevels.BACKGROUND_POSITION);
            }
            else if (inPositionCase4Plus.getIsMatch(s))
            {
                setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_HORIZONTAL, s, PrecisionLevels.BACKGROUND_POSITION);
                setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_VERTICAL, "50%", PrecisionLevels.BACKGROUND_POSITION);
            }
            else if (inPositionCase5Plus.getIsMatch(s))
            {
                setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_HORIZONTAL, s, PrecisionLevels.BACKGROUND_POSITION);
                setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_VERTICAL, "50%", PrecisionLevels.BACKGROUND_POSITION);
            }
            else if (inPositionCase.getIsMatch(s))
            {
                // Top-left corner: both positions are 0%.
                setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_HORIZONTAL, "0%", PrecisionLevels.BACKGROUND_POSITION);
                setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_VERTICAL, "0%", PrecisionLevels.BACKGROUND_POSITION);
            }
            else if (inPositionCase2xPlus.getIsMatch(s))
            {
                setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_HORIZONTAL, "50%", PrecisionLevels.BACKGROUND_POSITION);
                setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_VERTICAL, "0%", PrecisionLevels.BACKGROUND_POSITION);
            }
            else if (inPositionCase3xPlus.getIsMatch(s))
            {
                // Top right is 100% across and 0% down.
                setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_HORIZONTAL, "100%", PrecisionLevels.BACKGROUND_POSITION);
                setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_VERTICAL, "0%", PrecisionLevels.BACKGROUND_POSITION);
            }
            else if (inPositionCase22ColPlus.getIsMatch(s))
            {
                // Reached for "left center" or "center left", giving 0% across and 50% down.
                setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_HORIZONTAL, "0%", PrecisionLevels.BACKGROUND_POSITION);
                setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_VERTICAL, "50%", PrecisionLevels.BACKGROUND_POSITION);
            }
            else if (inPositionCase32Plus.getIsMatch(s))
            {
                // Centre on both axes: 50% 50%.
                setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_HORIZONTAL, "50%", PrecisionLevels.BACKGROUND_POSITION);
                setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_VERTICAL, "50%", PrecisionLevels.BACKGROUND_POSITION);
            }
            else if (inPositionCase42Plus.getIsMatch(s))
            {
                setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_HORIZONTAL, "100%", PrecisionLevels.BACKGROUND_POSITION);
                setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_VERTICAL, "50%", PrecisionLevels.BACKGROUND_POSITION);
            }
            else if (inPositionCase11BandColumPlus.getIsMatch(s))
            {
                // The bottom rows use 100% vertically, with 0%, 50% or 100% across for left,
                // centre and right.
                setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_HORIZONTAL, "0%", PrecisionLevels.BACKGROUND_POSITION);
                setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_VERTICAL, "100%", PrecisionLevels.BACKGROUND_POSITION);
            }
            else if (inPositionCase12AndColPlus.getIsMatch(s))
            {
                setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_HORIZONTAL, "50%", PrecisionLevels.BACKGROUND_POSITION);
                setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_VERTICAL, "100%", PrecisionLevels.BACKGROUND_POSITION);
            }
            else if (inPositionCase13And2Plus.getIsMatch(s))
            {
                setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_HORIZONTAL, "100%", PrecisionLevels.BACKGROUND_POSITION);
                setAttributeIfNotAlreadySet(rc, container, Ids.BACKGROUND_POSITION_VERTICAL, "100%", PrecisionLevels.BACKGROUND_POSITION);
            }
            else
            {
                // Unrecognised values set nothing, so both properties keep whatever they held
                // before.
                Logger.getLogger().warning("No match for background position '" + s + "'");
            }
        }
    }
}
