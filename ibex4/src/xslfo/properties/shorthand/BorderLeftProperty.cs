/*
 * Binds border-left to the shared border expander by giving it the left width, style and colour
 * attribute ids and the BORDER_LEFT precision level; the parsing itself is inherited.
 */
using System;
using xslfo.logical;
using torbera.logging;
using xslfo;
using xslfo.renderer;
using xslfo.constants;
using xslfo.regex;
using xslfo.properties.shorthand;

namespace xslfo.properties.shorthand
{
	/// <summary>This is the StringToAttributesMapper for the property 'border-left'.
	/// </summary>
	internal class BorderLeftProperty:AnyBorderShorthandPropertyExpander
	{
		public BorderLeftProperty():base(ATTR_CODES.BORDER_LEFT_WIDTH, ATTR_CODES.BORDER_LEFT_STYLE, ATTR_CODES.BORDER_LEFT_COLOR, PrecisionLevels.BORDER_LEFT)
		{
		}
		public override System.String getName()
		{
			return getPropertyName();
		}
		public static System.String getPropertyName()
		{
			return COMMON_BORDER_ATTR.BORDER_LEFT;
		}
	}
}
