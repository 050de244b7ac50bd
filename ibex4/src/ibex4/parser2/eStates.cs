/*
 * Parser states: expecting an operand, just after one, or in error.
 */
namespace ibex4.parser2 {
    enum eStates { pre_operand, post_operand, error }
}
