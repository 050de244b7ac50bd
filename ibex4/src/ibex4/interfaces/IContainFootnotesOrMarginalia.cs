/*
 * Gathers the footnotes and marginalia found in an area, then copies each kind into its matching
 * region through the rendering context; single footnotes can be deleted, or all of them cleared.
 */
using ibex4.renderer;
using ibex4.constants;
using ibex4.utils;
using ibex4.formattingobjects;
using ibex4.logical;
using ibex4.regions;
using ibex4.destinations;
using ibex4.destinations.pdf;
using ibex4.collections;

namespace ibex4.interfaces {
	// implemented by ibex4.formattingobjects.layout.BoxSD,
	// layout.ReferenceAreaBP, layout.ColumnArea
	interface IContainFootnotesOrMarginalia {
		void addFootnote(FOFootnote note);
		void deleteFootnote(FOFootnote note);
		void addMarginalia(FOMarginalia note);
		void copyFootnotesToFootnoteRegion(RenderingContext rc, FORegion region);
		void copyMarginaliaToMarginaliaRegion(RenderingContext rc, FORegion region);
		void clearFootnotes();
	}
}
