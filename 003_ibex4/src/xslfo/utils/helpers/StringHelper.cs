namespace xslfo.utils.helpers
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
		/// StringHelper.nullOrEmpty(null)  = true
		/// StringHelper.nullOrEmpty("")    = true
		/// StringHelper.nullOrEmpty(" ")   = false
		/// StringHelper.nullOrEmpty("Across the universe..")   = false
		/// </pre>
		/// <param name="s">the String to determine if it is null or empty</param>
		/// <returns>true if if it is null or empty and false if not</returns>
		///</summary>
		public static bool nullOrEmpty(string s)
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
	}
}
