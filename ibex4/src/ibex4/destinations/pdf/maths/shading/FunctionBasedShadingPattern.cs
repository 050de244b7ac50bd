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
		/// The matrix is written only when one is given, after the domain and before the function.
		/// </summary>
		protected override void addEntries(RenderingContext rc) {
			addEntry(Names.SHADING_TYPE, new PrimitiveInteger(ShadingTypes.FUNCTION_BASED));

			appendDomain();

			if(_transformationMatrix!=null) {
				appendArray(Names.MATRIX, _transformationMatrix);
			}

			appendFunction();
		}
	}
}
