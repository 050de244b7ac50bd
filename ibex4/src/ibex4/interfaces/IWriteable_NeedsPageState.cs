/*
 * Objects whose PDF writing also needs the current text state alongside the rendering context.
 */
using ibex4.destinations;
using ibex4.destinations.pdf;
using ibex4.formattingobjects;
using ibex4.renderer;
using ibex4.utils;
using ibex4.collections;

namespace ibex4.interfaces {
	interface IWriteable_NeedsPageState {
		void writeAsPDF(RenderingContext rc, TextState s);
	}
}
