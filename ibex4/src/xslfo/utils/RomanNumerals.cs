/*
 * Converts an int to Roman numerals one decimal digit at a time. Digits are read from right to
 * left, each is looked up in the table for its position, and the results are pushed onto a stack.
 * Popping the stack then restores left-to-right order. For 1994, the digits 4, 9, 9 and 1 give IV,
 * XC, CM and M, which pop as MCMXCIV. Zero gives an empty string, and negative input throws
 * FormatException when the minus sign is parsed as a digit.
 */
using System;
using System.Collections;
using System.Text;

namespace xslfo.utils
{

	class RomanNumerals
	{
		public static string convert(int n)
		{
				StringBuilder sb = new StringBuilder();

				sb.Append(n);

			String integerAsString = sb.ToString();
			Stack stack = new Stack();

			for (int i = 0; i < integerAsString.Length; i++)
			{
				int right_to_left_pos = integerAsString.Length-i-1;
				String digitAsChar = integerAsString.Substring(right_to_left_pos, 1);
				int digit = Convert.ToInt32(digitAsChar);
				String[] array2use = ones;

			 switch (i)
				{
					case 0:
						array2use = ones;
						break;
					case 1:
						array2use = tens;
						break;
					case 2:
						array2use = hundreds;
						break;
					case 3:
						array2use = thousands;
						break;
				}

				// A thousands digit above 4 has no table entry and yields ERR, so 5000 gives
				// "ERR".
				if ((int)digit >=0 && (int)digit < array2use.Length)
				{
					stack.Push(array2use[(int)digit]);
				}
				else
				{
					stack.Push("ERR");
				}
			}

			//Pop the radix off the stack and concatenate all the
			//resulting strings together forming the resulting number.

			StringBuilder result = new StringBuilder();

			while (stack.Count != 0)
			{
				String next = (String)stack.Pop();
				result.Append(next);
			}

			//Return the created number.
			return result.ToString();
		}

		/// <summary>
		/// Each table is indexed by digit value; entry 0 is empty, so zero digits add nothing, as
		/// in 2005 giving MMV.
		/// </summary>
		private static readonly string[] ones		= new string[] { "", "I", "II", "III", "IV", "V", "VI", "VII", "VIII", "IX"};
		private static readonly string[] tens		= new string[]{ "", "X", "XX", "XXX", "XL", "L", "LX", "LXX", "LXXX", "XC"};
		private static readonly string[] hundreds	= new string[]{ "", "C", "CC", "CCC", "CD", "D", "DC", "DCC", "DCCC", "CM"};
		private static readonly string[] thousands	= new string[]{ "", "M", "MM", "MMM", "MMMM" };            
	}

}
