/*
 * Numbers telling which shorthand a property value came from, with zero meaning it came from none.
 * Broader shorthands get smaller numbers: border is 1, border-style, border-width and border-color
 * are 2, and each single side such as border-top is 4.
 */
namespace xslfo.constants
{
	/// <summary>
	/// Precision levels of properties set from shorthand properties.
	/// </summary>
	internal class PrecisionLevels
	{
		public static short NOT_FROM_SHORTHAND = 0;
		public static short BACKGROUND = 1;
		/// <summary>
		/// background-position is ranked above background, 2 against 1.
		/// </summary>
		public static short BACKGROUND_POSITION = 2;
		public static short BORDER = 1;
		public static short BORDER_BOTTOM = 4;
		public static short BORDER_TOP = 4;
		public static short BORDER_LEFT = 4;
		public static short BORDER_RIGHT = 4;
		public static short BORDER_STYLE = 2;
		public static short BORDER_WIDTH = 2;
		public static short BORDER_COLOR = 2;
		public static short BLEED_WIDTH = 2;
		public static short TRIM_WIDTH = 2;
		public static short BORDER_SPACING = 1;
		public static short FONT = 1;
		public static short MARGIN = 1;
		public static short PADDING = 1;
		public static short PAGE_BREAK_AFTER = 1;
		public static short PAGE_BREAK_BEFORE = 1;
		public static short PAGE_BREAK_INSIDE = 1;
		public static short POSITION = 1;
		public static short SIZE = 1;
		public static short VERTICAL_ALIGN = 1;
		public static short WHITE_SPACE = 1;

		public PrecisionLevels()
		{
		}
	}
}
