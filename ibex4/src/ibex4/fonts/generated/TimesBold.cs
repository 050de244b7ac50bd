/*
 * Holds the built-in metrics for Times-Bold. A static constructor fills one width table that every
 * instance shares. Each instance's constructor runs after the LogicalStandardFont defaults, sets a
 * short unique name and registers the kerning pairs through inherited setters. getWidthOf and
 * getSupportsCodePoint both read the width table and accept only codes 32 to 255; a zero entry
 * means no glyph. The other overrides return fixed values: vertical metrics, the base font name,
 * the family name "times", bold set and italic not set.
 */
namespace ibex4.fonts.generated
{
	/// <summary>
	/// Built-in metrics for the standard "Times-Bold" base font: widths by code page 1252 code and the kerning pairs
	/// of the unaccented characters, from the font's AFM metrics.
	/// </summary>
	internal class TimesBold : LogicalStandardFont
	{
		/// <summary>
		/// Codes below 32 are rejected by both lookups even though the table has slots for them.
		/// </summary>
		static int mincharCode = 32;
		/// <summary>
		/// Equals the last index of the 256-entry table, so the range test keeps every lookup in
		/// bounds.
		/// </summary>
		static int maxcharCode = 255;
		public static int ASCENDER = 683;
		/// <summary>
		/// Negative, because it measures below the baseline. getDescender returns it unchanged.
		/// </summary>
		public static int DESCENDER = -217;
		public static int XHEIGHT = 461;
		public static int CAPHEIGHT = 676;
		/// <summary>
		/// One slot per single-byte code. It is filled once and shared by all instances, and a 0
		/// slot marks a code with no glyph.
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
		/// Multiplies the stored width by size and truncates toward zero. 'W' (87) holds 1000, so
		/// size 12 gives 12000, and 'i' (105) at 278 with size 0.5 gives 139. glyphIndex is not
		/// read. Codes outside 32–255, and in-range codes whose slot is 0, return 0.
		/// </summary>
		public override int getWidthOf(int ch, int glyphIndex, float size)
		{
			if (ch < mincharCode || ch > maxcharCode)
			{
				return 0;
			}
			return (int)(widths[ch] * size);
		}

		public override string getBaseFont()
		{
			return "Times-Bold";
		}

		/// <summary>
		/// Widths by code page 1252 code; codes never set stay 0 and count as unsupported.
		/// </summary>
		static TimesBold()
		{
			// C# runs the static constructor once, before the first instance or static member use.
			// Codes 127–129, 141, 143, 144, 157, 160 and 173 are never assigned and keep 0, which
			// is the same set of gaps as in HelveticaBoldOblique.
			widths[32] = 250; widths[33] = 333; widths[34] = 555; widths[35] = 500; widths[36] = 500; widths[37] = 1000; widths[38] = 833; widths[39] = 278; widths[40] = 333; widths[41] = 333; widths[42] = 500; widths[43] = 570;
			widths[44] = 250; widths[45] = 333; widths[46] = 250; widths[47] = 278; widths[48] = 500; widths[49] = 500; widths[50] = 500; widths[51] = 500; widths[52] = 500; widths[53] = 500; widths[54] = 500; widths[55] = 500;
			widths[56] = 500; widths[57] = 500; widths[58] = 333; widths[59] = 333; widths[60] = 570; widths[61] = 570; widths[62] = 570; widths[63] = 500; widths[64] = 930; widths[65] = 722; widths[66] = 667; widths[67] = 722;
			widths[68] = 722; widths[69] = 667; widths[70] = 611; widths[71] = 778; widths[72] = 778; widths[73] = 389; widths[74] = 500; widths[75] = 778; widths[76] = 667; widths[77] = 944; widths[78] = 722; widths[79] = 778;
			widths[80] = 611; widths[81] = 778; widths[82] = 722; widths[83] = 556; widths[84] = 667; widths[85] = 722; widths[86] = 722; widths[87] = 1000; widths[88] = 722; widths[89] = 722; widths[90] = 667; widths[91] = 333;
			widths[92] = 278; widths[93] = 333; widths[94] = 581; widths[95] = 500; widths[96] = 333; widths[97] = 500; widths[98] = 556; widths[99] = 444; widths[100] = 556; widths[101] = 444; widths[102] = 333; widths[103] = 500;
			widths[104] = 556; widths[105] = 278; widths[106] = 333; widths[107] = 556; widths[108] = 278; widths[109] = 833; widths[110] = 556; widths[111] = 500; widths[112] = 556; widths[113] = 556; widths[114] = 444; widths[115] = 389;
			// After 126 the assignments jump to 130, which leaves 127–129 at 0.
			widths[116] = 333; widths[117] = 556; widths[118] = 500; widths[119] = 722; widths[120] = 500; widths[121] = 500; widths[122] = 444; widths[123] = 394; widths[124] = 220; widths[125] = 394; widths[126] = 520; widths[130] = 333;
			widths[131] = 500; widths[132] = 500; widths[133] = 1000; widths[134] = 500; widths[135] = 500; widths[136] = 333; widths[137] = 1000; widths[138] = 556; widths[139] = 333; widths[140] = 1000; widths[142] = 667; widths[145] = 333;
			widths[146] = 333; widths[147] = 500; widths[148] = 500; widths[149] = 350; widths[150] = 500; widths[151] = 1000; widths[152] = 333; widths[153] = 1000; widths[154] = 389; widths[155] = 333; widths[156] = 722; widths[158] = 444;
			widths[159] = 722; widths[161] = 333; widths[162] = 500; widths[163] = 500; widths[164] = 500; widths[165] = 500; widths[166] = 220; widths[167] = 500; widths[168] = 333; widths[169] = 747; widths[170] = 300; widths[171] = 500;
			widths[172] = 570; widths[174] = 747; widths[175] = 333; widths[176] = 400; widths[177] = 570; widths[178] = 300; widths[179] = 300; widths[180] = 333; widths[181] = 556; widths[182] = 540; widths[183] = 250; widths[184] = 333;
			widths[185] = 300; widths[186] = 330; widths[187] = 500; widths[188] = 750; widths[189] = 750; widths[190] = 750; widths[191] = 500; widths[192] = 722; widths[193] = 722; widths[194] = 722; widths[195] = 722; widths[196] = 722;
			widths[197] = 722; widths[198] = 1000; widths[199] = 722; widths[200] = 667; widths[201] = 667; widths[202] = 667; widths[203] = 667; widths[204] = 389; widths[205] = 389; widths[206] = 389; widths[207] = 389; widths[208] = 722;
			widths[209] = 722; widths[210] = 778; widths[211] = 778; widths[212] = 778; widths[213] = 778; widths[214] = 778; widths[215] = 570; widths[216] = 778; widths[217] = 722; widths[218] = 722; widths[219] = 722; widths[220] = 722;
			widths[221] = 722; widths[222] = 611; widths[223] = 556; widths[224] = 500; widths[225] = 500; widths[226] = 500; widths[227] = 500; widths[228] = 500; widths[229] = 500; widths[230] = 722; widths[231] = 444; widths[232] = 444;
			widths[233] = 444; widths[234] = 444; widths[235] = 444; widths[236] = 278; widths[237] = 278; widths[238] = 278; widths[239] = 278; widths[240] = 500; widths[241] = 556; widths[242] = 500; widths[243] = 500; widths[244] = 500;
			widths[245] = 500; widths[246] = 500; widths[247] = 570; widths[248] = 500; widths[249] = 556; widths[250] = 556; widths[251] = 556; widths[252] = 556; widths[253] = 500; widths[254] = 556; widths[255] = 500;
		}

		/// <summary>
		/// The LogicalStandardFont constructor has already set the default underline, overline,
		/// strikeout and script values. This body sets the name and then registers the kerning
		/// pairs, and it repeats these calls for every new instance.
		/// </summary>
		public TimesBold()
		{
			setUniqueName("TiBo");

			// Each call registers one ordered pair, left character first. Order matters: 'A' then
			// 'V' is -145 here, while 'V' then 'A' further down is -135.
			setKerningX('A', 'C', -55);
			setKerningX('A', 'G', -55);
			setKerningX('A', 'O', -45);
			setKerningX('A', 'Q', -45);
			setKerningX('A', 'T', -95);
			setKerningX('A', 'U', -50);
			setKerningX('A', 'V', -145);
			setKerningX('A', 'W', -130);
			setKerningX('A', 'Y', -100);
			setKerningX('A', 'p', -25);
			setKerningX('A', '\u0092', -74);
			setKerningX('A', 'u', -50);
			setKerningX('A', 'v', -100);
			setKerningX('A', 'w', -90);
			setKerningX('A', 'y', -74);
			setKerningX('B', 'A', -30);
			setKerningX('B', 'U', -10);
			setKerningX('D', 'A', -35);
			setKerningX('D', 'V', -40);
			setKerningX('D', 'W', -40);
			setKerningX('D', 'Y', -40);
			setKerningX('D', '.', -20);
			setKerningX('F', 'A', -90);
			setKerningX('F', 'a', -25);
			setKerningX('F', ',', -92);
			setKerningX('F', 'e', -25);
			setKerningX('F', 'o', -25);
			setKerningX('F', '.', -110);
			setKerningX('J', 'A', -30);
			setKerningX('J', 'a', -15);
			setKerningX('J', 'e', -15);
			setKerningX('J', 'o', -15);
			setKerningX('J', '.', -20);
			setKerningX('J', 'u', -15);
			setKerningX('K', 'O', -30);
			setKerningX('K', 'e', -25);
			setKerningX('K', 'o', -25);
			setKerningX('K', 'u', -15);
			setKerningX('K', 'y', -45);
			setKerningX('L', 'T', -92);
			setKerningX('L', 'V', -92);
			setKerningX('L', 'W', -92);
			setKerningX('L', 'Y', -92);
			// Codes 148 and 146 after 'L' get different values here (-20 and -110), whereas
			// HelveticaBoldOblique gives both -140.
			setKerningX('L', '\u0094', -20);
			setKerningX('L', '\u0092', -110);
			setKerningX('L', 'y', -55);
			setKerningX('N', 'A', -20);
			setKerningX('O', 'A', -40);
			setKerningX('O', 'T', -40);
			setKerningX('O', 'V', -50);
			setKerningX('O', 'W', -50);
			setKerningX('O', 'X', -40);
			setKerningX('O', 'Y', -50);
			setKerningX('P', 'A', -74);
			setKerningX('P', 'a', -10);
			setKerningX('P', ',', -92);
			setKerningX('P', 'e', -20);
			setKerningX('P', 'o', -20);
			setKerningX('P', '.', -110);
			setKerningX('Q', 'U', -10);
			setKerningX('Q', '.', -20);
			setKerningX('R', 'O', -30);
			setKerningX('R', 'T', -40);
			setKerningX('R', 'U', -30);
			setKerningX('R', 'V', -55);
			setKerningX('R', 'W', -35);
			setKerningX('R', 'Y', -35);
			setKerningX('T', 'A', -90);
			// 'O' after 'T' gets only -18, much smaller than the -92 of most lowercase letters
			// after 'T'.
			setKerningX('T', 'O', -18);
			setKerningX('T', 'a', -92);
			setKerningX('T', ':', -74);
			setKerningX('T', ',', -74);
			setKerningX('T', 'e', -92);
			setKerningX('T', '-', -92);
			setKerningX('T', 'i', -18);
			setKerningX('T', 'o', -92);
			setKerningX('T', '.', -90);
			setKerningX('T', 'r', -74);
			setKerningX('T', ';', -74);
			setKerningX('T', 'u', -92);
			setKerningX('T', 'w', -74);
			setKerningX('T', 'y', -34);
			setKerningX('U', 'A', -60);
			setKerningX('U', ',', -50);
			setKerningX('U', '.', -50);
			setKerningX('V', 'A', -135);
			setKerningX('V', 'G', -30);
			setKerningX('V', 'O', -45);
			setKerningX('V', 'a', -92);
			setKerningX('V', ':', -92);
			setKerningX('V', ',', -129);
			setKerningX('V', 'e', -100);
			setKerningX('V', '-', -74);
			setKerningX('V', 'i', -37);
			setKerningX('V', 'o', -100);
			setKerningX('V', '.', -145);
			setKerningX('V', ';', -92);
			setKerningX('V', 'u', -92);
			setKerningX('W', 'A', -120);
			setKerningX('W', 'O', -10);
			setKerningX('W', 'a', -65);
			setKerningX('W', ':', -55);
			setKerningX('W', ',', -92);
			setKerningX('W', 'e', -65);
			setKerningX('W', '-', -37);
			setKerningX('W', 'i', -18);
			setKerningX('W', 'o', -75);
			setKerningX('W', '.', -92);
			setKerningX('W', ';', -55);
			setKerningX('W', 'u', -50);
			setKerningX('W', 'y', -60);
			setKerningX('Y', 'A', -110);
			setKerningX('Y', 'O', -35);
			setKerningX('Y', 'a', -85);
			setKerningX('Y', ':', -92);
			setKerningX('Y', ',', -92);
			setKerningX('Y', 'e', -111);
			setKerningX('Y', '-', -92);
			setKerningX('Y', 'i', -37);
			setKerningX('Y', 'o', -111);
			setKerningX('Y', '.', -92);
			setKerningX('Y', ';', -92);
			setKerningX('Y', 'u', -92);
			setKerningX('a', 'v', -25);
			setKerningX('b', 'b', -10);
			setKerningX('b', '.', -40);
			setKerningX('b', 'u', -20);
			setKerningX('b', 'v', -15);
			setKerningX(',', '\u0094', -45);
			setKerningX(',', '\u0092', -55);
			setKerningX('d', 'w', -15);
			setKerningX('e', 'v', -15);
			setKerningX('f', ',', -15);
			setKerningX('f', 'i', -25);
			setKerningX('f', 'o', -25);
			setKerningX('f', '.', -15);
			// After 'f', codes 148 and 146 get positive values (+50 and +55), the opposite sign of
			// the other 'f' pairs.
			setKerningX('f', '\u0094', 50);
			setKerningX('f', '\u0092', 55);
			setKerningX('g', '.', -15);
			setKerningX('h', 'y', -15);
			setKerningX('i', 'v', -10);
			setKerningX('k', 'e', -10);
			setKerningX('k', 'o', -15);
			setKerningX('k', 'y', -15);
			setKerningX('n', 'v', -40);
			setKerningX('o', 'v', -10);
			setKerningX('o', 'w', -10);
			setKerningX('.', '\u0094', -55);
			setKerningX('.', '\u0092', -55);
			// Codes 147 and 145 as the left character pair with 'A' at -10 each.
			setKerningX('\u0093', 'A', -10);
			setKerningX('\u0091', 'A', -10);
			// Doubled pairs, code 145 after 145 and 146 after 146, each get -63.
			setKerningX('\u0091', '\u0091', -63);
			setKerningX('\u0092', 'd', -20);
			setKerningX('\u0092', '\u0092', -63);
			setKerningX('\u0092', 'r', -20);
			setKerningX('\u0092', 's', -37);
			setKerningX('\u0092', 'v', -20);
			// Every 'r' pair in this font is negative, ranging from -10 to -100 (the period).
			setKerningX('r', 'c', -18);
			setKerningX('r', ',', -92);
			setKerningX('r', 'e', -18);
			setKerningX('r', 'g', -10);
			setKerningX('r', '-', -37);
			setKerningX('r', 'n', -15);
			setKerningX('r', 'o', -18);
			setKerningX('r', 'p', -10);
			setKerningX('r', '.', -100);
			setKerningX('r', 'q', -18);
			setKerningX('r', 'v', -10);
			setKerningX('v', 'a', -10);
			setKerningX('v', ',', -55);
			setKerningX('v', 'e', -10);
			setKerningX('v', 'o', -10);
			setKerningX('v', '.', -70);
			setKerningX('w', ',', -55);
			setKerningX('w', 'o', -10);
			setKerningX('w', '.', -70);
			setKerningX('y', ',', -55);
			setKerningX('y', 'e', -10);
			setKerningX('y', 'o', -25);
			setKerningX('y', '.', -70);
		}

		/// <summary>
		/// Returns the family name only. Bold is signalled by getWindowsIsBold returning true and
		/// getWindowsIsItalic returning false.
		/// </summary>
		public override string getWindowsName()
		{
			return "times";
		}

		/// <summary>
		/// The &amp;&amp; chain tests the range before indexing, so 300 returns false without an
		/// index error. 65 gives true, and 128 gives false because its slot is 0.
		/// </summary>
		public override bool getSupportsCodePoint(int code_point)
		{
			return (code_point >= mincharCode && code_point <= maxcharCode && widths[code_point] != 0);
		}

		public override bool getWindowsIsBold()
		{
			return true;
		}

		public override bool getWindowsIsItalic()
		{
			return false;
		}
	}
}
