/*
 * Where a height comes from: the font size, which is zero and default, or calculation.
 */
namespace ibex4.constants {
	enum height_source { font_size = 0, calculate }
}
