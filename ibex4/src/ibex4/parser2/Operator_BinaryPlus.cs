/*
 * Infix addition: evaluate needs two operands, pops the right one, then the left, and passes both
 * to ParserHelper.makeUnitsSame. It pushes a new NUMBER holding their sum, with the right
 * operand's units and both texts joined by a plus, e.g. "2pt+3pt".
 */
using ibex4.constants;

namespace ibex4.parser2
{
	/// <summary>
	/// Operator_BinaryPlus.
	/// </summary>
	class Operator_BinaryPlus : Operator
	{
        public Operator_BinaryPlus() : base( eTokenType.PLUS, eOperatrClassifictn.infix, MathPrecedence.PLUS_MINUS, "+" )
        {}    
		public override void evaluate( ShiftReduceParser parser, OperandStack operands )
		{
            if (operands.size() < 2)
            {
                throw new System.Exception( "not enough operands for addition" );
            }
            Token tokenOperand2 = operands.pop();
            Token tokenOperand1 = operands.pop();
            
            ParserHelper.makeUnitsSame( tokenOperand2, tokenOperand1 );
            
            Token resultToken = new Token( eTokenType.NUMBER, tokenOperand2.units, tokenOperand1.chars + "+" + tokenOperand2.chars, tokenOperand2.value + tokenOperand1.value );
            operands.push(resultToken);		
		}
	}
}
