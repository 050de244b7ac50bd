/*
 * Converts between strings and byte arrays in ASCII, UTF-8 or big-endian UTF-16, and writes
 * strings, byte arrays and numbers to a Stream. Numbers are formatted with one shared
 * NumberFormatInfo, made once in the static constructor, so their text does not depend on the
 * current thread's culture. The ASCII write overloads return the number of bytes written, which
 * lets callers keep running byte offsets; the UTF-8 ones return nothing.
 */
using System.IO;
using System.Text;
using System;
using System.Globalization;
using ibex4.logging;
using ibex4.exceptions;
namespace ibex4.utils.helpers {
    class ByteHelper {
        
        private const string GODZONE = "en-NZ";
        
        public static readonly System.Globalization.NumberFormatInfo NZFormat;
        
        static ByteHelper () {
            try {
                // The culture's number format is taken, and its decimal, group and percent
                // separators are then forced to '.', ',' and '.'. If creating the culture fails,
                // the error is logged and rethrown as IbexException, which surfaces as a type
                // initialisation failure on first use of this class.
                System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CreateSpecificCulture(GODZONE);
		        NZFormat = culture.NumberFormat;
                NZFormat.NumberDecimalSeparator = ".";
		        NZFormat.NumberGroupSeparator = ",";
                NZFormat.PercentDecimalSeparator = ".";
            }
            catch (Exception e) {
                Logger.getLogger().severe ("CultureInfo.CreateSpecificCulture failed");
                throw new IbexException (e);
            }
        }	

        private ByteHelper() { }

        public static byte [] getBytes (string s) {
            // The ASCII encoder turns each character outside ASCII into '?', so text that may hold
            // such characters needs the UTF-8 or UTF-16 variants.
            byte [] bytes = System.Text.Encoding.ASCII.GetBytes (s);
            return bytes; 
        }

        public static byte [] getBytesUTF8 (string s) {
            byte [] bytes = System.Text.Encoding.UTF8.GetBytes (s);
            return bytes; 
        }

        public static byte [] getBytesBigEndianUnicode (string s) {
            byte [] bytes = System.Text.Encoding.BigEndianUnicode.GetBytes (s);
            return bytes; 
        }

        public static byte [] getBytes (System.Text.StringBuilder s) {
            byte [] bytes = System.Text.Encoding.ASCII.GetBytes (s.ToString());
            return bytes; 
        }

        public static string getString (byte [] bytes) {
            if (bytes==null) {
                return null;
            }
            else {
                char [] chars = System.Text.Encoding.ASCII.GetChars (bytes);
                string str = new string (chars);
                return str;
            }
        }

        public static string getUTF8String (byte [] bytes) {
            if (bytes==null) {
                return null;
            }
            else {
                char [] chars = System.Text.Encoding.UTF8.GetChars (bytes);
                return new string (chars);
            }
        }

        public static int write (Stream os, System.Text.StringBuilder s) {
            return  write (os, s.ToString());
        }

        public static void writeUTF8 (Stream os, System.Text.StringBuilder s) {
            writeUTF8 (os, s.ToString());
        }

        public static int write (Stream os, float i) {
            // deal with tiny numbers sensibly
            if (Math.Abs (i)<0.00001f) {
                i = 0f;
            }
            string s = Convert.ToString (i, NZFormat);
            // Float formatting can still produce exponent notation, for example 1.5E-05 for
            // 0.000015; converting to decimal writes it as 0.000015 instead.
            if (s.IndexOf ('E')>=0 || s.IndexOf ('e')>=0) {
                s = ((Decimal)i).ToString (NZFormat);
            }
            return write (os, s);
        }

        public static int write (Stream os, string s) {
            byte [] bytes = ByteHelper.getBytes (s);
            os.Write (bytes, 0, bytes.Length);
            return bytes.Length;
        }

        public static int write (Stream os, byte [] ba) {
            // A null stream or array writes nothing and reports 0 bytes.
            if (ba==null || os==null) {
                return 0;
            }
            os.Write (ba, 0, ba.Length);
            return ba.Length;
        }

        public static void writeUTF8 (Stream os, string s) {
            byte [] bytes = ByteHelper.getBytesUTF8 (s);
            os.Write (bytes, 0, bytes.Length);
        }

        public static int write (Stream os, int i) {
			string s = Convert.ToString (i, NZFormat);
            return write (os, s);
		}

        public static int write (Stream os, long i) {
            string s = Convert.ToString (i, NZFormat);
            return write (os, s);
        }
    }
}
