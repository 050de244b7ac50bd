/*
 * Where a marker sits on a path: start, mid or end.
 */
namespace ibex4.svg.nodewriters {
    enum marker_position { start, mid, end }
}
