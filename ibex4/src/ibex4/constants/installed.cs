/*
 * A three-way installed flag, with dunno as the zero default, yes one and no two.
 */
using ibex4.destinations;
using ibex4.logical;
using ibex4.formattingobjects;

namespace ibex4.constants {
    enum installed { dunno = 0, yes = 1, no = 2 };
}
