/*
 * Float placement sides; undefined is zero, so an unset float reads as undefined.
 */
using ibex4.formattingobjects;
using ibex4.exceptions;
using ibex4.renderer;
using ibex4.utils;

namespace ibex4.constants {
	enum float_style {undefined=0, left, right, before, inside, outside}
}
