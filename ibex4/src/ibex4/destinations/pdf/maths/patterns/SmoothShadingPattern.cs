/*
 * A pattern of type 2 that points at a shading object. addChildEntries writes PatternType 2, the
 * shading as an indirect reference, the XUID values, and a Matrix taken from the cumulative SVG
 * transform set through MathObject. The last three are each skipped when null.
 */
using ibex4.destinations.pdf.primitives;
using ibex4.destinations.pdf.maths.shading;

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

    class SmoothShadingPattern : ComplexPattern
	{

		public SmoothShadingPattern (AbstractShadingPattern shading,
			GenericList xuid, StringBuilder extgstate, GenericList matrix)
		{
			_patternType = 2;
			_shading = shading;
			_xUID = xuid;
			_matrix = matrix;
		}

		protected override void addChildEntries (RenderingContext rc)
		{
			addEntry (Names.PATTERN_TYPE, new PrimitiveInteger (2));
			if (_shading != null) {
				addEntry (Names.SHADING, new IndirectReference (_shading));
			}			
			if (_xUID != null) {
				appendArray (Names.XUID, _xUID);
			}
			if (_cumulative_transform_from_svg_base != null) {
				appendArray (Names.MATRIX, _cumulative_transform_from_svg_base);
			}
		}

	}
}
