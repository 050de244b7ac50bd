/*
 * Span choice where all is zero, so an unset value means all, not none.
 */
namespace ibex4.constants {
	enum eSpanType { all = 0, none = 1 };
}
