/*
 * Table marker kind: none as zero, or row_equivalent as one.
 */
namespace ibex4.constants {
    enum eTableMarker { none = 0, row_equivalent = 1 }
}
