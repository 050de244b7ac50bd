/*
 * Whitespace collapse modes numbered from one; default_value aliases collapse, which is two.
 */
namespace ibex4.constants {
	enum eWhitespaceCollapse { unknown = 1, collapse, preserve, default_value = eWhitespaceCollapse.collapse }
}
