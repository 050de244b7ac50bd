/*
 * Evaluates abs() by replacing the value of the top operand with its absolute value in place and
 * pushing it back. Units are kept, and an empty stack throws.
 */
using System;
using ibex4.constants;

namespace ibex4.parser {
	
internal class SRFunctionTokenAbs:SRFunctionToken {
		
	public SRFunctionTokenAbs() : base() {
		this.group = TokenGroup.prefix;
		this.type = eTokenType.FN_ABS;
		this.precedence = 5;
		this.chars = "abs";
	}
	
	
	public override void evaluate(ShiftReduceParser parser, System.Collections.Stack operands) {
			if(operands.Count<1) {
					throw new System.Exception("not enough operands for abs()");
				}
            SRToken arg1 = (SRToken)operands.Pop();
			arg1.value = (float)Math.Abs(arg1.value);
			operands.Push(arg1);
		}
}

}
