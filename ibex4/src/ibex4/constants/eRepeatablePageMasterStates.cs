/*
 * States a repeatable page master passes through; before_first_call is zero and so the default.
 */
namespace ibex4.constants {
    enum eRepeatablePageMasterStates { before_first_call = 0, completed = 1, running = 2, error = 3 }
}
