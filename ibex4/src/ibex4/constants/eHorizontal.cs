/*
 * Horizontal alignment choices, including justified and string_align; none is zero and so the
 * default.
 */
using ibex4.exceptions;
using ibex4.parser2;
using ibex4.formattingobjects.inline;
using ibex4.renderer;
using ibex4.constants;
using ibex4.collections;

namespace ibex4.constants {
	enum eHorizontal { none, left, right, center, justified, string_align }
}
