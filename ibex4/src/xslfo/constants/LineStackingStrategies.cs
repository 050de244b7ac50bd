namespace xslfo.constants
{
	/// <summary>
	/// Holds the allowed names for line-stacking-strategy; values are compared as plain strings.
	/// </summary>
	internal class LineStackingStrategies
	{
		private LineStackingStrategies()
		{
		}

		/**
		 * Line height is the maximum non zero content height and AL+AD of inline content
		 * ignoring line-height. This is MAX-ADJACENT when use-font-metrics is true.
		 */
		public static readonly string FONT_HEIGHT = "font-height";

		/**
		 * Line height is the greater of the maximum non-zero content height or the
		 * maximum non-zero line-height for the inline content.
		 */
		public static readonly string MAX_HEIGHT = "max-height";

		/**
		 * Line height is greater of the value from the font-height option and the line-height
		 * value that leader inline content has applied to it.
		 */
		public static readonly string LINE_HEIGHT = "line-height";
	}
}
