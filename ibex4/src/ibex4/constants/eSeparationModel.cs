/*
 * The table border model, separate or collapsed, with dunno as the unset zero value.
 */
namespace ibex4.constants {
    enum eSeparationModel { dunno = 0, separate = 1, collapsed = 2 };
}
