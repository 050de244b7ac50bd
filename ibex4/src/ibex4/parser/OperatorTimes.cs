/*
 * Evaluates multiplication. The two top operands are popped, aligned with makeUnitsSame, and
 * replaced by a NUMBER token holding their product, the right operand's units, and both texts
 * joined by an asterisk. Precedence 9 puts it level with div and above plus and minus.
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
internal class OperatorTimes:SRFunctionToken {

	public OperatorTimes() : base() {
		this.group = TokenGroup.infix;
		this.type = eTokenType.TIMES;
		this.precedence = 9;
		this.chars = "*";
	}
    public override void evaluate(ShiftReduceParser parser, Stack operands) {
        if (operands.Count < 2) {
            throw new Exception("not enough operands for multiplcation");
        }
        SRToken arg2 = (SRToken)operands.Pop();
        SRToken arg1 = (SRToken)operands.Pop();
        SRParserHelper.makeUnitsSame(arg2, arg1);
        // Operand order does not affect the product, but the units come from the right operand.
        SRToken result = new SRToken(eTokenType.NUMBER, arg2.units, arg1.chars + "*"
                        + arg2.chars, (arg2.value * arg1.value));
        operands.Push(result);
    }
}

}
