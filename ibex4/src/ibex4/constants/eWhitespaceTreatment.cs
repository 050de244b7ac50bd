/*
 * Whitespace handling modes numbered from one; default_value aliases
 * ignore_if_surrounding_linefeed, which is five.
 */
namespace ibex4.constants {
	enum eWhitespaceTreatment { ignore=1, preserve, ignore_if_before_linefeed, ignore_if_after_linefeed, ignore_if_surrounding_linefeed, default_value = eWhitespaceTreatment.ignore_if_surrounding_linefeed }
}
