/*
 * Integer codes for the two pattern kinds, 1 for tiling and 2 for smooth shading, the PatternType
 * numbers used in PDF.
 */
namespace ibex4.constants {
   internal abstract class PatternTypes
   {
       public const int TILING =1;
       public const int SMOOTH_SHADING =2;
   }
}
