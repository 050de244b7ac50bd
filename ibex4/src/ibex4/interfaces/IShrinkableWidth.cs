using ibex4.collections;
using ibex4.layout;
using ibex4.properties;
using ibex4.renderer;
using ibex4.utils;
using ibex4.constants;
using ibex4.formattingobjects;

namespace ibex4.interfaces {
	// -----------------------------------------
	interface IShrinkableWidth {

		// Shrinks block width > available_width down to available_width,
		// including children
		void reduceWidthTo(int mps, bool force);
	}


}
