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
/// <summary>
/// Evaluates unary minus. It negates the value of the token on top of the stack in place and pushes
/// the same object back. SRToken.make chooses this operator when a bare minus sign appears in the
/// BEGIN state.
/// </summary>
internal class OperatorUnaryMinus:SRFunctionToken {


	public OperatorUnaryMinus() : base() {
		this.group = TokenGroup.prefix;
		this.type = eTokenType.UNARY_MINUS;
		this.precedence = 5;
		this.chars = "-";
	}
	
	
    /// <param name="operands">operands is a Stack with SRTokens</param>
	public override void evaluate(ShiftReduceParser parser, Stack operands) {
			if(operands.Count<1) {
					throw new Exception("not enough operands for negation");
				}
            SRToken arg1 = (SRToken)operands.Pop();
			// The popped token is changed rather than replaced, so its units and text stay as they
			// were and only the sign of its value flips.
			arg1.value = -arg1.value;
			operands.Push(arg1);
		}
}

}
