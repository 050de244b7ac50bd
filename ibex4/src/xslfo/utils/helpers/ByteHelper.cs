/*
 * Converts strings to byte arrays and back using ASCII, UTF-8 or big-endian UTF-16, and writes
 * strings and numbers to streams. ASCII writes return the number of bytes written. Numbers are
 * formatted with a fixed culture whose decimal separator is forced to "." and group separator to
 * ",". Output therefore does not depend on the machine's culture. If the culture cannot be
 * created, the static constructor logs the failure and rethrows it as TORBERAException, and the
 * type cannot be used.
 */
using System;
using System.Text;
using System.Globalization;
using torbera.logging;
using torbera.exceptions;
using torbera;
using System.IO;

namespace xslfo.utils.helpers
{
	/// <summary>
	/// Summary description for ByteHelper.
	/// </summary>

	internal class ByteHelper
	{
		/// <summary>
		/// Used only to seed NZFormat.
		/// </summary>
		private const string GODZONE = "en-NZ";

		/// <summary>
		/// Shared by every numeric write. It is changed only once, in the static constructor.
		/// </summary>
		public static readonly NumberFormatInfo	NZFormat;

		static ByteHelper()
		{
			try
			{
				// CreateSpecificCulture returns a culture that is not read-only, so its
				// NumberFormat can be edited below.
				CultureInfo	ci = CultureInfo.CreateSpecificCulture(GODZONE);
				ByteHelper.NZFormat = ci.NumberFormat;
				NZFormat.NumberDecimalSeparator = ".";
				NZFormat.NumberGroupSeparator = ",";
				NZFormat.PercentDecimalSeparator = ".";
			}
			catch (Exception e)
			{
				Logger.getLogger().severe("CultureInfo.CreateSpecificCulture failed");
				throw new TORBERAException(e);
			}
		}

		private ByteHelper()
		{
		}

		/// <summary>
		/// ASCII encoding turns each non-ASCII character into '?'.
		/// </summary>
		public static byte[] getBytes(string s)
		{
			return ASCIIEncoding.ASCII.GetBytes(s);
		}

		public static byte[] getBytesUTF8(string s)
		{
			return UTF8Encoding.UTF8.GetBytes(s);
		}

		public static byte[] getBytesBigEndianUnicode(string s)
		{
			return UnicodeEncoding.BigEndianUnicode.GetBytes(s);
		}


		public static byte[] getBytes(StringBuilder s)
		{
			return ASCIIEncoding.ASCII.GetBytes(s.ToString());
		}
		
		/// <summary>
		/// A null array gives null rather than an empty string.
		/// </summary>
		public static string getString(byte[] bytes)
		{
			if (bytes == null)
			{
				return null;
			}

			char[] 	c = ASCIIEncoding.ASCII.GetChars(bytes);
			string 	s = new string(c);

			return s;
		}

		public static string getUTF8String(byte[] bytes)
		{
			if (bytes == null)
			{
				return null;
			}

			char[] 	c = UTF8Encoding.UTF8.GetChars(bytes);
			string 	s = new string(c);

			return s;
		}
		
		public static int write(Stream os, StringBuilder s)
		{
			return write(os, s.ToString());
		}

		public static void writeUTF8(Stream os, StringBuilder s)
		{
			writeUTF8(os, s.ToString());
		}

		/// <summary>
		/// For example, 1.5f is written as "1.5". Very small or very large values may be written in
		/// exponent form such as 1E-05.
		/// </summary>
		public static int write(Stream os, float i)
		{
			string s = Convert.ToString(i, NZFormat);
			return write(os, s);
		}
		
		public static int write(Stream os, string s)
		{
			byte[]	bytes = getBytes(s);
			os.Write(bytes, 0, bytes.Length);
			return bytes.Length;
		}

		/// <summary>
		/// A null stream or null array writes nothing and returns 0.
		/// </summary>
		public static int write(Stream os, byte[] ba)
		{
			if (ba == null || os == null)
			{
				return 0;
			}
			os.Write(ba, 0, ba.Length);
			return ba.Length;
		}

		/// <summary>
		/// Unlike the ASCII writes, this returns no byte count.
		/// </summary>
		public static void writeUTF8(Stream os, string s)
		{
			byte[]	bytes = getBytesUTF8(s);
			os.Write(bytes, 0, bytes.Length);
		}

		public static int write(Stream os, int i)
		{
			string s = Convert.ToString(i, NZFormat);
			return write(os, s);
		}

		public static int write(Stream os, long i)
		{
			string s = Convert.ToString(i,NZFormat);
			return write(os, s);
		}
	}
}
