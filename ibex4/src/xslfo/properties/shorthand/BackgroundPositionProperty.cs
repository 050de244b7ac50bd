/*
 * Splits a background-position value into its horizontal and vertical attributes. It tests the
 * whole string against a fixed chain of patterns and takes the first one that matches. Numeric
 * forms are tried before keyword forms. A single value becomes the horizontal position with the
 * vertical fixed at "50%", two values are split and assigned in order, and keyword pairs are
 * turned into percentage pairs. Every write uses the BACKGROUND_POSITION precision level, and a
 * string that matches no pattern only produces a warning.
 */
using System;
using xslfo;
using xslfo.logical;
using xslfo.regex;
using xslfo.utils;
using xslfo.renderer;
using xslfo.constants;
using torbera.logging;
namespace xslfo.properties.shorthand
{
	/// <summary>This is the StringToAttributesMapper for the property
	/// 'background-position'.
	/// </summary>
	internal class BackgroundPositionProperty : ShortHandPropertyExpander
	{
		/// <summary>This allows to process a percentage value for positioning.
		/// </summary>
		private RegexWrapper regexSinglePercentage = RegexFactory.make("^(-?\\d+(\\.\\d*)?|\\.\\d+)%$");
		
		/// <summary>This allows to process a percentage value for positioning
		/// in horizontal and vertical direction.
		/// </summary>
		private RegexWrapper regexPercentagePercentage = RegexFactory.make("^(-?\\d+(\\.\\d*)?|\\.\\d+)%\\s+(-?\\d+(\\.\\d*)?|\\.\\d+)%$");
		
		/// <summary>This allows to process a single length for positioning.
		/// </summary>
		private RegexWrapper regexSingleLength = RegexFactory.make("^(-?\\d+(\\.\\d*)?|\\.\\d+)(pt|mm|cm|px|pc)?$");
		
		/// <summary>This allows to process two lengths for positioning
		/// in horizontal and vertical direction.
		/// </summary>
		private RegexWrapper regexLengthLength = RegexFactory.make("[0-9\\.]+|[0-9\\.]+pt|[0-9\\.]+mm|[0-9\\.]+cm|[0-9\\.]+pc|[0-9\\.]+px\\s+[0-9\\.]+|[0-9\\.]+pt|[0-9\\.]+mm|[0-9\\.]+cm|[0-9\\.]+pc|[0-9\\.]+px");
		
		/// <summary> This allows to process mixed values of length and percentage.
		/// </summary>
		private RegexWrapper regexLengthPercentage = RegexFactory.make("[0-9\\.]+|[0-9\\.]+pt|[0-9\\.]+mm|[0-9\\.]+cm|[0-9\\.]+pc|[0-9\\.]+px\\s+-?\\d+(\\.\\d*)?|\\.\\d+%");
		
		/// <summary> This allows to process mixed values of percentage and length.
		/// </summary>
		private RegexWrapper regexPercentageLength = RegexFactory.make("-?\\d+(\\.\\d*)?|\\.\\d+%\\s+[0-9\\.]+|[0-9\\.]+pt|[0-9\\.]+mm|[0-9\\.]+cm|[0-9\\.]+pc|[0-9\\.]+px");
		/// <summary>
		/// Several keyword patterns below overlap, so the order of the else-if chain in
		/// createRealProperties decides which one handles a value, not the order of these fields.
		/// </summary>
		private RegexWrapper regexTopLeftOrLeftTop = RegexFactory.make("^top\\s+left$|^left\\s+top$");
		/// <summary>
		/// Tested before regexLeftOrLeftCenterOrCenterLeft, so a bare "left" is stored as the word
		/// itself rather than as "0%"; regexRight and regexCenter below work the same way.
		/// </summary>
		private RegexWrapper regexLeft = RegexFactory.make("^left$");
		private RegexWrapper regexRight = RegexFactory.make("^right$");
		private RegexWrapper regexCenter = RegexFactory.make("^center$");
		/// <summary>
		/// Each alternative is anchored, so "top", "top center" or "center top" must be the whole
		/// string; "center top" is not taken by regexCenter because that pattern only accepts the
		/// bare word.
		/// </summary>
		private RegexWrapper regexTopOrTopCenterOrCenterTop = RegexFactory.make("^top$|^top\\s+center$|^center\\s+top$");
		private RegexWrapper regexTopRightOrRightTop = RegexFactory.make("^top\\s+right$|^right\\s+top$");
		/// <summary>
		/// Reached only for pairs such as "left center" or "center left", because a bare "left" is
		/// handled earlier by regexLeft.
		/// </summary>
		private RegexWrapper regexLeftOrLeftCenterOrCenterLeft = RegexFactory.make("^left$|left\\s+center|center\\s+left");
		/// <summary>
		/// Reached only for "center center", because a bare "center" is handled earlier by
		/// regexCenter.
		/// </summary>
		private RegexWrapper regexCenterOrCenterCenter = RegexFactory.make("^center$|center\\s+center");
		/// <summary>
		/// Reached only for "right center" or "center right", because a bare "right" is handled
		/// earlier by regexRight.
		/// </summary>
		private RegexWrapper regexRightOrRightCenterOrCenterRight = RegexFactory.make("^right$|right\\s+center|center\\s+right");
		/// <summary>
		/// Example: "bottom left" gets past every earlier keyword test, since those are either
		/// anchored to other words or need "center" or "top", and lands here.
		/// </summary>
		private RegexWrapper regexBottomLeftOrLeftBottom = RegexFactory.make("bottom\\s+left|left\\s+bottom");
		private RegexWrapper regexBottomOrBottomCenterOrCenterBottom = RegexFactory.make("^bottom$|bottom\\s+center|center\\s+bottom");
		private RegexWrapper regexBottomRightOrRightBottom = RegexFactory.make("bottom\\s+right|right\\s+bottom");
		/// <summary>
		/// Returns the same string as the static getPropertyName, so code holding an instance and
		/// code using the type get the same name.
		/// </summary>
		public override System.String getName()
		{
			return getPropertyName();
		}
		public static System.String getPropertyName()
		{
			return COMMON_BACKGROUND_ATTR.BACKGROUND_POSITION;
		}
		
		/// <summary>
		/// The branch order is the parsing rule: single percentage, percentage pair, single length,
		/// the three two-value numeric forms, single keywords, then keyword pairs. Example: "25%"
		/// matches regexSinglePercentage and gives horizontal "25%" and vertical "50%". "10% 20%"
		/// fails that pattern and is taken by regexPercentagePercentage.
		/// </summary>
		public override void  createRealProperties(RenderingContext rc, ObjectWithAttributes container, System.String s)
		{
			//handle single percentage
			if (regexSinglePercentage.IsMatch(s))
			{
				// A lone percentage fixes only the horizontal position; the vertical one is filled
				// with "50%".
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.BACKGROUND_POSITION_HORIZONTAL, s, PrecisionLevels.BACKGROUND_POSITION);
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.BACKGROUND_POSITION_VERTICAL, "50%", PrecisionLevels.BACKGROUND_POSITION);
			}
			//handle percentage  percentage for x-position and y-position
            else if (regexPercentagePercentage.IsMatch(s))
			{
				// The pattern has confirmed two percentages; values[0] and values[1] are the first
				// two pieces of a split on a single space, e.g. "10% 20%" gives "10%" and "20%".
				System.String[] values = RegexWrapper.Split(s, " ");
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.BACKGROUND_POSITION_HORIZONTAL, values[0], PrecisionLevels.BACKGROUND_POSITION);
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.BACKGROUND_POSITION_VERTICAL, values[1], PrecisionLevels.BACKGROUND_POSITION);
			}
			//handle single length
            else if (regexSingleLength.IsMatch(s))
			{
				// The unit suffix in regexSingleLength is optional, so "12" and "12pt" both land
				// here and are stored unchanged as the horizontal value, with vertical "50%".
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.BACKGROUND_POSITION_HORIZONTAL, s, PrecisionLevels.BACKGROUND_POSITION);
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.BACKGROUND_POSITION_VERTICAL, "50%", PrecisionLevels.BACKGROUND_POSITION);
			}
			
			//handle length  length for x-position and y-position
            else if (regexLengthLength.IsMatch(s))
			{
				// Same two-piece assignment as the percentage pair: the first piece is horizontal,
				// the second vertical.
				System.String[] values = RegexWrapper.Split(s, " ");
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.BACKGROUND_POSITION_HORIZONTAL, values[0], PrecisionLevels.BACKGROUND_POSITION);
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.BACKGROUND_POSITION_VERTICAL, values[1], PrecisionLevels.BACKGROUND_POSITION);
			}
			//handle length  percentage for x-position and y-position
            else if (regexLengthPercentage.IsMatch(s))
			{
				// A length followed by a percentage: the first piece is horizontal, the second
				// vertical.
				System.String[] values = RegexWrapper.Split(s, " ");
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.BACKGROUND_POSITION_HORIZONTAL, values[0], PrecisionLevels.BACKGROUND_POSITION);
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.BACKGROUND_POSITION_VERTICAL, values[1], PrecisionLevels.BACKGROUND_POSITION);
			}
			//handle percentage  length for x-position and y-position
            else if (regexPercentageLength.IsMatch(s))
			{
				// A percentage followed by a length: the first piece is horizontal, the second
				// vertical.
				System.String[] values = RegexWrapper.Split(s, " ");
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.BACKGROUND_POSITION_HORIZONTAL, values[0], PrecisionLevels.BACKGROUND_POSITION);
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.BACKGROUND_POSITION_VERTICAL, values[1], PrecisionLevels.BACKGROUND_POSITION);
			}
			
			//handle left
            else if (regexLeft.IsMatch(s))
			{
				// The keyword itself is stored as the horizontal value, with no conversion to a
				// percentage; the vertical is "50%".
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.BACKGROUND_POSITION_HORIZONTAL, s, PrecisionLevels.BACKGROUND_POSITION);
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.BACKGROUND_POSITION_VERTICAL, "50%", PrecisionLevels.BACKGROUND_POSITION);
			}
			//handle right
            else if (regexRight.IsMatch(s))
			{
				// As for "left": "right" is stored as given, with vertical "50%".
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.BACKGROUND_POSITION_HORIZONTAL, s, PrecisionLevels.BACKGROUND_POSITION);
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.BACKGROUND_POSITION_VERTICAL, "50%", PrecisionLevels.BACKGROUND_POSITION);
			}
			//handle center
            else if (regexCenter.IsMatch(s))
			{
				// As for "left": "center" is stored as given, with vertical "50%".
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.BACKGROUND_POSITION_HORIZONTAL, s, PrecisionLevels.BACKGROUND_POSITION);
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.BACKGROUND_POSITION_VERTICAL, "50%", PrecisionLevels.BACKGROUND_POSITION);
			}
			//handle top left or left top
            else if (regexTopLeftOrLeftTop.IsMatch(s))
			{
				// Either word order gives the top-left corner, "0%" on both axes.
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.BACKGROUND_POSITION_HORIZONTAL, "0%", PrecisionLevels.BACKGROUND_POSITION);
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.BACKGROUND_POSITION_VERTICAL, "0%", PrecisionLevels.BACKGROUND_POSITION);
			}
			//handle top or top center or center top
            else if (regexTopOrTopCenterOrCenterTop.IsMatch(s))
			{
				// All three forms centre horizontally at "50%" and put the vertical at "0%".
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.BACKGROUND_POSITION_HORIZONTAL, "50%", PrecisionLevels.BACKGROUND_POSITION);
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.BACKGROUND_POSITION_VERTICAL, "0%", PrecisionLevels.BACKGROUND_POSITION);
			}
			//handle top right or right top
            else if (regexTopRightOrRightTop.IsMatch(s))
			{
				// "top right" or "right top" gives horizontal "100%" and vertical "0%".
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.BACKGROUND_POSITION_HORIZONTAL, "100%", PrecisionLevels.BACKGROUND_POSITION);
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.BACKGROUND_POSITION_VERTICAL, "0%", PrecisionLevels.BACKGROUND_POSITION);
			}
			//handle left or left center or center left
            else if (regexLeftOrLeftCenterOrCenterLeft.IsMatch(s))
			{
				// "left center" or "center left" gives horizontal "0%" and vertical "50%".
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.BACKGROUND_POSITION_HORIZONTAL, "0%", PrecisionLevels.BACKGROUND_POSITION);
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.BACKGROUND_POSITION_VERTICAL, "50%", PrecisionLevels.BACKGROUND_POSITION);
			}
			//handle center or center center
            else if (regexCenterOrCenterCenter.IsMatch(s))
			{
				// "center center" gives "50%" on both axes.
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.BACKGROUND_POSITION_HORIZONTAL, "50%", PrecisionLevels.BACKGROUND_POSITION);
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.BACKGROUND_POSITION_VERTICAL, "50%", PrecisionLevels.BACKGROUND_POSITION);
			}
			//handle right or right center or center right
            else if (regexRightOrRightCenterOrCenterRight.IsMatch(s))
			{
				// "right center" or "center right" gives horizontal "100%" and vertical "50%".
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.BACKGROUND_POSITION_HORIZONTAL, "100%", PrecisionLevels.BACKGROUND_POSITION);
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.BACKGROUND_POSITION_VERTICAL, "50%", PrecisionLevels.BACKGROUND_POSITION);
			}
			//handle bottom left or left bottom
            else if (regexBottomLeftOrLeftBottom.IsMatch(s))
			{
				// "bottom left" or "left bottom" gives horizontal "0%" and vertical "100%".
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.BACKGROUND_POSITION_HORIZONTAL, "0%", PrecisionLevels.BACKGROUND_POSITION);
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.BACKGROUND_POSITION_VERTICAL, "100%", PrecisionLevels.BACKGROUND_POSITION);
				
			}
			//handle bottom or bottom center or center bottom
            else if (regexBottomOrBottomCenterOrCenterBottom.IsMatch(s))
			{
				// "bottom", "bottom center" or "center bottom" gives horizontal "50%" and vertical
				// "100%".
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.BACKGROUND_POSITION_HORIZONTAL, "50%", PrecisionLevels.BACKGROUND_POSITION);
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.BACKGROUND_POSITION_VERTICAL, "100%", PrecisionLevels.BACKGROUND_POSITION);
			}
			//handle bottom right or right bottom
            else if (regexBottomRightOrRightBottom.IsMatch(s))
			{
				// "bottom right" or "right bottom" gives "100%" on both axes.
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.BACKGROUND_POSITION_HORIZONTAL, "100%", PrecisionLevels.BACKGROUND_POSITION);
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.BACKGROUND_POSITION_VERTICAL, "100%", PrecisionLevels.BACKGROUND_POSITION);
			}
			else
			{
				// When nothing matches, this method writes neither attribute and only logs the
				// value it could not read.
				Logger.getLogger().warning("No match for background position '" + s + "'");
			}
		}
	}
}
