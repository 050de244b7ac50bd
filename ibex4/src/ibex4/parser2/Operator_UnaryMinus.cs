/*
 * Prefix negation: evaluate pops one operand, flips the sign of its value in place and pushes the
 * same token back, so its text and units stay unchanged.
 */
using ibex4.constants;

namespace ibex4.parser2
{
	/// <summary>
	/// Operator_UnaryMinus.
	/// </summary>
	class Operator_UnaryMinus : Operator
	{
        public Operator_UnaryMinus() : base( eTokenType.UNARY_MINUS, eOperatrClassifictn.prefix, MathPrecedence.PLUS_MINUS, "-" )
        {}
    
		public override void evaluate( ShiftReduceParser parser, OperandStack operands )
		{
            if (operands.size() < 1)
            {
                throw new System.Exception( "not enough operands for negation" );
            }
            Token token = operands.pop();
            token.value = -token.value;
            operands.push(token);
		}
	}
}
