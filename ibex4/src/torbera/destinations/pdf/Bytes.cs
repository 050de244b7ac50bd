/*
 * Shared ASCII byte sequences for PDF syntax tokens: delimiters, the indirect-reference suffix,
 * and the stream and dictionary markers. Writers can emit these as raw bytes without encoding
 * strings each time.
 */
using xslfo.utils.helpers;

namespace torbera.destinations.pdf
{
	/// <summary>
	/// Summary description for Bytes.
	/// </summary>
	internal class Bytes
	{
		public Bytes()
		{
		}

		/// <summary>
		/// These arrays are shared static instances, so callers must never write into them.
		/// </summary>
		public static readonly byte[] SPACE 		= ByteHelper.getBytes(" ");
		public static readonly byte[] REF 		= ByteHelper.getBytes(" R");
		/// <summary>
		/// CR is a space followed by a line feed; it contains no carriage return.
		/// </summary>
		public static readonly byte[] CR 		= ByteHelper.getBytes(" \n");
		public static readonly byte[] OPEN_SQ 		= ByteHelper.getBytes("[");
		public static readonly byte[] CLOSE_SQ 		= ByteHelper.getBytes("]");
		public static readonly byte[] OPEN_ANGLE 	= ByteHelper.getBytes("<");
		public static readonly byte[] CLOSE_ANGLE 	= ByteHelper.getBytes(">");
		public static readonly byte[] OPEN_ROUND 	= ByteHelper.getBytes("(");
		public static readonly byte[] CLOSE_ROUND 	= ByteHelper.getBytes(")");
		public static readonly byte[] STREAM 		= ByteHelper.getBytes("stream\n");
		public static readonly byte[] END_STREAM 	= ByteHelper.getBytes("\nendstream\n");
		public static readonly byte[] MAP 		= ByteHelper.getBytes("<<\n");
		/// <summary>
		/// END_MAP ends with a space, which keeps it separate from the token written after it.
		/// </summary>
		public static readonly byte[] END_MAP 		= ByteHelper.getBytes(">> ");
	}
}
