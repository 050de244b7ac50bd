/*
 * Evaluates unary plus, which leaves the value untouched: the top operand is popped and pushed
 * back as it is. It still requires one operand, and an empty stack throws with the same message
 * used for addition.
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
internal class OperatorUnaryPlus:SRFunctionToken {

	public OperatorUnaryPlus() : base() {
		this.group = TokenGroup.prefix;
		this.type = eTokenType.PLUS;
		this.precedence = 5;
		this.chars = "+";
	}
    public override void evaluate(ShiftReduceParser parser, Stack operands) {
        if (operands.Count < 1) {
            throw new Exception("not enough operands for addition");
        }
        SRToken arg1 = (SRToken)operands.Pop();
        // Pushing the same token back keeps its units, group and text.
        operands.Push(arg1);
    }
}

}
