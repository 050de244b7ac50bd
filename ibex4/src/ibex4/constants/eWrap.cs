/*
 * Wrap modes: wrap, which is zero, or no_wrap variants named visible, discard and error.
 */
namespace ibex4.constants {
	enum eWrap { wrap, no_wrap_visible, no_wrap_discard, no_wrap_error }
}
