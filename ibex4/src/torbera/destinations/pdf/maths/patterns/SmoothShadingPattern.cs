/*
 * Smooth shading pattern (PatternType 2) that refers to a shading object and can carry XUID and
 * Matrix arrays given at construction.
 */
using torbera.destinations.pdf.maths.shading;
using torbera.destinations.pdf.primitives;
using xslfo.collections;
using xslfo.renderer;

namespace torbera.destinations.pdf.maths.patterns {

   internal class SmoothShadingPattern : ComplexPattern
   {
      public SmoothShadingPattern(AbstractShadingPattern shading, GenericList xuid, System.Text.StringBuilder extgstate, GenericList matrix)
      {
         _patternType = PatternTypes.SMOOTH_SHADING;
         _shading = shading;
         _xUID = xuid;
         _matrix = matrix;
      }

      /// <summary>
      /// The shading is written as an indirect reference, so it has to be output as its own object;
      /// XUID and Matrix are left out when null.
      /// </summary>
      protected override void addChildEntries(RenderingContext rc)
      {
         addEntry(Names.PATTERN_TYPE, new PrimitiveInteger(PatternTypes.SMOOTH_SHADING));
         if (_shading != null)
         {
            addEntry(Names.SHADING, new IndirectReference(_shading));
         }
         if (_xUID != null)
         {
            appendArray(Names.XUID, _xUID);
         }
         if (_matrix != null)
         {
            appendArray(Names.MATRIX, _matrix);
         }
      }
   }
}
