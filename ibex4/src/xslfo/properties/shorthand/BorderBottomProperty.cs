/*
 * Binds border-bottom to the shared border expander by giving it the bottom width, style and
 * colour attribute ids and the BORDER_BOTTOM precision level; the parsing itself is inherited.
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
	/// <summary>This is the StringToAttributesMapper for the property 'border-bottom'.
	/// </summary>
	internal class BorderBottomProperty:AnyBorderShorthandPropertyExpander
	{
		public override System.String getName()
		{
			return getPropertyName();
		}
		public static System.String getPropertyName()
		{
			return COMMON_BORDER_ATTR.BORDER_BOTTOM;
		}
		public BorderBottomProperty():base(ATTR_CODES.BORDER_BOTTOM_WIDTH, ATTR_CODES.BORDER_BOTTOM_STYLE, ATTR_CODES.BORDER_BOTTOM_COLOR, PrecisionLevels.BORDER_BOTTOM)
		{
		}
	}
}
