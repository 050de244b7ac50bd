/*
 * Supplies fixed metrics for a bold italic Times base font without reading any font file. A static
 * constructor fills one widths table shared by every instance, indexed by character code from 32
 * to 255. Each constructed instance registers its name and its kerning pairs through the inherited
 * setKerningX. getWidthOf scales a stored width by the requested size, and getSupportsCodePoint
 * treats any code whose width was never set as missing, so the table itself decides which
 * characters exist. Ascender, descender, the Windows name and the style flags are constants.
 */
namespace ibex4.fonts.generated
{
	/// <summary>
	/// Built-in metrics for the standard "Times-BoldItalic" base font: widths by code page 1252 code and the kerning pairs
	/// of the unaccented characters, from the font's AFM metrics.
	/// </summary>
	internal class TimesBoldItalic : LogicalStandardFont
	{
		/// <summary>
		/// Codes below 32 or above 255 are rejected by getWidthOf and getSupportsCodePoint before
		/// the table is read, which keeps every index inside the 256-entry array.
		/// </summary>
		static int mincharCode = 32;
		static int maxcharCode = 255;
		/// <summary>
		/// Vertical metrics in thousandths of the em: 683 above and 217 below the baseline, a 900
		/// unit span.
		/// </summary>
		public static int ASCENDER = 683;
		public static int DESCENDER = -217;
		public static int XHEIGHT = 462;
		public static int CAPHEIGHT = 669;
		/// <summary>
		/// Static field initializers run before the static constructor body, so this array exists
		/// before it is filled; entries never assigned keep the default 0.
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
		/// glyphIndex plays no part, so the width comes from ch alone; a code with no entry returns
		/// 0 exactly like an out-of-range one.
		/// </summary>
		public override int getWidthOf(int ch, int glyphIndex, float size)
		{
			// These bounds fit the array only because maxcharCode is 255 and widths has 256
			// entries; raising maxcharCode without growing widths would let an index run past the
			// end.
			if (ch < mincharCode || ch > maxcharCode)
			{
				return 0;
			}
			// The multiplication is done before the int cast, so the fraction is only dropped at
			// the end: 'A' at 667 and size 10.5 gives 7003.5, returned as 7003.
			return (int)(widths[ch] * size);
		}

		public override string getBaseFont()
		{
			return "Times-BoldItalic";
		}

		/// <summary>
		/// Widths by code page 1252 code; codes never set stay 0 and count as unsupported.
		/// </summary>
		static TimesBoldItalic()
		{
			// Space, code 32, is 250 units wide, so at size 12 getWidthOf returns 3000.
			widths[32] = 250; widths[33] = 389; widths[34] = 555; widths[35] = 500; widths[36] = 500; widths[37] = 833; widths[38] = 778; widths[39] = 278; widths[40] = 333; widths[41] = 333; widths[42] = 500; widths[43] = 570;
			widths[44] = 250; widths[45] = 333; widths[46] = 250; widths[47] = 278; widths[48] = 500; widths[49] = 500; widths[50] = 500; widths[51] = 500; widths[52] = 500; widths[53] = 500; widths[54] = 500; widths[55] = 500;
			widths[56] = 500; widths[57] = 500; widths[58] = 333; widths[59] = 333; widths[60] = 570; widths[61] = 570; widths[62] = 570; widths[63] = 500; widths[64] = 832; widths[65] = 667; widths[66] = 667; widths[67] = 667;
			widths[68] = 722; widths[69] = 667; widths[70] = 667; widths[71] = 722; widths[72] = 778; widths[73] = 389; widths[74] = 500; widths[75] = 667; widths[76] = 611; widths[77] = 889; widths[78] = 722; widths[79] = 722;
			widths[80] = 611; widths[81] = 722; widths[82] = 667; widths[83] = 556; widths[84] = 611; widths[85] = 722; widths[86] = 667; widths[87] = 889; widths[88] = 667; widths[89] = 611; widths[90] = 611; widths[91] = 333;
			widths[92] = 278; widths[93] = 333; widths[94] = 570; widths[95] = 500; widths[96] = 333; widths[97] = 500; widths[98] = 500; widths[99] = 444; widths[100] = 500; widths[101] = 444; widths[102] = 333; widths[103] = 500;
			widths[104] = 556; widths[105] = 278; widths[106] = 278; widths[107] = 500; widths[108] = 278; widths[109] = 778; widths[110] = 556; widths[111] = 500; widths[112] = 500; widths[113] = 500; widths[114] = 389; widths[115] = 389;
			// The jump from widths[126] to widths[130] leaves 127, 128 and 129 at 0, so
			// getSupportsCodePoint reports them missing.
			widths[116] = 278; widths[117] = 556; widths[118] = 444; widths[119] = 667; widths[120] = 500; widths[121] = 444; widths[122] = 389; widths[123] = 348; widths[124] = 220; widths[125] = 348; widths[126] = 570; widths[130] = 333;
			// 141, 143 and 144 are likewise left unset.
			widths[131] = 500; widths[132] = 500; widths[133] = 1000; widths[134] = 500; widths[135] = 500; widths[136] = 333; widths[137] = 1000; widths[138] = 556; widths[139] = 333; widths[140] = 944; widths[142] = 611; widths[145] = 333;
			// 157 is left unset.
			widths[146] = 333; widths[147] = 500; widths[148] = 500; widths[149] = 350; widths[150] = 500; widths[151] = 1000; widths[152] = 333; widths[153] = 1000; widths[154] = 389; widths[155] = 333; widths[156] = 722; widths[158] = 389;
			// 160 is left unset between 159 and 161, so it too measures 0.
			widths[159] = 611; widths[161] = 389; widths[162] = 500; widths[163] = 500; widths[164] = 500; widths[165] = 500; widths[166] = 220; widths[167] = 500; widths[168] = 333; widths[169] = 747; widths[170] = 266; widths[171] = 500;
			// 173 is left unset; from 174 on, every code up to 255 has a width.
			widths[172] = 606; widths[174] = 747; widths[175] = 333; widths[176] = 400; widths[177] = 570; widths[178] = 300; widths[179] = 300; widths[180] = 333; widths[181] = 556; widths[182] = 500; widths[183] = 250; widths[184] = 333;
			widths[185] = 300; widths[186] = 300; widths[187] = 500; widths[188] = 750; widths[189] = 750; widths[190] = 750; widths[191] = 500; widths[192] = 667; widths[193] = 667; widths[194] = 667; widths[195] = 667; widths[196] = 667;
			widths[197] = 667; widths[198] = 944; widths[199] = 667; widths[200] = 667; widths[201] = 667; widths[202] = 667; widths[203] = 667; widths[204] = 389; widths[205] = 389; widths[206] = 389; widths[207] = 389; widths[208] = 722;
			widths[209] = 722; widths[210] = 722; widths[211] = 722; widths[212] = 722; widths[213] = 722; widths[214] = 722; widths[215] = 570; widths[216] = 722; widths[217] = 722; widths[218] = 722; widths[219] = 722; widths[220] = 722;
			widths[221] = 611; widths[222] = 611; widths[223] = 500; widths[224] = 500; widths[225] = 500; widths[226] = 500; widths[227] = 500; widths[228] = 500; widths[229] = 500; widths[230] = 722; widths[231] = 444; widths[232] = 444;
			widths[233] = 444; widths[234] = 444; widths[235] = 444; widths[236] = 278; widths[237] = 278; widths[238] = 278; widths[239] = 278; widths[240] = 500; widths[241] = 556; widths[242] = 500; widths[243] = 500; widths[244] = 500;
			widths[245] = 500; widths[246] = 500; widths[247] = 570; widths[248] = 500; widths[249] = 556; widths[250] = 556; widths[251] = 556; widths[252] = 556; widths[253] = 444; widths[254] = 500; widths[255] = 444;
		}

		public TimesBoldItalic()
		{
			// Runs on every construction, unlike the width table, so each instance sets its name
			// and rebuilds its kerning pairs.
			setUniqueName("TiBI");

			// Each call names an ordered left, right pair with an adjustment in the same
			// thousandths of the em as the widths; order matters, as ('A','V') is -95 here while
			// ('V','A') is -85.
			setKerningX('A', 'C', -65);
			setKerningX('A', 'G', -60);
			setKerningX('A', 'O', -50);
			setKerningX('A', 'Q', -55);
			setKerningX('A', 'T', -55);
			setKerningX('A', 'U', -50);
			setKerningX('A', 'V', -95);
			setKerningX('A', 'W', -100);
			setKerningX('A', 'Y', -70);
			setKerningX('A', '\u0092', -74);
			setKerningX('A', 'u', -30);
			setKerningX('A', 'v', -74);
			setKerningX('A', 'w', -74);
			setKerningX('A', 'y', -74);
			setKerningX('B', 'A', -25);
			setKerningX('B', 'U', -10);
			setKerningX('D', 'A', -25);
			setKerningX('D', 'V', -50);
			setKerningX('D', 'W', -40);
			setKerningX('D', 'Y', -50);
			setKerningX('F', 'A', -100);
			setKerningX('F', 'a', -95);
			// Comma and period get the same -129 after 'F', as they do after 'P' and 'V'.
			setKerningX('F', ',', -129);
			setKerningX('F', 'e', -100);
			setKerningX('F', 'i', -40);
			setKerningX('F', 'o', -70);
			setKerningX('F', '.', -129);
			setKerningX('F', 'r', -50);
			setKerningX('J', 'A', -25);
			setKerningX('J', 'a', -40);
			setKerningX('J', ',', -10);
			setKerningX('J', 'e', -40);
			setKerningX('J', 'o', -40);
			setKerningX('J', '.', -10);
			setKerningX('J', 'u', -40);
			setKerningX('K', 'O', -30);
			setKerningX('K', 'e', -25);
			setKerningX('K', 'o', -25);
			setKerningX('K', 'u', -20);
			setKerningX('K', 'y', -20);
			setKerningX('L', 'T', -18);
			setKerningX('L', 'V', -37);
			setKerningX('L', 'W', -37);
			setKerningX('L', 'Y', -37);
			setKerningX('L', '\u0092', -55);
			setKerningX('L', 'y', -37);
			setKerningX('N', 'A', -30);
			setKerningX('O', 'A', -40);
			setKerningX('O', 'T', -40);
			setKerningX('O', 'V', -50);
			setKerningX('O', 'W', -50);
			setKerningX('O', 'X', -40);
			setKerningX('O', 'Y', -50);
			setKerningX('P', 'A', -85);
			setKerningX('P', 'a', -40);
			setKerningX('P', ',', -129);
			setKerningX('P', 'e', -50);
			setKerningX('P', 'o', -55);
			setKerningX('P', '.', -129);
			setKerningX('Q', 'U', -10);
			setKerningX('R', 'O', -40);
			setKerningX('R', 'T', -30);
			setKerningX('R', 'U', -40);
			setKerningX('R', 'V', -18);
			setKerningX('R', 'W', -18);
			setKerningX('R', 'Y', -18);
			setKerningX('T', 'A', -55);
			setKerningX('T', 'O', -18);
			setKerningX('T', 'a', -92);
			setKerningX('T', ':', -74);
			setKerningX('T', ',', -92);
			setKerningX('T', 'e', -92);
			setKerningX('T', '-', -92);
			setKerningX('T', 'i', -37);
			setKerningX('T', 'o', -95);
			setKerningX('T', '.', -92);
			setKerningX('T', 'r', -37);
			setKerningX('T', ';', -74);
			setKerningX('T', 'u', -37);
			setKerningX('T', 'w', -37);
			setKerningX('T', 'y', -37);
			setKerningX('U', 'A', -45);
			setKerningX('V', 'A', -85);
			setKerningX('V', 'G', -10);
			setKerningX('V', 'O', -30);
			setKerningX('V', 'a', -111);
			setKerningX('V', ':', -74);
			setKerningX('V', ',', -129);
			setKerningX('V', 'e', -111);
			setKerningX('V', '-', -70);
			setKerningX('V', 'i', -55);
			setKerningX('V', 'o', -111);
			setKerningX('V', '.', -129);
			setKerningX('V', ';', -74);
			setKerningX('V', 'u', -55);
			setKerningX('W', 'A', -74);
			setKerningX('W', 'O', -15);
			setKerningX('W', 'a', -85);
			setKerningX('W', ':', -55);
			setKerningX('W', ',', -74);
			setKerningX('W', 'e', -90);
			setKerningX('W', '-', -50);
			setKerningX('W', 'i', -37);
			setKerningX('W', 'o', -80);
			setKerningX('W', '.', -74);
			setKerningX('W', ';', -55);
			setKerningX('W', 'u', -55);
			setKerningX('W', 'y', -55);
			setKerningX('Y', 'A', -74);
			setKerningX('Y', 'O', -25);
			setKerningX('Y', 'a', -92);
			setKerningX('Y', ':', -92);
			setKerningX('Y', ',', -92);
			setKerningX('Y', 'e', -111);
			setKerningX('Y', '-', -92);
			setKerningX('Y', 'i', -55);
			setKerningX('Y', 'o', -111);
			setKerningX('Y', '.', -74);
			setKerningX('Y', ';', -92);
			setKerningX('Y', 'u', -92);
			// From here the left characters are lowercase letters, punctuation and codes above 127
			// rather than capitals.
			setKerningX('b', 'b', -10);
			setKerningX('b', '.', -40);
			setKerningX('b', 'u', -20);
			setKerningX('c', 'h', -10);
			setKerningX('c', 'k', -10);
			setKerningX(',', '\u0094', -95);
			setKerningX(',', '\u0092', -95);
			setKerningX('e', 'b', -10);
			setKerningX('f', ',', -10);
			setKerningX('f', 'e', -10);
			setKerningX('f', 'f', -18);
			setKerningX('f', 'o', -10);
			setKerningX('f', '.', -10);
			// The only positive adjustment in this list; every other pair carries a negative
			// value.
			setKerningX('f', '\u0092', 55);
			setKerningX('k', 'e', -30);
			setKerningX('k', 'o', -10);
			setKerningX('n', 'v', -40);
			setKerningX('o', 'v', -15);
			setKerningX('o', 'w', -25);
			setKerningX('o', 'x', -10);
			setKerningX('o', 'y', -10);
			setKerningX('.', '\u0094', -95);
			setKerningX('.', '\u0092', -95);
			setKerningX('\u0091', '\u0091', -74);
			setKerningX('\u0092', 'd', -15);
			setKerningX('\u0092', '\u0092', -74);
			setKerningX('\u0092', 'r', -15);
			setKerningX('\u0092', 's', -74);
			setKerningX('\u0092', 't', -37);
			setKerningX('\u0092', 'v', -15);
			setKerningX('r', ',', -65);
			setKerningX('r', '.', -65);
			setKerningX('v', ',', -37);
			setKerningX('v', 'e', -15);
			setKerningX('v', 'o', -15);
			setKerningX('v', '.', -37);
			setKerningX('w', 'a', -10);
			setKerningX('w', ',', -37);
			setKerningX('w', 'e', -10);
			setKerningX('w', 'o', -15);
			setKerningX('w', '.', -37);
			setKerningX('x', 'e', -10);
			setKerningX('y', ',', -37);
			setKerningX('y', '.', -37);
		}

		/// <summary>
		/// Returns the same family name as TimesItalic; the bold and italic flags below, both true
		/// here, are what tell the two apart.
		/// </summary>
		public override string getWindowsName()
		{
			return "times";
		}

		public override bool getSupportsCodePoint(int code_point)
		{
			// The && chain short-circuits, so a code such as 300 fails the range test before
			// widths[300] could be read; 160 passes the range but its width is 0, so it gives
			// false.
			return (code_point >= mincharCode && code_point <= maxcharCode && widths[code_point] != 0);
		}

		public override bool getWindowsIsBold()
		{
			return true;
		}

		public override bool getWindowsIsItalic()
		{
			return true;
		}
	}
}
