/*
 * Decides whether a page-break value forces a break: auto and column do not, and every other
 * ePageBreak value does.
 */
namespace xslfo.utils.helpers
{
	using xslfo.constants;
	using xslfo.formattingobjects;
	using xslfo.pagination;

	internal abstract class PageBreakHelper 
	{
		protected PageBreakHelper()
		{}
		public static bool causesBreak(ePageBreak breaker)
		{
			switch (breaker)
			{
				case ePageBreak.auto:
				case ePageBreak.column:
					return false;
				default:
					return true;
			}
		}
	}
}
