/*
 * Binds page-break-after to the shared page-break expander, so its keyword sets break-after and
 * keep-with-next-within-column at the PAGE_BREAK_AFTER level.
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
	/// 'page-break-after'.
	/// </summary>
	internal class PageBreakAfterProperty:PageBreakExpanderProperty
	{
		public PageBreakAfterProperty():base(ATTR_CODES.BREAK_AFTER, ATTR_CODES.KEEP_WITH_NEXT_WITHIN_COLUMN, PrecisionLevels.PAGE_BREAK_AFTER)
		{
		}
		public override System.String getName()
		{
			return getPropertyName();
		}
		public static System.String getPropertyName()
		{
			return COMMON_PAGINATION_AND_LAYOUT_ATTR.PAGE_BREAK_AFTER;
		}
	}
}
