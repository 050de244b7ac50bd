/*
 * Maps margin onto the four-part expander with the top, right, bottom and left margin ids. Unlike
 * padding, it passes 0 for the before, end, after and start positions.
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
	/// <summary>This is the StringToAttributesMapper for the property 'margin'.
	/// </summary>
	internal class MarginProperty:FourPartPropertyExpander
	{
		public MarginProperty():base(ATTR_CODES.MARGIN_TOP, ATTR_CODES.MARGIN_RIGHT, ATTR_CODES.MARGIN_BOTTOM, ATTR_CODES.MARGIN_LEFT, 0, 0, 0, 0, PrecisionLevels.MARGIN)
		{
		}
		public override System.String getName()
		{
			return getPropertyName();
		}
		public static System.String getPropertyName()
		{
			return COMMON_MARGIN_INHERITANCE_ATTR.MARGIN;
		}
	}
}
