/*
 * Outcomes of a formatting attempt: overflow, the kinds of break, or no content; undefined is
 * zero.
 */
namespace ibex4.constants {
    enum old_format_result { undefined = 0, overflow, page_break, page_break_even, page_break_odd, column_break, no_content }
	
}
