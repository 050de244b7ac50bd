/*
 * Level numbers for each shorthand property, with 0 for a value not set through any shorthand; the
 * fields are static short and not readonly. Equal numbers are shared by unrelated shorthands, e.g.
 * BACKGROUND, BORDER and FONT are all 1, so a number gives a level, not the shorthand it came
 * from.
 */
using ibex4.constants;
using ibex4.logging;

namespace ibex4.constants {
   internal class PrecisionLevels {
      public static short NOT_FROM_SHORTHAND = 0;

      public static short BACKGROUND          = 1;
      public static short BACKGROUND_POSITION = 2;

      /// <summary>
      /// In the border family the narrower shorthand gets the larger number: BORDER is 1,
      /// BORDER_STYLE, BORDER_WIDTH and BORDER_COLOR are 2, and the four per-side shorthands are 4.
      /// </summary>
      public static short BORDER              = 1;
      public static short BORDER_BOTTOM       = 4;
      public static short BORDER_TOP          = 4;
      public static short BORDER_LEFT         = 4;
      public static short BORDER_RIGHT        = 4;
      public static short BORDER_STYLE        = 2;
      public static short BORDER_WIDTH        = 2;
      public static short BORDER_COLOR        = 2;
      public static short BLEED_WIDTH         = 2; // Same as border-*-width - #525
      public static short TRIM_WIDTH          = 2; // Same as border-*-width - #525
      public static short BORDER_SPACING      = 1;

      public static short FONT                = 1;

      public static short MARGIN              = 1;
      public static short PADDING             = 1;

      public static short PAGE_BREAK_AFTER    = 1;
      public static short PAGE_BREAK_BEFORE   = 1;
      public static short PAGE_BREAK_INSIDE   = 1;

      public static short POSITION            = 1;
      public static short SIZE                = 1;

      public static short VERTICAL_ALIGN      = 1;
      public static short WHITE_SPACE         = 1;
   }
}
