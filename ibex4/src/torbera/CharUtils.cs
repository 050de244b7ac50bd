/*
 * Formats a character code as uppercase hex, high byte then low byte, each padded to two digits;
 * for example 0x41 gives "0041" and 0x20AC gives "20AC".
 */
using System;
using System.Text;

namespace torbera
{
	/// <summary>
	/// Summary description for CharUtils.
	/// </summary>
	internal class CharUtils
	{
		public static string expandcharCode(int characterCode)
		{
			StringBuilder	sb = new StringBuilder();
			int lowByte = characterCode & 0x00ff;
			// The high byte is not masked, so a code above 0xFFFF yields more than four digits.
			int highByte = characterCode >> 8;
			sb.Append(Convert.ToString(highByte, 16));
			if (sb.Length < 2)
			{
				sb.Insert(0, "0");
			}
			string	lowByteString = Convert.ToString(lowByte, 16);
			if (lowByteString.Length < 2)
			{
				sb.Append("0");
			}
			sb.Append(lowByteString);
			return sb.ToString().ToUpper();
		}
	}
}
