/*
 * Which portion of a split item is meant: all, middle, head or tail; all is zero.
 */
using ibex4.formattingobjects.inline;

namespace ibex4.constants {
    enum ePart { all, middle, head, tail }
}
