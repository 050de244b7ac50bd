/*
 * Syntactic roles a parser token can take, such as prefix, infix, operand.
 */
namespace ibex4.parser {
  enum TokenGroup {
    dunno,
    prefix,
    postfix,
    infix,
    confix_open,
    confix_close,
    function_close,
    function_open,
    end_of_input,
    operand,
    comma
  }
}
