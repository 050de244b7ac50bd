/*
 * The four sides of a box border; top is zero and so the default.
 */
namespace ibex4.constants {
    enum border_side { top, left, bottom, right }
}
