/*
 * Namespace classes: fo, ibex, or anything else as other.
 */
namespace ibex4.intermediateformat {
    enum halting_namespace_enum { fo, ibex, other }
}
