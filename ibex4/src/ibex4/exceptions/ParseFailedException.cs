/*
 * IbexException subtype whose constructor only forwards the message to the base.
 */
using System;

namespace ibex4.exceptions
{
	[Serializable()]
	public class ParseFailedException : IbexException
	{
		public ParseFailedException(String s) : base(s)
		{
		}
	}
}
