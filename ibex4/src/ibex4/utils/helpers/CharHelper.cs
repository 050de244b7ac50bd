/*
 * Forwards single-character whitespace and digit tests to System.Char; IntHelper.isInt uses the
 * digit test.
 */
using System;

namespace ibex4.utils.helpers
{
	class CharHelper
	{
		public static bool IsWhiteSpace(char c)
		{
			return Char.IsWhiteSpace (c);
		}  // IsWhiteSpace

		public static bool IsDigit(char c)
		{			
			return Char.IsDigit(c);
		} // IsDigit

	}  // class CharHelper
}
