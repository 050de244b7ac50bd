using System;

namespace xslfo.utils.helpers
{
	class IntHelper
	{
		public const Int32 MaxValue = Int32.MaxValue;

		private IntHelper()
		{
		}

		// Converts value in the object to integer

		public static Int32 intFromObject(object obj)
		{
			if (obj == null)
				return 0;
			else
				return (Int32)obj;
		} // intFromObject

		// Converts value in the string to integer

		public static Int32 intFromString(string str)
		{
			if (str == null)
				return 0;
			else
				return Convert.ToInt32(str);
		} // intFromString

		// Would this string validate as an integer?

		public static bool isInt(string str)
		{
			if (str == null)
				return false;

			for (int i = 0; i < str.Length; i++)
			{
				if (!CharHelper.IsDigit(str[i]))
					return false;
			}
			return true;
		} // isInt

		// Converts value in the object to short

		public static short shortFromObject(object obj)
		{
			if (obj == null)
				return 0;
			else
				return (short)obj;
		} // shortFromObject
	} // class IntHelper
}
