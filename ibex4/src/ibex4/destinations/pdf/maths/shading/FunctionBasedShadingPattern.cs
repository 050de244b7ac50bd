using ibex4.collections;
using ibex4.destinations.pdf.maths.functions;
using ibex4.destinations.pdf.primitives;
using ibex4.renderer;

namespace ibex4.destinations.pdf.maths.shading {
	internal class FunctionBasedShadingPattern : AbstractShadingPattern {
		public FunctionBasedShadingPattern(GenericList background, GenericList bbox, bool antiAlia, 
			GenericList domain, GenericList matrix, AbstractFunction function) {
			_background = background;
			_bBox = bbox;
			_antiAlia = antiAlia;
			_domain = domain;
			_transformationMatrix = matrix;
			_function = function;
		}

		/// <summary>
		/// The domain and then the matrix are written only when given, before the function. A reader
		/// takes a missing domain as [0 1 0 1]; the [0 1] default of appendDomain suits only types 2
		/// and 3.
		/// </summary>
		protected override void addEntries(RenderingContext rc) {
			addEntry(Names.SHADING_TYPE, new PrimitiveInteger(ShadingTypes.FUNCTION_BASED));

			appendArray(Names.DOMAIN, _domain);

			if(_transformationMatrix!=null) {
				appendArray(Names.MATRIX, _transformationMatrix);
			}

			appendFunction();
		}
	}
}
