/*
 * Signals a pagination failure, built around either an inner exception or a message passed to
 * IbexException.
 */
using System;

namespace ibex4.exceptions
{
	/// <summary>
	/// Summary description for PaginationException.
	/// </summary>
	[Serializable]
	public class PaginationException : IbexException
	{
        public PaginationException(System.Exception child) : base(child)
		{
		}

        public PaginationException(String s) : base(s)
		{
		}
	}
}
