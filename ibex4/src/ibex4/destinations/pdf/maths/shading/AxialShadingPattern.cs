/*
 * Carries the start and end points of a linear gradient and writes them as a type 2 (axial)
 * shading, with Coords, Domain, Extend and Function entries.
 */
using ibex4.collections;
using ibex4.destinations.pdf.maths.functions;
using ibex4.destinations.pdf.primitives;
using ibex4.renderer;
using ibex4.svg.brushes;

namespace ibex4.destinations.pdf.maths.shading {
	internal class AxialCoordinates {
		public float x1;
		public float y1;
		public float x2;
        public float y2;

        /// <summary>
        /// A null brush returns early and leaves all four coordinates at 0.
        /// </summary>
        public AxialCoordinates(IbexGradientBrush brush) {
			if(brush==null) {
				return;
			}
			x1 = brush.x1;
			x2 = brush.x2;
			y1 = brush.y1;
			y2 = brush.y2;
		}
	}

	/// <summary>
	/// RadialShadingPattern reads fx and fy as the start centre, and cx, cy and cr as the end
	/// circle.
	/// </summary>
	internal class RadialCoordinates {
		public float fx;
		public float fy;
		public float cx;
		public float cy;
		public float cr;
	}

	internal class AxialShadingPattern : AbstractShadingPattern {
		protected AxialCoordinates _coords;

		public AxialShadingPattern(GenericList background, 
			GenericList bbox, 
			bool antiAlia, 
			AxialCoordinates theCoords, 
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
			addEntry(Names.SHADING_TYPE, new PrimitiveInteger(ShadingTypes.AXIAL));

			// Coords is written as [x1 y1 x2 y2]; when there are no coordinates the key is left
			// out.
			if(_coords!=null) {
				float[] coords = new float[4];
				coords[0] = _coords.x1;
				coords[1] = _coords.y1;
				coords[2] = _coords.x2;
				coords[3] = _coords.y2;
				appendArray(Names.COORDS, coords);
			}

			appendDomain();
			appendExtend();
			appendFunction();
		}

	}
}
