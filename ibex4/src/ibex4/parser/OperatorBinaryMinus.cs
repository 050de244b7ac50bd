/*
 * Evaluates binary subtraction. The two topmost operands are popped, brought to common units, and
 * replaced by one NUMBER token holding their difference. Its precedence of 5 is below the 9 used
 * by multiplication and division.
 */
using System;
using ibex4.parser;
using ibex4.interfaces;
using ibex4.renderer;
using ibex4.fonts;
using ibex4.formattingobjects;
using ibex4;
using ibex4.constants;
using ibex4.exceptions;
using ibex4.utils;
using System.Collections;
using ibex4.logical;
using ibex4.logging;
using ibex4.properties;
using ibex4.utils.helpers;
using ibex4.regularex;

namespace ibex4.parser {
internal class OperatorBinaryMinus:SRFunctionToken {

	public OperatorBinaryMinus() : base() {
		this.group = TokenGroup.infix;
		this.type = eTokenType.INFIX_MINUS;
		this.precedence = 5;
		this.chars = "-";
	}
	
	
    /// <param name="operands">operands is a Stack with SRTokens</param>
	public override void evaluate(ShiftReduceParser parser, Stack operands) {
			if(operands.Count<2) {
					throw new Exception("not enough operands for subtraction");
				}
            // The right operand is on top of the stack, so it is popped first. For 10 - 3 the pops
            // give 3 and then 10, and the result is 7.
            SRToken arg2 = (SRToken)operands.Pop();
            SRToken arg1 = (SRToken)operands.Pop();
			SRParserHelper.makeUnitsSame(arg2, arg1);
            // The result takes the right operand's units as left by makeUnitsSame, and its text
            // joins both operands' texts.
            SRToken result = new SRToken(eTokenType.NUMBER, arg2.units, arg1.chars + "-"
					+ arg2.chars, (arg1.value - arg2.value));
			operands.Push(result);
		}
}

}
