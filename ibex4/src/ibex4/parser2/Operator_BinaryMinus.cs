/*
 * Infix subtraction: evaluate pops the right operand, then the left, and passes both to
 * ParserHelper.makeUnitsSame. It pushes a NUMBER equal to left minus right, with the right
 * operand's units. Example: 5 - 2 gives 3 with the text "5-2".
 */
using ibex4.constants;

namespace ibex4.parser2
{
	/// <summary>
	/// Operator_BinaryMinus.
	/// </summary>
	class Operator_BinaryMinus : Operator
	{
        public Operator_BinaryMinus() : base( eTokenType.INFIX_MINUS, eOperatrClassifictn.infix, MathPrecedence.PLUS_MINUS, "-" )
        {}
    
		public override void evaluate( ShiftReduceParser parser, OperandStack operands )
		{
            if (operands.size() < 2)
            {
                throw new System.Exception( "not enough operands for subtraction" );
            }
            Token tokenOperand2 = operands.pop();
            Token tokenOperand1 = operands.pop();
            
            ParserHelper.makeUnitsSame( tokenOperand2, tokenOperand1 );
            
            Token resultToken = new Token( eTokenType.NUMBER, tokenOperand2.units, tokenOperand1.chars + "-" + tokenOperand2.chars, tokenOperand1.value - tokenOperand2.value);
            operands.push(resultToken);	
		}
	}
}
