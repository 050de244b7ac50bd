/*
 * Evaluates binary addition. It pops two operands, aligns their units with makeUnitsSame, and
 * pushes a NUMBER token holding their sum, the right operand's units, and both texts joined by a
 * plus sign. The token type PLUS is also used by the unary plus operator.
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
internal class OperatorBinaryPlus:SRFunctionToken {

	public OperatorBinaryPlus() : base() {
		this.group = TokenGroup.infix;
		this.type = eTokenType.PLUS;
		this.precedence = 5;
		this.chars = "+";
	}
    public override void evaluate(ShiftReduceParser parser, Stack operands) {
        // Two operands are needed; with fewer, an exception stops the evaluation instead of
        // producing a partial sum.
        if (operands.Count < 2) {
            throw new Exception("not enough operands for addition");
        }
        SRToken arg2 = (SRToken)operands.Pop();
        SRToken arg1 = (SRToken)operands.Pop();
        SRParserHelper.makeUnitsSame(arg2, arg1);
        SRToken result = null;
        result = new SRToken(eTokenType.NUMBER, arg2.units, arg1.chars + "+"
                        + arg2.chars, (arg1.value + arg2.value));
        operands.Push(result);
    }
}

}
