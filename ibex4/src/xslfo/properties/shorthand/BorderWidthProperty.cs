/*
 * Maps border-width onto the four-part expander. The constructor passes the top, right, bottom and
 * left width ids, then the before, end, after and start ids, in the order the base constructor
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
	/// 'border-width'.
	/// </summary>
	internal class BorderWidthProperty:FourPartPropertyExpander
	{
		/// <summary>
		/// The argument order matters: swapping two ids would send a side's width to another
		/// attribute.
		/// </summary>
		public BorderWidthProperty():base(ATTR_CODES.BORDER_TOP_WIDTH, ATTR_CODES.BORDER_RIGHT_WIDTH, ATTR_CODES.BORDER_BOTTOM_WIDTH, ATTR_CODES.BORDER_LEFT_WIDTH, ATTR_CODES.BORDER_BEFORE_WIDTH, ATTR_CODES.BORDER_END_WIDTH, ATTR_CODES.BORDER_AFTER_WIDTH, ATTR_CODES.BORDER_START_WIDTH, PrecisionLevels.BORDER_WIDTH)
		{
		}
		public override System.String getName()
		{
			return getPropertyName();
		}
		public static System.String getPropertyName()
		{
			return COMMON_BORDER_ATTR.BORDER_WIDTH;
		}
	}
}
