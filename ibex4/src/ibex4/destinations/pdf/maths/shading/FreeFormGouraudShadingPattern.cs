/*
 * Writes a type 4 free-form Gouraud triangle mesh shading dictionary from the background, box,
 * anti-alias flag, bit sizes, decode array and function passed to the constructor.
 */
using ibex4.collections;
using ibex4.destinations.pdf.maths.functions;
using ibex4.destinations.pdf.primitives;
using ibex4.renderer;

namespace ibex4.destinations.pdf.maths.shading {
	internal class FreeFormGouraudShadingPattern : AbstractShadingPattern {
		public FreeFormGouraudShadingPattern(GenericList background, GenericList bbox, bool antiAlia, 
			int bitsPerCoordinate, int bitsPerComponent, int bitsPerFla, GenericList decode, AbstractFunction function) {
			_background = background;
			_bBox = bbox;
			_antiAlia = antiAlia;
			_bitsPerCoordinate = bitsPerCoordinate;
			_bitsPerComponent = bitsPerComponent;
			_bitsPerFlag = bitsPerFla;
			_decode = decode;
			_function = function;
		}

		protected override void addEntries(RenderingContext rc) {
			addEntry(Names.SHADING_TYPE, new PrimitiveInteger(ShadingTypes.FREE_FORM_GOURAUD_SHADED_TRIANGLE_MESHES));

			// Any bit size that is not above 0 is written as 1.
			appendBitsPerValues();

			// Decode is written only when a list was given.
			if(_decode!=null) {
				appendArray(Names.DECODE, _decode);
			}

			appendFunction();
		}
	}
}
