/*
 * An anchor that holds its float and reports whether that float has been placed.
 */
using ibex4.formattingobjects;

namespace ibex4.interfaces {
	interface IFloatAnchor {
		void setFloat(FOFloatBase flot);
		FOFloatBase getFloat();
		bool getIsPlaced();
	}
}
