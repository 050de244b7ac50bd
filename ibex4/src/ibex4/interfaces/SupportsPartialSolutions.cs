/*
 * Adds partial layout solutions into a given Solution, using the rendering and area contexts, the
 * area stack and the current column number.
 */
using ibex4.collections;
using ibex4.layout;
using ibex4.renderer;
using ibex4.utils;

namespace ibex4.interfaces {
	interface SupportsPartialSolutions {
        void getPartialSolutions(
                RenderingContext rc
                , AreaStack stack
                , Solution sol
                , GetAreaContext context
                , int current_column_number);
	}

}
