using System.Collections.Generic;

namespace ibex4.parser2
{
	/// <summary>
	/// Operators shifted but not yet reduced. pop and peek on an empty stack throw.
	/// </summary>
	class OperatorStack
	{
		private Stack<Operator> _impl = new Stack<Operator>();

		public void push(Operator op)
		{
			_impl.Push(op);
		}

		public Operator pop()
		{
			return _impl.Pop();
		}

		public Operator peek()
		{
			return _impl.Peek();
		}

		public int size()
		{
			return _impl.Count;
		}

		public bool empty()
		{
			return _impl.Count == 0;
		}

		public void clear()
		{
			_impl.Clear();
		}
	}
}
