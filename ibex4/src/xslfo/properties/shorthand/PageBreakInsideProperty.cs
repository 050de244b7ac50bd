/*
 * Handles page-break-inside with its own createRealProperties, which writes only the
 * keep-together-within-column attribute. "auto" stays "auto" and "avoid" becomes "always"; any
 * other value logs a warning.
 */
using System;
using xslfo.logical;
using torbera.logging;
using xslfo;
using xslfo.renderer;
using xslfo.constants;

namespace xslfo.properties.shorthand
{
	/// <summary>This is the StringToAttributesMapper for the property
	/// 'page-break-inside'.
	/// </summary>
	internal class PageBreakInsideProperty:PageBreakExpanderProperty
	{
		/// <summary>
		/// The two ids passed as 0 go into the base fields, which the override below never reads.
		/// </summary>
		public PageBreakInsideProperty():base(0, 0, PrecisionLevels.PAGE_BREAK_INSIDE)
		{
		}
		public override System.String getName()
		{
			return getPropertyName();
		}
		public static System.String getPropertyName()
		{
			return COMMON_PAGINATION_AND_LAYOUT_ATTR.PAGE_BREAK_INSIDE;
		}
		
		/// <summary>
		/// Unlike the base mapping, "always", "left" and "right" are not accepted here and fall
		/// through to the warning.
		/// </summary>
		public override void  createRealProperties(RenderingContext rc, ObjectWithAttributes container, System.String s)
		{
			if ("auto".Equals(s))
			{
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.KEEP_TOGETHER_WITHIN_COLUMN, "auto", PrecisionLevels.PAGE_BREAK_INSIDE);
			}
			else if ("avoid".Equals(s))
			{
				setAttributeIfNotAlreadySet(rc, container, ATTR_CODES.KEEP_TOGETHER_WITHIN_COLUMN, "always", PrecisionLevels.PAGE_BREAK_INSIDE);
			}
			else
			{
				Logger.getLogger().warning(" attribute set to '" + s + "' which is not valid ");
			}
		}
	}
}
