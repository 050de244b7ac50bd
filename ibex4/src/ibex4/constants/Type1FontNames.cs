/*
 * Lower-case names of the fourteen standard Type 1 fonts of PDF: four faces each of three
 * families, regular, bold, italic and bold-italic, plus two symbol fonts. Since the values are
 * lower case, an exact ordinal comparison only matches a family name that has been lower-cased
 * first.
 */
namespace ibex4.constants {
   internal class Type1FontNames {
      public  Type1FontNames(){}
      public static readonly string COURIER = "courier";
      public static readonly string COURIERB = "courier-bold";
      public static readonly string COURIERI = "courier-italic";
      public static readonly string COURIERBI = "courier-bold-italic";
      public static readonly string HELV = "helvetica";
      public static readonly string HELVB = "helvetica-bold";
      public static readonly string HELVI = "helvetica-italic";
      public static readonly string HELVBI = "helvetica-bold-italic";
      public static readonly string TIMES = "times";
      public static readonly string TIMESB = "times-bold";
      public static readonly string TIMESI = "times-italic";
      public static readonly string TIMESBI = "times-bold-italic";
      public static readonly string ZAPF = "zapfdingbats";
      public static readonly string SYMBOL = "symbol";
   }
}
