using System;

namespace ibex4.utils.helpers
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

		public static string stringFromLong(long value)
		{
			return value.ToString();
		} // stringFromLong

		// Formats a page number: a page number format callback set on the document decides;
		// otherwise "i" and "I" give lower or upper case Roman numerals, and any other format
		// gives decimal digits.

		public static string formatNumberMaybeRoman(ibex4.renderer.RenderingContext rc, string format, int number)
		{
			ibex4.IPageNumberFormatCallback callback = rc.getPageNumberFormatCallback();
			if (callback != null)
				return callback.Format(format, number);
			if ("i".Equals(format))
				return RomanNumerals.convert(number).ToLower();
			if ("I".Equals(format))
				return RomanNumerals.convert(number);
			return number.ToString();
		} // formatNumberMaybeRoman
	} // class IntHelper
}
