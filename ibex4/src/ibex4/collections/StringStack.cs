using System.Collections.Generic;

namespace ibex4.collections
{
	/// <summary>
	/// A stack of strings, such as the element names and namespace URIs open while reading XML.
	/// </summary>
	internal class StringStack : Stack<string>
	{
		public int size()
		{
			return Count;
		}
	}
}
