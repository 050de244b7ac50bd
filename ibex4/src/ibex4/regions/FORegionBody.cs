/*
 * Region body kind that adds nothing to FORegion: it passes name, type and column count straight
 * through, so its child areas exist only after a later constructChildAreas call.
 */
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.creation;
using ibex4.formatters;
using ibex4.renderer;
using ibex4.utils;
using ibex4.logging;
using ibex4.intermediateformat;
using ibex4.exceptions;
using ibex4.destinations.pdf.writers;
using ibex4.layout;
using ibex4.interfaces;
using ibex4.constants;

namespace ibex4.regions {
	internal class FORegionBody : FORegion {
		public FORegionBody(RenderingContext rc, string name, eRegionType type, int col_count) : base(rc, name, type, col_count) {
		}
	}
}
