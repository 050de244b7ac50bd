/*
 * Binds border-top to the shared border expander by giving it the top width, style and colour
 * attribute ids and the BORDER_TOP precision level; the parsing is inherited.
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
	/// <summary>This is the StringToAttributesMapper for the property 'border-top'.
	/// </summary>
	internal class BorderTopProperty:AnyBorderShorthandPropertyExpander
	{
		public BorderTopProperty():base(ATTR_CODES.BORDER_TOP_WIDTH, ATTR_CODES.BORDER_TOP_STYLE, ATTR_CODES.BORDER_TOP_COLOR, PrecisionLevels.BORDER_TOP)
		{
		}
		public override System.String getName()
		{
			return getPropertyName();
		}
		public static System.String getPropertyName()
		{
			return COMMON_BORDER_ATTR.BORDER_TOP;
		}
	}
}
