using torbera.interfaces;
using xslfo.renderer;
using xslfo.collections;

namespace torbera.destinations.pdf
{
	/// <summary>
	/// This writes the PDF cross-reference table: one fixed-width entry per object, plus the free
	/// entry for object 0.
	/// </summary>
	internal class CrossReferenceSection : torbera.interfaces. IWriteable
	{
		private long[] _offsets;

		private long startAddress;

		public CrossReferenceSection(int objects)
		{
			// The array has one extra slot, because index 0 is the free head entry and does not
			// belong to a real object.
			_offsets = new long[objects + 1];

			/// doc. says first object must always be "object !0000000000 65535" ie. zeros
			_offsets[0] = 0;
		}

		public int getCountOfEntries()
		{
			// This includes the zero entry, so the count is objects + 1, as the xref subsection
			// header requires.
			return _offsets.Length;
		}

		/// <summary>
		/// This pads with zeros to len digits by taking the rightmost len characters. For example,
		/// putLeadingZeros(42, 5) gives "00042". Numbers longer than len lose their leading digits.
		/// </summary>
		public static string putLeadingZeros(long number, int len)
		{
			var ret = new System.Text.StringBuilder("");
			ret.Append("00000000000000000000000000000000000").Append(number);
			return ret.ToString(ret.Length - len, len);
		}

		/// IWriteable implementation
		public void writeAsPDF(xslfo.renderer.RenderingContext rc)
		{
			var buf = new System.Text.StringBuilder();

			/// meat of the xref section

			/// write header for the xref section
			/// and the number of entries in this section
			rc.write("xref\n").write("0 ").write(getCountOfEntries()).write("\n");
			// The 10-digit offset, 5-digit generation and space-newline terminator keep every
			// entry exactly 20 bytes, which readers rely on to seek within the table.
			for (var i = 0; i < _offsets.Length; i++)
			{
				// The buffer is reused for each entry and cleared first so that entries do not
				// accumulate.
				buf.Length = 0;
				{
					/// add the xref entry, the leading zeros are really important!
					if (i == 0)
					{
						// this is special zero object
						buf.AppendFormat("{0:0000000000} {1:00000} f \n", 0, 65535);
					}
					else
					{
						// Offsets must be filled in through getOffsets before this method is
						// called; an unset slot is written as offset 0.
						buf.AppendFormat("{0:0000000000} {1:00000} n \n", _offsets[i], 0);
					}
					rc.write(buf);
				}
			}
		}

        public long getStartAddress()
        {
            return startAddress;
        }

        public void setStartAddress(long n)
        {
            startAddress = n;
        }

        public long[] getOffsets()
        {
            return _offsets;
        }
	}
}
