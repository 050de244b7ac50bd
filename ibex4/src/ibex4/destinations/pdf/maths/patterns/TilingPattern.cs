/*
 * A pattern of type 1 built from the caller's paint type, tiling type, bounding box, steps,
 * matrix, XUID and pattern data. addChildEntries always writes PatternType, PaintType, TilingType,
 * XStep and YStep. It writes BBox, Matrix and XUID only when their lists are not null, passing
 * them through MathObject's appendArray, which converts each item to a float.
 */
namespace ibex4.destinations.pdf.maths.patterns
{
	using System.Text;

	using ibex4.interfaces;
	using logging;
	using primitives;
	using ibex4.collections;
	using ibex4.renderer;
	using destinations;
	using constants;
	using properties;
	using formattingobjects;

    class TilingPattern : ComplexPattern
	{

		public TilingPattern (int paintType, int tilingType, GenericList bbox, double xstep, double ystep, 
			GenericList matrix, GenericList xuid, StringBuilder patternDataStream)
		{
			_patternType = 1;
			_paintType = paintType;
			_tilingType = tilingType;
			_bbox = bbox;
			_xStep = xstep;
			_yStep = ystep;
			_matrix = matrix;
			_xUID = xuid;
			_patternDataStream = patternDataStream;
		}

		protected override void addChildEntries (RenderingContext rc)
		{
			addEntry (Names.PATTERN_TYPE, new PrimitiveInteger (_patternType));
			addEntry (Names.PAINT_TYPE, new PrimitiveInteger (_paintType));
			addEntry (Names.TILING_TYPE, new PrimitiveInteger (_tilingType));
			if (_bbox != null) {
				appendArray (Names.BBOX, _bbox);
			}
			addEntry (Names.XSTEP, new PrimitiveFloat (_xStep));
			addEntry (Names.YSTEP, new PrimitiveFloat (_yStep));
			if (_matrix != null) {
				appendArray (Names.MATRIX, _matrix);
			}
			if (_xUID != null) {
				appendArray (Names.XUID, _xUID);
			}
		}

	}
}
