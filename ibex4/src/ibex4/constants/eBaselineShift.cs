/*
 * Kinds of baseline shift, with plain baseline as the zero default.
 */
namespace ibex4.constants {
    enum eBaselineShift { baseline = 0, superscript = 1, subscript = 2, length = 3}
}
