/*
 * Whether placement was set by the user, with dunno as the zero default.
 */
namespace ibex4.constants {
    enum ePositionedByUser { dunno = 0, no = 1, yes_absolutely = 2 };
}
