/*
 * Objects that write themselves as PDF from the rendering context alone, with no separate text
 * state.
 */
using ibex4.formattingobjects;
using ibex4.renderer;
using ibex4.collections;
using ibex4.utils;
using ibex4.destinations;
using ibex4.destinations.pdf;
using ibex4.interfaces;
using ibex4.logging;
using ibex4.exceptions;

namespace ibex4.interfaces {
	interface IWriteableAsPDF {
		void writeAsPDF(RenderingContext rc);
	}
}
