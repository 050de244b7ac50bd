using System;
using xslfo.logical;
using torbera.logging;
using xslfo;
using xslfo.renderer;
using xslfo.constants;

namespace xslfo.properties.shorthand
{
	/// <summary>This is the StringToAttributesMapper for the property
	/// 'page-break-before'.
	/// </summary>
	internal class PageBreakBeforeProperty:PageBreakExpanderProperty
	{
		/// <summary>
		/// page-break-before sets break-before together with the keep-with-previous value at its own
		/// precision level.
		/// </summary>
		public PageBreakBeforeProperty():base(ATTR_CODES.BREAK_BEFORE, ATTR_CODES.KEEP_WITH_PREVIOUS_WITHIN_COLUMN, PrecisionLevels.PAGE_BREAK_BEFORE)
		{
		}
		public override System.String getName()
		{
			return getPropertyName();
		}
		public static System.String getPropertyName()
		{
			return COMMON_PAGINATION_AND_LAYOUT_ATTR.PAGE_BREAK_BEFORE;
		}
	}
}
