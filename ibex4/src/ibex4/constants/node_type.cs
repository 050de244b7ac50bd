/*
 * Kinds of parsed XML event: element start, element end, or character data.
 */
namespace ibex4.constants {
    enum node_type { start_element, end_element, characters }
}
