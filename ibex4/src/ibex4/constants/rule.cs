/*
 * Rule numbers one to four, with unknown as the zero default.
 */
namespace ibex4.constants {
	enum rule { unknown = 0, one, two, three, four }
}
