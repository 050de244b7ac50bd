/*
 * Maps padding onto the four-part expander. It passes the top, right, bottom and left padding ids,
 * then the before, end, after and start ids, plus the PADDING precision level.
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
	/// <summary>This is the StringToAttributesMapper for the property 'padding'.
	/// </summary>
	internal class PaddingProperty:FourPartPropertyExpander
	{
		public PaddingProperty():base(ATTR_CODES.PADDING_TOP, ATTR_CODES.PADDING_RIGHT, ATTR_CODES.PADDING_BOTTOM, ATTR_CODES.PADDING_LEFT, ATTR_CODES.PADDING_BEFORE, ATTR_CODES.PADDING_END, ATTR_CODES.PADDING_AFTER, ATTR_CODES.PADDING_START, PrecisionLevels.PADDING)
		{
		}
		public override System.String getName()
		{
			return getPropertyName();
		}
		public static System.String getPropertyName()
		{
			return COMMON_MARGIN_INHERITANCE_ATTR.PADDING;
		}
	}
}
