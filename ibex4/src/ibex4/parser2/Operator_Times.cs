/*
 * Infix multiplication: evaluate pops the right operand, then the left, passes both to
 * ParserHelper.makeUnitsSame and pushes their product, e.g. 2 * 3 gives 6 with the text "2*3".
 * Units are not squared: the result just keeps the right operand's units.
 */
using ibex4.constants;

namespace ibex4.parser2
{
	/// <summary>
	/// Operator_Times.
	/// </summary>
	class Operator_Times : Operator
	{	
        public Operator_Times() : base( eTokenType.TIMES, eOperatrClassifictn.infix, MathPrecedence.TIMES_DIVIDE, "*" )
        { }
        
		public override void evaluate( ShiftReduceParser parser, OperandStack operands )
		{
            if (operands.size() < 2)
            {
                throw new System.Exception( "not enough operands for multiplcation" );
            }
            Token tokenOperand2 = operands.pop();
            Token tokenOperand1 = operands.pop();
            
            ParserHelper.makeUnitsSame( tokenOperand2, tokenOperand1 );
            
            Token resultToken = new Token( eTokenType.NUMBER, tokenOperand2.units, tokenOperand1.chars + "*" + tokenOperand2.chars, tokenOperand2.value * tokenOperand1.value );
            operands.push(resultToken);		
		}
	}
}
