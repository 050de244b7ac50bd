/*
 * Gives the regular-weight italic Times base font fixed metrics, built the same way as
 * TimesBoldItalic but with its own numbers. Widths live in one static table of 256 entries, filled
 * once by the static constructor and shared by all instances, while kerning pairs are registered
 * per instance in the constructor through setKerningX. A width lookup multiplies the stored value
 * by the size. Support for a code depends only on whether it lies in 32 to 255 and its width is
 * nonzero. Ascender and descender match the bold italic face, while x-height and cap height are
 * lower.
 */
namespace ibex4.fonts.generated
{
	/// <summary>
	/// Built-in metrics for the standard "Times-Italic" base font: widths by code page 1252 code and the kerning pairs
	/// of the unaccented characters, from the font's AFM metrics.
	/// </summary>
	internal class TimesItalic : LogicalStandardFont
	{
		/// <summary>
		/// Both getWidthOf and getSupportsCodePoint test these bounds first; 32 and 255 themselves
		/// are accepted.
		/// </summary>
		static int mincharCode = 32;
		static int maxcharCode = 255;
		public static int ASCENDER = 683;
		public static int DESCENDER = -217;
		/// <summary>
		/// XHEIGHT 441 and CAPHEIGHT 653 are lower than the bold italic face's 462 and 669, while
		/// ascender and descender are identical.
		/// </summary>
		public static int XHEIGHT = 441;
		public static int CAPHEIGHT = 653;
		/// <summary>
		/// Created by the field initializer before the static constructor runs; anything left
		/// unassigned reads as 0.
		/// </summary>
		private static int[] widths = new int[256];

		public override int getAscender()
		{
			return ASCENDER;
		}

		public override int getDescender()
		{
			return DESCENDER;
		}

		/// <summary>
		/// Only ch selects the width; glyphIndex is ignored. Out-of-range codes and codes never
		/// given a width both give 0, so a caller can't tell them apart from the return value.
		/// </summary>
		public override int getWidthOf(int ch, int glyphIndex, float size)
		{
			// Without this guard, a negative ch or one above 255 would index outside widths and
			// throw.
			if (ch < mincharCode || ch > maxcharCode)
			{
				return 0;
			}
			// Multiplication happens in float before the int cast drops the fraction: 'A' at 611
			// and size 11.5 gives 7026.5, returned as 7026; at size 12 it is 7332, against 8004
			// for the bold italic 'A'.
			return (int)(widths[ch] * size);
		}

		public override string getBaseFont()
		{
			return "Times-Italic";
		}

		/// <summary>
		/// Widths by code page 1252 code; codes never set stay 0 and count as unsupported.
		/// </summary>
		static TimesItalic()
		{
			// Apostrophe, code 39, is only 214 units here against 278 in the bold italic table, so
			// the same text comes out narrower.
			widths[32] = 250; widths[33] = 333; widths[34] = 420; widths[35] = 500; widths[36] = 500; widths[37] = 833; widths[38] = 778; widths[39] = 214; widths[40] = 333; widths[41] = 333; widths[42] = 500; widths[43] = 675;
			widths[44] = 250; widths[45] = 333; widths[46] = 250; widths[47] = 278; widths[48] = 500; widths[49] = 500; widths[50] = 500; widths[51] = 500; widths[52] = 500; widths[53] = 500; widths[54] = 500; widths[55] = 500;
			widths[56] = 500; widths[57] = 500; widths[58] = 333; widths[59] = 333; widths[60] = 675; widths[61] = 675; widths[62] = 675; widths[63] = 500; widths[64] = 920; widths[65] = 611; widths[66] = 611; widths[67] = 667;
			widths[68] = 722; widths[69] = 611; widths[70] = 611; widths[71] = 722; widths[72] = 722; widths[73] = 333; widths[74] = 444; widths[75] = 667; widths[76] = 556; widths[77] = 833; widths[78] = 667; widths[79] = 722;
			widths[80] = 611; widths[81] = 722; widths[82] = 611; widths[83] = 500; widths[84] = 556; widths[85] = 722; widths[86] = 611; widths[87] = 833; widths[88] = 611; widths[89] = 556; widths[90] = 556; widths[91] = 389;
			widths[92] = 278; widths[93] = 389; widths[94] = 422; widths[95] = 500; widths[96] = 333; widths[97] = 500; widths[98] = 500; widths[99] = 444; widths[100] = 500; widths[101] = 444; widths[102] = 278; widths[103] = 500;
			widths[104] = 500; widths[105] = 278; widths[106] = 278; widths[107] = 444; widths[108] = 278; widths[109] = 722; widths[110] = 500; widths[111] = 500; widths[112] = 500; widths[113] = 500; widths[114] = 389; widths[115] = 389;
			// After widths[126] the next assignment is widths[130], leaving 127 to 129 at 0.
			widths[116] = 278; widths[117] = 500; widths[118] = 444; widths[119] = 667; widths[120] = 444; widths[121] = 444; widths[122] = 389; widths[123] = 400; widths[124] = 275; widths[125] = 400; widths[126] = 541; widths[130] = 333;
			// 141, 143 and 144 get no entry.
			widths[131] = 500; widths[132] = 556; widths[133] = 889; widths[134] = 500; widths[135] = 500; widths[136] = 333; widths[137] = 1000; widths[138] = 500; widths[139] = 333; widths[140] = 944; widths[142] = 556; widths[145] = 333;
			// 157 gets no entry.
			widths[146] = 333; widths[147] = 556; widths[148] = 556; widths[149] = 350; widths[150] = 500; widths[151] = 889; widths[152] = 333; widths[153] = 980; widths[154] = 389; widths[155] = 333; widths[156] = 667; widths[158] = 389;
			// 160 gets no entry, so getSupportsCodePoint returns false for it.
			widths[159] = 556; widths[161] = 389; widths[162] = 500; widths[163] = 500; widths[164] = 500; widths[165] = 500; widths[166] = 275; widths[167] = 500; widths[168] = 333; widths[169] = 760; widths[170] = 276; widths[171] = 500;
			// 173 gets no entry; every code from 174 through 255 is filled.
			widths[172] = 675; widths[174] = 760; widths[175] = 333; widths[176] = 400; widths[177] = 675; widths[178] = 300; widths[179] = 300; widths[180] = 333; widths[181] = 500; widths[182] = 523; widths[183] = 250; widths[184] = 333;
			widths[185] = 300; widths[186] = 310; widths[187] = 500; widths[188] = 750; widths[189] = 750; widths[190] = 750; widths[191] = 500; widths[192] = 611; widths[193] = 611; widths[194] = 611; widths[195] = 611; widths[196] = 611;
			widths[197] = 611; widths[198] = 889; widths[199] = 667; widths[200] = 611; widths[201] = 611; widths[202] = 611; widths[203] = 611; widths[204] = 333; widths[205] = 333; widths[206] = 333; widths[207] = 333; widths[208] = 722;
			widths[209] = 667; widths[210] = 722; widths[211] = 722; widths[212] = 722; widths[213] = 722; widths[214] = 722; widths[215] = 675; widths[216] = 722; widths[217] = 722; widths[218] = 722; widths[219] = 722; widths[220] = 722;
			widths[221] = 556; widths[222] = 611; widths[223] = 500; widths[224] = 500; widths[225] = 500; widths[226] = 500; widths[227] = 500; widths[228] = 500; widths[229] = 500; widths[230] = 667; widths[231] = 444; widths[232] = 444;
			widths[233] = 444; widths[234] = 444; widths[235] = 444; widths[236] = 278; widths[237] = 278; widths[238] = 278; widths[239] = 278; widths[240] = 500; widths[241] = 500; widths[242] = 500; widths[243] = 500; widths[244] = 500;
			widths[245] = 500; widths[246] = 500; widths[247] = 675; widths[248] = 500; widths[249] = 500; widths[250] = 500; widths[251] = 500; widths[252] = 500; widths[253] = 444; widths[254] = 500; widths[255] = 444;
		}

		public TimesItalic()
		{
			// Unlike the shared width table, this name and every kerning pair are set again each
			// time an instance is built.
			setUniqueName("TiIt");

			// Arguments are left character, right character and adjustment in thousandths of the
			// em; this face kerns ('A','V') at -105 but ('V','A') at only -60.
			setKerningX('A', 'C', -30);
			setKerningX('A', 'G', -35);
			setKerningX('A', 'O', -40);
			setKerningX('A', 'Q', -40);
			setKerningX('A', 'T', -37);
			setKerningX('A', 'U', -50);
			setKerningX('A', 'V', -105);
			setKerningX('A', 'W', -95);
			setKerningX('A', 'Y', -55);
			setKerningX('A', '\u0092', -37);
			setKerningX('A', 'u', -20);
			setKerningX('A', 'v', -55);
			setKerningX('A', 'w', -55);
			setKerningX('A', 'y', -55);
			setKerningX('B', 'A', -25);
			setKerningX('B', 'U', -10);
			setKerningX('D', 'A', -35);
			setKerningX('D', 'V', -40);
			setKerningX('D', 'W', -40);
			setKerningX('D', 'Y', -40);
			setKerningX('F', 'A', -115);
			setKerningX('F', 'a', -75);
			// Comma and period share -135 after 'F', and again after 'P'.
			setKerningX('F', ',', -135);
			setKerningX('F', 'e', -75);
			setKerningX('F', 'i', -45);
			setKerningX('F', 'o', -105);
			setKerningX('F', '.', -135);
			setKerningX('F', 'r', -55);
			setKerningX('J', 'A', -40);
			setKerningX('J', 'a', -35);
			setKerningX('J', ',', -25);
			setKerningX('J', 'e', -25);
			setKerningX('J', 'o', -25);
			setKerningX('J', '.', -25);
			setKerningX('J', 'u', -35);
			setKerningX('K', 'O', -50);
			setKerningX('K', 'e', -35);
			setKerningX('K', 'o', -40);
			setKerningX('K', 'u', -40);
			setKerningX('K', 'y', -40);
			setKerningX('L', 'T', -20);
			setKerningX('L', 'V', -55);
			setKerningX('L', 'W', -55);
			setKerningX('L', 'Y', -20);
			setKerningX('L', '\u0092', -37);
			setKerningX('L', 'y', -30);
			setKerningX('N', 'A', -27);
			setKerningX('O', 'A', -55);
			setKerningX('O', 'T', -40);
			setKerningX('O', 'V', -50);
			setKerningX('O', 'W', -50);
			setKerningX('O', 'X', -40);
			setKerningX('O', 'Y', -50);
			setKerningX('P', 'A', -90);
			setKerningX('P', 'a', -80);
			setKerningX('P', ',', -135);
			setKerningX('P', 'e', -80);
			setKerningX('P', 'o', -80);
			setKerningX('P', '.', -135);
			setKerningX('Q', 'U', -10);
			setKerningX('R', 'O', -40);
			setKerningX('R', 'U', -40);
			setKerningX('R', 'V', -18);
			setKerningX('R', 'W', -18);
			setKerningX('R', 'Y', -18);
			// 'T' is paired with more right characters than any other left character in this list,
			// fifteen in all.
			setKerningX('T', 'A', -50);
			setKerningX('T', 'O', -18);
			setKerningX('T', 'a', -92);
			setKerningX('T', ':', -55);
			setKerningX('T', ',', -74);
			setKerningX('T', 'e', -92);
			setKerningX('T', '-', -74);
			setKerningX('T', 'i', -55);
			setKerningX('T', 'o', -92);
			setKerningX('T', '.', -74);
			setKerningX('T', 'r', -55);
			setKerningX('T', ';', -65);
			setKerningX('T', 'u', -55);
			setKerningX('T', 'w', -74);
			setKerningX('T', 'y', -74);
			setKerningX('U', 'A', -40);
			// ('U', ',') and ('U', '.') appear only in this face; TimesBoldItalic has no 'U' pairs
			// with punctuation.
			setKerningX('U', ',', -25);
			setKerningX('U', '.', -25);
			setKerningX('V', 'A', -60);
			setKerningX('V', 'O', -30);
			setKerningX('V', 'a', -111);
			setKerningX('V', ':', -65);
			setKerningX('V', ',', -129);
			setKerningX('V', 'e', -111);
			setKerningX('V', '-', -55);
			setKerningX('V', 'i', -74);
			setKerningX('V', 'o', -111);
			setKerningX('V', '.', -129);
			setKerningX('V', ';', -74);
			setKerningX('V', 'u', -74);
			setKerningX('W', 'A', -60);
			setKerningX('W', 'O', -25);
			setKerningX('W', 'a', -92);
			setKerningX('W', ':', -65);
			setKerningX('W', ',', -92);
			setKerningX('W', 'e', -92);
			setKerningX('W', '-', -37);
			setKerningX('W', 'i', -55);
			setKerningX('W', 'o', -92);
			setKerningX('W', '.', -92);
			setKerningX('W', ';', -65);
			setKerningX('W', 'u', -55);
			setKerningX('W', 'y', -70);
			setKerningX('Y', 'A', -50);
			setKerningX('Y', 'O', -15);
			setKerningX('Y', 'a', -92);
			setKerningX('Y', ':', -65);
			setKerningX('Y', ',', -92);
			setKerningX('Y', 'e', -92);
			setKerningX('Y', '-', -74);
			setKerningX('Y', 'i', -74);
			setKerningX('Y', 'o', -92);
			setKerningX('Y', '.', -92);
			setKerningX('Y', ';', -65);
			setKerningX('Y', 'u', -92);
			setKerningX('a', 'g', -10);
			setKerningX('b', '.', -40);
			setKerningX('b', 'u', -20);
			setKerningX('c', 'h', -15);
			setKerningX('c', 'k', -20);
			setKerningX(',', '\u0094', -140);
			setKerningX(',', '\u0092', -140);
			setKerningX('e', ',', -10);
			setKerningX('e', 'g', -40);
			setKerningX('e', '.', -15);
			setKerningX('e', 'v', -15);
			setKerningX('e', 'w', -15);
			setKerningX('e', 'x', -20);
			setKerningX('e', 'y', -30);
			setKerningX('f', ',', -10);
			setKerningX('f', 'f', -18);
			setKerningX('f', 'i', -20);
			setKerningX('f', '.', -15);
			// The single positive adjustment in this face, 92, against 55 for the same pair in
			// TimesBoldItalic.
			setKerningX('f', '\u0092', 92);
			setKerningX('g', ',', -10);
			setKerningX('g', 'e', -10);
			setKerningX('g', 'g', -10);
			setKerningX('g', '.', -15);
			setKerningX('k', 'e', -10);
			setKerningX('k', 'o', -10);
			setKerningX('k', 'y', -10);
			setKerningX('n', 'v', -40);
			setKerningX('o', 'g', -10);
			setKerningX('o', 'v', -10);
			setKerningX('.', '\u0094', -140);
			setKerningX('.', '\u0092', -140);
			setKerningX('\u0091', '\u0091', -111);
			setKerningX('\u0092', 'd', -25);
			setKerningX('\u0092', '\u0092', -111);
			setKerningX('\u0092', 'r', -25);
			setKerningX('\u0092', 's', -40);
			setKerningX('\u0092', 't', -30);
			setKerningX('\u0092', 'v', -10);
			// 'r' starts eleven pairs here, against two in the bold italic face.
			setKerningX('r', 'a', -15);
			setKerningX('r', 'c', -37);
			setKerningX('r', ',', -111);
			setKerningX('r', 'd', -37);
			setKerningX('r', 'e', -37);
			setKerningX('r', 'g', -37);
			setKerningX('r', '-', -20);
			setKerningX('r', 'o', -45);
			setKerningX('r', '.', -111);
			setKerningX('r', 'q', -37);
			setKerningX('r', 's', -10);
			setKerningX('v', ',', -74);
			setKerningX('v', '.', -74);
			setKerningX('w', ',', -74);
			setKerningX('w', '.', -74);
			setKerningX('y', ',', -55);
			setKerningX('y', '.', -55);
		}

		/// <summary>
		/// Same name as TimesBoldItalic; only the bold flag below differs, false here.
		/// </summary>
		public override string getWindowsName()
		{
			return "times";
		}

		public override bool getSupportsCodePoint(int code_point)
		{
			// Short-circuit evaluation keeps widths from being indexed when code_point is outside
			// 32 to 255; inside the range, 128 gives false because its entry is 0.
			return (code_point >= mincharCode && code_point <= maxcharCode && widths[code_point] != 0);
		}

		public override bool getWindowsIsBold()
		{
			return false;
		}

		public override bool getWindowsIsItalic()
		{
			return true;
		}
	}
}
