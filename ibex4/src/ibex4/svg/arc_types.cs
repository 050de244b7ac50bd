/*
 * How an arc is closed: left open, joined by a chord, or drawn as a pie slice.
 */
namespace ibex4.svg {
    enum arc_types { open, chord, pie }
}
