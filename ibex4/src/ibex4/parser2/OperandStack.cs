using System.Collections.Generic;

namespace ibex4.parser2
{
	/// <summary>
	/// Operand tokens waiting for an operator. pop and peek on an empty stack throw.
	/// </summary>
	class OperandStack
	{
		private Stack<Token> _impl = new Stack<Token>();

		public void push(Token t)
		{
			_impl.Push(t);
		}

		public Token pop()
		{
			return _impl.Pop();
		}

		public Token peek()
		{
			return _impl.Peek();
		}

		public int size()
		{
			return _impl.Count;
		}

		public void clear()
		{
			_impl.Clear();
		}
	}
}
