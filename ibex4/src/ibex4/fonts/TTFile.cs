/*
 * Abstract base for TrueType file readers, giving the byte sizes of the TrueType data types and
 * requiring subclasses to compute checksums over a byte range. Clone makes a shallow copy and
 * wraps any failure in an IbexException.
 */
namespace ibex4.fonts
{
	internal abstract class TTFile : System.ICloneable
	{
		protected static readonly int NAMEID_POSTSCRIPT_NAME = 6;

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

		public const int GLYPHS_IN_MAC_STANDARD_ORDER = 257;




		public abstract long calculateChecksum(int start, int len);

		public object Clone()
		{
			try
			{
				// The copy is shallow, so reference-typed fields are shared with the original.
				return MemberwiseClone();
			}
			catch (System.Exception x)
			{
				throw new ibex4.exceptions.IbexException(x);
			}
		}

	}
}
