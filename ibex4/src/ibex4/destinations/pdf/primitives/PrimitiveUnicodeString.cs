/*
 * Writes raw bytes as a PDF hexadecimal string. A null byte array writes nothing.
 */
namespace ibex4.destinations.pdf.primitives
{
	using System;
	using System.Text;
	using ibex4.collections;
	using ibex4.renderer;

	class PrimitiveUnicodeString : Primitive
	{
		private byte[] contents_;

		public PrimitiveUnicodeString(byte[] s)
		{
			contents_ = s;
		}

		/// <summary>
		/// Each byte becomes two uppercase hex digits inside angle brackets, so bytes 0x0A and 0xFF
		/// give "&lt;0AFF&gt;", and an empty array gives "&lt;&gt;".
		/// </summary>
		public static string preprocess(byte[] sourceBytes)
		{
			StringBuilder sb = new StringBuilder();

			sb.Append("<");

			for (int i=0; i<sourceBytes.Length; i++)
			{
				string hexByte = Convert.ToString(sourceBytes[i], 16);

				// Convert.ToString with base 16 drops the leading zero and uses lowercase, so
				// small bytes are padded and every digit is upper-cased.
				if (hexByte.Length < 2)
				{
					sb.Append("0");
				}

				sb.Append(hexByte.ToUpper());

			}

			sb.Append(">");

			return sb.ToString();
		}

		public override void writeAsPDF(RenderingContext rc)
		{
			if (contents_ != null)
			{
				rc.write(preprocess(contents_));				
			}
		}
	}
}
