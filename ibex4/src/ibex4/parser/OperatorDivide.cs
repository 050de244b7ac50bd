/*
 * Evaluates the div operator. Two operands are popped, brought to common units and divided, and
 * the quotient is pushed as a NUMBER in the right operand's units. A zero divisor is logged and
 * the left value passes through unchanged, so 8 div 0 gives 8. Precedence 9 makes div bind tighter
 * than plus and minus.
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
internal class OperatorDivide:SRFunctionToken {

	public OperatorDivide() : base() {
		this.group = TokenGroup.infix;
		this.type = eTokenType.DIVIDE;
		this.precedence = 9;
		this.chars = "div";
	}
    public override void evaluate(ShiftReduceParser parser, Stack operands) {
        if (operands.Count < 2) {
            throw new Exception("not enough operands for divide");
        }
        SRToken arg2 = (SRToken)operands.Pop();
        SRToken arg1 = (SRToken)operands.Pop();
        SRParserHelper.makeUnitsSame(arg2, arg1);
        SRToken result = null;
        if (arg2.value == (float)0) {
            Logger.getLogger().info("ignoring divide by zero in expression");
            result = new SRToken(eTokenType.NUMBER, arg2.units, arg1.chars + "/"
                            + arg2.chars, (arg1.value));
        } else {
            result = new SRToken(eTokenType.NUMBER, arg2.units, arg1.chars + "/"
                            + arg2.chars, (arg1.value / arg2.value));
        }
        // Quotients in MPS and SCALAR units are rounded to whole numbers, while other units keep
        // their fraction. Math.Round sends halves to the even neighbour, so 7 div 2 gives 4 and 5
        // div 2 gives 2.
        switch (result.units) {
        case eUnits.MPS:
        case eUnits.SCALAR:
            result.value = (float) Math.Round(result.value, 0);
            break;

        default:
            break;
        }
        operands.Push(result);
    }
}

}
