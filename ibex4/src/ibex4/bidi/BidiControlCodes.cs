using System;
using ibex4.collections;

namespace ibex4.bidi
{
	/// <summary>
	/// Membership set for U+200B to U+200F and U+202A to U+202E. Each code maps to itself, so only
	/// presence matters.
	/// </summary>
	internal class BidiControlCodes
	{
		static GenericMap _map = null;

		static BidiControlCodes()
		{
			_map = new GenericMap();

			_map.Add('\u200B', '\u200B');
			_map.Add('\u200C', '\u200C');
			_map.Add('\u200D', '\u200D');
			_map.Add('\u200E', '\u200E');
			_map.Add('\u200F', '\u200F');
			_map.Add('\u202A', '\u202A');
			_map.Add('\u202B', '\u202B');
			_map.Add('\u202C', '\u202C');
			_map.Add('\u202D', '\u202D');
			_map.Add('\u202E', '\u202E');
		}

		/// <summary>
		/// Takes a code point; the map keys are chars, so code points above U+FFFF are never
		/// control codes.
		/// </summary>
		public static bool getIsControlCode(int ch)
		{
			return ch <= char.MaxValue && _map.Contains((char)ch);
		}
	}
}
