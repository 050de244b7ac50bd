using System;
using System.Text;

using ibex4.utils.helpers;

namespace ibex4.utils { 
	/// <summary> Utilities related to characters (strings of length 1).</summary>
	class CharUtils {
		/// <summary> Returns the two byte character code of a single character as a String
		/// (length 4) with "expanded" hex digits (with leading 0s and capitalized)
		/// (e.g., "00CD" for 0xCD).</summary>
		public static string expandcharCode(int characterCode) {
			StringBuilder result = new StringBuilder();

			int last2digits = characterCode & 0xFF;
			int first2digigts = characterCode >> 8;

			result.Append(Convert.ToString(first2digigts, 16));
			if (result.Length < 2) {
				result.Insert(0, "0");
			}

			string s = Convert.ToString(last2digits, 16);
			if (s.Length < 2) {
				result.Append("0");
			}
			result.Append(s);

			return result.ToString().ToUpper();
		}
	}
}
