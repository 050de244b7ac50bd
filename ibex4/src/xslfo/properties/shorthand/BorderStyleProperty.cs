/*
 * Maps border-style onto the four-part expander. The constructor passes the top, right, bottom and
 * left style ids, then the before, end, after and start ids, in the order the base constructor
 * takes them.
 */
using System;
using xslfo.logical;
using torbera.logging;
using xslfo;
using xslfo.renderer;
using xslfo.constants;
using xslfo.regex;

namespace xslfo.properties.shorthand
{
	/// <summary>This is the StringToAttributesMapper for the property
	/// 'border-style'.
	/// </summary>
	internal class BorderStyleProperty:FourPartPropertyExpander
	{
		/// <summary>
		/// The argument order matters: swapping two ids would send a side's style to another
		/// attribute.
		/// </summary>
		public BorderStyleProperty():base(ATTR_CODES.BORDER_TOP_STYLE, ATTR_CODES.BORDER_RIGHT_STYLE, ATTR_CODES.BORDER_BOTTOM_STYLE, ATTR_CODES.BORDER_LEFT_STYLE, ATTR_CODES.BORDER_BEFORE_STYLE, ATTR_CODES.BORDER_END_STYLE, ATTR_CODES.BORDER_AFTER_STYLE, ATTR_CODES.BORDER_START_STYLE, PrecisionLevels.BORDER_STYLE)
		{
		}
		public override System.String getName()
		{
			return getPropertyName();
		}
		public static System.String getPropertyName()
		{
			return COMMON_BORDER_ATTR.BORDER_STYLE;
		}
	}
}
