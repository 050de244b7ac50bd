/*
 * Leader fill styles; unknown comes first, so it is the zero default.
 */
using ibex4.exceptions;
using ibex4.parser2;

namespace ibex4.constants {
	enum eLeaderStyle { unknown, space, solid, dots, dashes, double_line }
}
