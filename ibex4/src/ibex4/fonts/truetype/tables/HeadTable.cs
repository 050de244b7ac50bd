namespace ibex4.fonts.truetype.tables
{
	/// <summary>
	/// Values read from the 'head' table. TrueType lengths are in font units, unitsPerEm to the
	/// em; PDF glyph space has 1000 units to the em.
	/// </summary>
	internal class HeadTable
	{
		private const int MACSTYLE_BOLD = 1; // bit 0
		private const int MACSTYLE_ITALIC = 2; // bit 1

		private int _unitsPerEM = 1000;
		public short xMin;
		public short yMin;
		public short xMax;
		public short yMax;
		public int macStyle;
		public int smallestReadablePX;
		public int formatOfLocaTable; // 0 for short offsets, 1 for long

		public void setUnitsPerEM(int n)
		{
			_unitsPerEM = n;
		}

		/// <summary>
		/// For example 1229 units of a 2048 unit em give 600.
		/// </summary>
		public int convertTTFToPDF(int n)
		{
			if (_unitsPerEM == 0)
			{
				return n;
			}
			return (int) ((long) n * 1000 / _unitsPerEM);
		}

		public bool getWindowsIsBold()
		{
			return (macStyle & MACSTYLE_BOLD) != 0;
		}

		public bool getWindowsIsItalic()
		{
			return (macStyle & MACSTYLE_ITALIC) != 0;
		}
	}
}
