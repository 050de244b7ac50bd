/*
 * Maps border-color onto the four-part expander. The constructor passes the top, right, bottom and
 * left colour ids, then the before, end, after and start ids, in the order the base constructor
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
	/// 'border-color'.
	/// </summary>
	internal class BorderColorProperty:FourPartPropertyExpander
	{
		public override System.String getName()
		{
			return getPropertyName();
		}
		public static System.String getPropertyName()
		{
			return COMMON_BORDER_ATTR.BORDER_COLOR;
		}
		/// <summary>
		/// The argument order matters: swapping two ids would send a side's colour to another
		/// attribute.
		/// </summary>
		public BorderColorProperty():base(ATTR_CODES.BORDER_TOP_COLOR, ATTR_CODES.BORDER_RIGHT_COLOR, ATTR_CODES.BORDER_BOTTOM_COLOR, ATTR_CODES.BORDER_LEFT_COLOR, ATTR_CODES.BORDER_BEFORE_COLOR, ATTR_CODES.BORDER_END_COLOR, ATTR_CODES.BORDER_AFTER_COLOR, ATTR_CODES.BORDER_START_COLOR, PrecisionLevels.BORDER_COLOR)
		{
		}
	}
}
