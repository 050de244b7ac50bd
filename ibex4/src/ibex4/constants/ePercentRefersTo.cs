/*
 * Names the base a percentage value is resolved against, such as width, font size or line height.
 */
using ibex4.exceptions;
using ibex4.parser2;
using ibex4.properties;

namespace ibex4.constants {
	enum ePercentRefersTo { width, height, font_size, inline_progression_dimension, block_progression_dimension, content, nonrotatable_width, nonrotatable_height, line_height }
}
