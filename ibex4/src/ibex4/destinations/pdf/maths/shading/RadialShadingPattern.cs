/*
 * Writes a type 3 radial shading. Its Coords run from a zero-radius circle at the focus point to
 * the circle at cx, cy with radius cr, and are followed by Domain, Extend and Function.
 */
using ibex4.collections;
using ibex4.destinations.pdf.maths.functions;
using ibex4.destinations.pdf.primitives;
using ibex4.renderer;

namespace ibex4.destinations.pdf.maths.shading {
	internal class RadialShadingPattern : AbstractShadingPattern {
        protected RadialCoordinates _coords;
		public RadialShadingPattern(GenericList background, 
			GenericList bbox, 
			bool antiAlia, 
			RadialCoordinates theCoords, 
			GenericList domain, 
			AbstractFunction function,
			GenericList extend) {

			_background = background;
			_bBox = bbox;
			_antiAlia = antiAlia;
			_coords = theCoords;
			_domain = domain;
			_function = function;
			_extend = extend;
		}

		protected override void addEntries(RenderingContext rc) {
			addEntry(Names.SHADING_TYPE, new PrimitiveInteger(ShadingTypes.RADIAL));
			 
			if(_coords!=null) {
				// The order is x0 y0 r0 x1 y1 r1, as a PDF radial shading expects. For example,
				// focus (10,10), centre (20,20) and radius 5 give [10 10 0 20 20 5].
				float[] coords = new float[6];

				coords[0] = _coords.fx;
				coords[1] = _coords.fy;
				coords[2] = 0f; //fr ignored
				coords[3] = _coords.cx;
				coords[4] = _coords.cy;
				coords[5] = _coords.cr;

				appendArray(Names.COORDS, coords);
			}

			appendDomain();
			appendExtend();
			appendFunction();
		}//addEntries
	}
}
