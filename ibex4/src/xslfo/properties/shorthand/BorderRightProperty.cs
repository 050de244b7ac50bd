/*
 * Binds border-right to the shared border expander by giving it the right width, style and colour
 * attribute ids and the BORDER_RIGHT precision level; the parsing itself is inherited.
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
	/// <summary>This is the StringToAttributesMapper for the property 'border-right'.
	/// </summary>
	internal class BorderRightProperty:AnyBorderShorthandPropertyExpander
	{
		public BorderRightProperty():base(ATTR_CODES.BORDER_RIGHT_WIDTH, ATTR_CODES.BORDER_RIGHT_STYLE, ATTR_CODES.BORDER_RIGHT_COLOR, PrecisionLevels.BORDER_RIGHT)
		{
		}
		public override System.String getName()
		{
			return getPropertyName();
		}
		public static System.String getPropertyName()
		{
			return COMMON_BORDER_ATTR.BORDER_RIGHT;
		}
	}
}
