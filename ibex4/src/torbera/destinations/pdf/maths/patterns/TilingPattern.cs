/*
 * Tiling pattern (PatternType 1). The constructor takes the paint type, tiling type, bounding box,
 * step sizes, matrix and XUID, and addChildEntries writes them into the pattern dictionary.
 */
using System.Text;
using torbera.destinations.pdf.primitives;
using xslfo.collections;
using xslfo.renderer;

namespace torbera.destinations.pdf.maths.patterns {

   internal class TilingPattern : ComplexPattern
   {
      public TilingPattern(int paintType,
                           int tilingType,
                           GenericList bbox,
                           double xstep,
                           double ystep,
                           GenericList matrix,
                           GenericList xuid,
                           StringBuilder patternDataStream)
      {
         _patternType = PatternTypes.TILING;
         _paintType = paintType;
         _tilingType = tilingType;
         _bbox = bbox;
         _xStep = xstep;
         _yStep = ystep;
         _matrix = matrix;
         _xUID = xuid;
         _patternDataStream = patternDataStream;
      }

      /// <summary>
      /// PaintType, TilingType, XStep and YStep are always written, while BBox, Matrix and XUID are
      /// written only when their lists are non-null. The step values are passed in as doubles and
      /// written as floats.
      /// </summary>
      protected override void addChildEntries(RenderingContext rc)
      {
         addEntry(Names.PATTERN_TYPE, new PrimitiveInteger(PatternTypes.TILING));
         addEntry(Names.PAINT_TYPE, new PrimitiveInteger(_paintType));
         addEntry(Names.TILING_TYPE, new PrimitiveInteger(_tilingType));
         if (_bbox != null)
         {
            appendArray(Names.BBOX, _bbox);
         }
         addEntry(Names.XSTEP, new PrimitiveFloat(_xStep));
         addEntry(Names.YSTEP, new PrimitiveFloat(_yStep));
         if (_matrix != null)
         {
            appendArray(Names.MATRIX, _matrix);
         }
         if (_xUID != null)
         {
            appendArray(Names.XUID, _xUID);
         }
      }
   }
}
