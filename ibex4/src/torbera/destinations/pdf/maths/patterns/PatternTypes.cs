/*
 * PatternType numbers written into pattern dictionaries: 1 for tiling, 2 for smooth shading.
 */
namespace torbera.destinations.pdf.maths.patterns {

   internal class PatternTypes
   {
      public const int TILING = 1;
      public const int SMOOTH_SHADING = 2;
      
      private PatternTypes() { }
   }
}
