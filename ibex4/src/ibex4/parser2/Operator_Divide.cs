/*
 * Division for both "div" and "/". evaluate pops the divisor, then the dividend, aligns their
 * units through ParserHelper.makeUnitsSame and divides. It pushes a NUMBER with the divisor's
 * units and the two texts joined by a slash.
 */
using System;
using ibex4.exceptions;
using ibex4.utils.helpers;
using ibex4.constants;
using ibex4.logging;

namespace ibex4.parser2
{
	/// <summary>
	/// Operator_Divide.
	/// </summary>
	class Operator_Divide : Operator
	{  
        public Operator_Divide() : base( eTokenType.DIVIDE, eOperatrClassifictn.infix, MathPrecedence.TIMES_DIVIDE, "div" )
        { }

        public override void evaluate( ShiftReduceParser parser, OperandStack operands )
        {
            if (operands.size() < 2)
            {
                throw new Exception( "not enough operands for divide" );
            }
            Token tokenOperand2 = operands.pop();
            Token tokenOperand1 = operands.pop();

            ParserHelper.makeUnitsSame( tokenOperand2, tokenOperand1 );
            
            Token t = null;
            // A zero divisor is logged at info level, and the dividend passes through unchanged,
            // e.g. 5 div 0 gives 5.
            if( tokenOperand2.value == 0.0f )
            {
                Logger.getLogger().info( "ignoring divide by zero in expression" );
                t = new Token( eTokenType.NUMBER, tokenOperand2.units, tokenOperand1.chars + "/" + tokenOperand2.chars, tokenOperand1.value);
            }
            else
            {
                t = new Token( eTokenType.NUMBER, tokenOperand2.units, tokenOperand1.chars + "/" + tokenOperand2.chars, tokenOperand1.value / tokenOperand2.value);
            }
            // MPS and SCALAR results are rounded half-to-even, e.g. 1000 div 3 gives 333 and 5 div
            // 2 gives 2.
            switch (t.units)
            {
                case eUnits.MPS :    // to eliminate 1256.234234234 values; don't think that < 1 mps is significant
                case eUnits.SCALAR :
				        	t.value = (float)Math.Round( t.value, 0 );
                    break;
            }
            operands.push(t);
        }	
	}
}
