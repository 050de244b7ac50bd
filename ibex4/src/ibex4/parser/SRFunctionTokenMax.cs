/*
 * Evaluates max(a, b). The two top operands are popped, aligned with makeUnitsSame, and replaced
 * by a token holding the larger value in the right operand's units, with its text written as
 * max(a,b). Its group is infix, so it is reduced like a binary operator at precedence 5. The
 * result's token type is left at the enum's default value.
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
internal class SRFunctionTokenMax:SRFunctionToken {
		
	
	public SRFunctionTokenMax() : base() {
		this.group = TokenGroup.infix;
		this.type = eTokenType.FN_MAX;
		this.precedence = 5;
		this.chars = "max";
	}
	
	
    /// <param name="operands">operands is a Stack with SRTokens</param>
	public override void evaluate(ShiftReduceParser parser, Stack operands) {
			// Both arguments must already be on the stack; fewer than two throws.
			if(operands.Count<2) {
					throw new Exception("not enough operands for max() function");
				}
            SRToken arg2 = (SRToken)operands.Pop();
            SRToken arg1 = (SRToken)operands.Pop();
			SRParserHelper.makeUnitsSame(arg2, arg1);
            SRToken result = new SRToken(default(eTokenType), arg2.units, "max(" + arg1.chars + ","
					+ arg2.chars + ")", (float)Math.Max(arg2.value, arg1.value));
			operands.Push(result);
		}
}

}
