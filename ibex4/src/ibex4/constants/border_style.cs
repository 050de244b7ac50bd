using ibex4.formattingobjects;
using ibex4.collections;
using ibex4.constants;
using ibex4.exceptions;
using ibex4.utils;
using ibex4.renderer;

namespace ibex4.constants {
    /*
Table 7 fo:border-*-style Property Values
Value 	Description
none (*) 	No border. Color and width are ignored.
hidden 	Same as 'none', except in terms of border conflict resolution for table elements.
dotted 	The border is a series of dots.
dashed 	The border is a series of short line segments.
solid 	The border is a single line segment.
double 	The border is two solid lines. The sum of the two lines and the space between them equals the value of the calculated 'border-before-width', 'border-start-width', 'border-after-width', or 'border-end-width' property value.
groove 	The border looks as though it were carved into the canvas.
ridge 	The border looks as though it were coming out of the canvas (the opposite of groove).
inset 	The border makes the entire box look as though it were embedded in the canvas.
outset 	The border makes the entire box look as though it were coming out of the canvas (the opposite of inset).
*/
    enum border_style { none, hidden, INSET = 3, GROOVE = 4, OUTSET, RIDGE, DOTTED, DASHED, SOLID, DOUBLE }
}
