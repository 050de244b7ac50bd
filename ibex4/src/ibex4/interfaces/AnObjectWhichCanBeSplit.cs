/*
 * Lets layout ask whether an object may be split across areas, judged from the rendering context
 * and the area context passed in.
 */
using ibex4.renderer;
using ibex4.constants;
using ibex4.utils;
using ibex4.formattingobjects;
using ibex4.logical;
using ibex4.destinations;
using ibex4.destinations.pdf;
using ibex4.exceptions;
using ibex4.collections;

namespace ibex4.interfaces {
	interface AnObjectWhichCanBeSplit {
		/// <summary>
		/// Side effects: calls rc.postpone();
		/// </summary>
        bool getCanBeSplit(ibex4.renderer.RenderingContext rc, ibex4.utils.GetAreaContext context);
	}
}
