/*
 * Abstract base for shift-reduce tokens that act as functions; it marks them as functions and
 * leaves evaluate, which works on the parser's operand stack, for subclasses to override.
 */
namespace xslfo.parsing.sr
{
	internal abstract class SRFunctionToken : SRToken
	{

		//*******************************************************************
		public SRFunctionToken(TK intype, string text) : base(intype, text)
		{
		}


		//*******************************************************************
		public SRFunctionToken() : base()
		{
		}


		//***********************************************
		public override bool isFunction()
		{
			return(true);
		}


		//**********************************************
		public virtual void evaluate(ShiftReduceParser parser,
									 System.Collections.Stack operands)
		{

			// A subclass that doesn't override evaluate fails here when it is evaluated, and the
			// message names its concrete type.
			throw new System.Exception("no implementation for function " +
									   this.GetType().Name);
		}

	}
}
