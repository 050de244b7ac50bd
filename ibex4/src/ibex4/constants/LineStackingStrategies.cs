/*
 * Keyword values of the line-stacking-strategy property; the private constructor prevents
 * instances, so only the static fields are used.
 */
namespace ibex4.constants {

   internal class LineStackingStrategies {
      private LineStackingStrategies () {}
      public static readonly string FONT_HEIGHT = "font-height";
      public static readonly string MAX_HEIGHT  = "max-height";
      public static readonly string LINE_HEIGHT = "line-height";
   }
}
