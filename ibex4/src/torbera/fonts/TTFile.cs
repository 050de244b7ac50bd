/*
 * Abstract cloneable base for TrueType file readers. It holds the byte sizes of the format's basic
 * field types and requires subclasses to compute a checksum over a start and length. Clone wraps
 * any failure in TORBERAException.
 */
using torbera.exceptions;

namespace torbera.fonts
{
    internal abstract class TTFile : System.ICloneable
    {
        public static readonly int SIZEOF_FIXED = 4;
        public static readonly int SIZEOF_ULONG = 4;
        public static readonly int SIZEOF_USHORT = 2;
        public static readonly int SIZEOF_LONGDATETIME = 8;
        public static readonly int SIZEOF_FWORD = 2;
        public static readonly int SIZEOF_UFWORD = 2;
        public static readonly int SIZEOF_SHORT = 2;
        public static readonly int SIZEOF_CHAR = 1;
        public static readonly int SIZEOF_BYTE = 1;
        public static readonly int SIZEOF_2DOT14 = 2;
        protected static readonly int NAMEID_POSTSCRIPT_NAME = 6;

        public const int GLYPHS_IN_MAC_STANDARD_ORDER = 257;

        public abstract long calculateChecksum(int start, int len);

        public object Clone()
        {
            try
            {
                // MemberwiseClone makes a shallow copy, so reference-type fields are shared
                // between the clone and the original.
                return MemberwiseClone();
            }
            catch (System.Exception e)
            {
                throw new TORBERAException(e);
            }
        }
    }
}
