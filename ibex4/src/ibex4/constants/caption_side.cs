using ibex4.exceptions;
using ibex4.parser2;

namespace ibex4.constants {
/*
 *Table 6 fo:caption-side and fo:table-caption Properties
Value 	Description
top 	Places the caption above the table.
bottom (*) 	Places the caption below the table.
left (†)	Places the caption to the left of the table.
right (†)	Places the caption to the right of the table.

(*) For fo:caption-side

The calculated 'caption-side' property value 
of the fo:table-caption must either be 'top', 
or 'bottom'; therefore, a 'caption-side' 
property value of 'left' or 'right' may not 
be specified in this case.
*/

	enum caption_side { undefined = 0, bottom = 0, top, right, left }

}
