/*
 * Evaluates min(a, b) the same way as max. Two operands are popped, brought to common units, and
 * replaced by the smaller value in the right operand's units, with its text written as min(a,b).
 * Its group is infix and its precedence is 5, and the result's type is the enum's default value.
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
internal class SRFunctionTokenMin:SRFunctionToken {
		
	
	public SRFunctionTokenMin() : base() {
		this.group = TokenGroup.infix;
		this.type = eTokenType.FN_MIN;
		this.precedence = 5;
		this.chars = "min";
	}
	
	
    /// <param name="operands">operands is a Stack with SRTokens</param>
	public override void evaluate(ShiftReduceParser parser, Stack operands) {
			if(operands.Count<2) {
					throw new Exception("not enough operands for min() function");
				}
            // The first pop is the second argument: for min(3, 5) the pops yield 5 and then 3, and
            // 3 is pushed.
            SRToken arg2 = (SRToken)operands.Pop();
            SRToken arg1 = (SRToken)operands.Pop();
			SRParserHelper.makeUnitsSame(arg2, arg1);
            SRToken result = new SRToken(default(eTokenType), arg2.units, "min(" + arg1.chars + ","
					+ arg2.chars + ")", (float)Math.Min(arg2.value, arg1.value));
			operands.Push(result);
		}
}

}
