/*
 * Parser states: before an operand, after an operand, or error.
 */
namespace ibex4.parser
{
	enum eStates
	{
		pre_operand,
		post_operand,
		error,
	};
}
