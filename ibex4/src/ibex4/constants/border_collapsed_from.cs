/*
 * Names the table level a collapsed border came from, with unknown as the zero default.
 */
namespace ibex4.constants {
    enum border_collapsed_from { unknown, cell, row, column, body, table }
}
