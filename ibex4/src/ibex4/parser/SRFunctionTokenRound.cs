/*
 * Evaluates round() by popping one operand and pushing a new SCALAR token whose value is rounded
 * to a whole number. The original units and text are not carried over.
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
internal class SRFunctionTokenRound:SRFunctionToken {
		
	public SRFunctionTokenRound() : base() {
		this.group = TokenGroup.prefix;
		this.type = eTokenType.FN_ROUND;
		this.precedence = 5;
		this.chars = "round";
	}
	
	
	public override void evaluate(ShiftReduceParser parser, Stack operands) {
			if(operands.Count<1) {
					throw new Exception("not enough operands for round()");
				}
            SRToken arg1 = (SRToken)operands.Pop();
            SRToken result = new SRToken(eTokenType.NUMBER,
				eUnits.SCALAR, null, (float)Math.Round(arg1.value + 1e-9));
			operands.Push(result);
		}
}

}
