namespace ibex4.utils.helpers
{
	using System;

	/// <summary>
	/// An static utiltity class with useful methods for working with Strings.
	/// </summary>
	internal class StringHelper 
	{
		/// <summary>
		/// prevent this class from being instantiated
		/// </summary>
		private StringHelper()
		{
		}

		///<summary>
		/// Determines if a String is null or if it is empty
		///<pre>
		/// e.g., 
		/// StringHelper.empty(null)  = true
		/// StringHelper.empty("")    = true
		/// StringHelper.empty(" ")   = false
		/// StringHelper.empty("Across the universe..")   = false
		/// </pre>
		/// <param name="s">the String to determine if it is null or empty</param>
		/// <returns>true if if it is null or empty and false if not</returns>
		///</summary>
		public static bool empty(string s)
		{
			return ((s == null) || (s.Length == 0));
		}
		/// <returns>true, if the string is null or empty or consists solely of spaces</returns>
		public static bool isAllSpaces(string str)
		{
			if (str == null || str.Length == 0)
			{
				return true;
			}
			for (int i=0; i < str.Length;i ++) 
			{
				if (' ' != str[i])
				{
					return false;
				}
			}
			return true;
		}

		public static int length(string s)
		{
			return s.Length;
		}

		public static string make(char c)
		{
			return new string(c, 1);
		}

		public static char first_char(string s)
		{
			return s[0];
		}

		public static bool endsWidth(string s, string end)
		{
			return s != null && s.EndsWith(end);
		}

		/// <summary>
		/// Like String.Substring: from start to the end, or count characters from start.
		/// </summary>
		public static string sub(string s, int start)
		{
			return s.Substring(start);
		}

		public static string sub(string s, int start, int count)
		{
			return s.Substring(start, count);
		}

		/// <summary>
		/// Drops the last count characters, e.g. removeLast("50%", 1) gives "50".
		/// </summary>
		public static string removeLast(string s, int count)
		{
			return s.Substring(0, s.Length - count);
		}

		/// <summary>
		/// Drops the given text from the end, if the string ends with it; otherwise the string is
		/// returned as it is. removeTrailing does the same.
		/// </summary>
		public static string removeLast(string s, string end)
		{
			return s.EndsWith(end) ? removeLast(s, end.Length) : s;
		}

		public static string removeTrailing(string s, string end)
		{
			return removeLast(s, end);
		}

		/// <summary>
		/// Drops the given text from the start, if the string starts with it, e.g.
		/// removeLeading("#id", "#") gives "id".
		/// </summary>
		public static string removeLeading(string s, string start)
		{
			return s.StartsWith(start) ? s.Substring(start.Length) : s;
		}

		/// <summary>
		/// Splits at any of the separators. Empty entries are kept, as String.Split keeps them.
		/// </summary>
		public static string[] Split(string s, params char[] separators)
		{
			return s.Split(separators);
		}

		/// <summary>
		/// Case mapping of one code point; code points outside the 16 bit range are returned as
		/// they are.
		/// </summary>
		public static int getUppercaseCharacter(int code_point)
		{
			return code_point > char.MaxValue ? code_point : char.ToUpper((char)code_point);
		}

		public static int getLowercaseCharacter(int code_point)
		{
			return code_point > char.MaxValue ? code_point : char.ToLower((char)code_point);
		}
	}
}
