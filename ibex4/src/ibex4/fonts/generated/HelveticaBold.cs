/*
 * Supplies the bold weight's metrics in the same shape as the regular Helvetica class. A static
 * width table is filled once by the static constructor and shared across instances, and each
 * constructor call registers kerning pairs through the base class. getWidthOf multiplies a stored
 * width by the size, and getSupportsCodePoint treats zero widths as missing. The Windows name
 * matches the regular font, while getWindowsIsBold returns true. Ascender, descender and cap
 * height equal the regular font's; only the x-height and the width and kerning values differ.
 */
namespace ibex4.fonts.generated
{
	/// <summary>
	/// Built-in metrics for the standard "Helvetica-Bold" base font: widths by code page 1252 code and the kerning pairs
	/// of the unaccented characters, from the font's AFM metrics.
	/// </summary>
	internal class HelveticaBold : LogicalStandardFont
	{
		/// <summary>
		/// The range 32 to 255 keeps every index inside the 256-slot array; both range-checking
		/// methods rely on it.
		/// </summary>
		static int mincharCode = 32;
		static int maxcharCode = 255;
		public static int ASCENDER = 718;
		public static int DESCENDER = -207;
		/// <summary>
		/// Higher than the regular font's 523; the other three vertical metrics match it. All are
		/// in units where 1000 equals the font size.
		/// </summary>
		public static int XHEIGHT = 532;
		public static int CAPHEIGHT = 718;
		/// <summary>
		/// Shared by all instances; slots left unset stay 0 and mark codes as unsupported.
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
		/// Scales the stored width and truncates it. 'A' (code 65, width 722) at size 10 gives
		/// 7220, against 6670 in the regular font, and at size 0.5 it gives 361. Codes that are out
		/// of range or were never set return 0.
		/// </summary>
		public override int getWidthOf(int ch, int glyphIndex, float size)
		{
			// Guards the array index against negatives and against any character above the
			// single-byte range.
			if (ch < mincharCode || ch > maxcharCode)
			{
				return 0;
			}
			return (int)(widths[ch] * size);
		}

		public override string getBaseFont()
		{
			return "Helvetica-Bold";
		}

		/// <summary>
		/// Widths by code page 1252 code; codes never set stay 0 and count as unsupported.
		/// </summary>
		static HelveticaBold()
		{
			// The same nine codes as in the regular font are left unset: 127, 128, 129, 141, 143,
			// 144, 157, 160 and 173. Many bold widths are larger; for example, 'b' is 611 here and
			// 556 in the regular font.
			widths[32] = 278; widths[33] = 333; widths[34] = 474; widths[35] = 556; widths[36] = 556; widths[37] = 889; widths[38] = 722; widths[39] = 238; widths[40] = 333; widths[41] = 333; widths[42] = 389; widths[43] = 584;
			widths[44] = 278; widths[45] = 333; widths[46] = 278; widths[47] = 278; widths[48] = 556; widths[49] = 556; widths[50] = 556; widths[51] = 556; widths[52] = 556; widths[53] = 556; widths[54] = 556; widths[55] = 556;
			widths[56] = 556; widths[57] = 556; widths[58] = 333; widths[59] = 333; widths[60] = 584; widths[61] = 584; widths[62] = 584; widths[63] = 611; widths[64] = 975; widths[65] = 722; widths[66] = 722; widths[67] = 722;
			widths[68] = 722; widths[69] = 667; widths[70] = 611; widths[71] = 778; widths[72] = 722; widths[73] = 278; widths[74] = 556; widths[75] = 722; widths[76] = 611; widths[77] = 833; widths[78] = 722; widths[79] = 778;
			widths[80] = 667; widths[81] = 778; widths[82] = 722; widths[83] = 667; widths[84] = 611; widths[85] = 722; widths[86] = 667; widths[87] = 944; widths[88] = 667; widths[89] = 667; widths[90] = 611; widths[91] = 333;
			widths[92] = 278; widths[93] = 333; widths[94] = 584; widths[95] = 556; widths[96] = 333; widths[97] = 556; widths[98] = 611; widths[99] = 556; widths[100] = 611; widths[101] = 556; widths[102] = 333; widths[103] = 611;
			widths[104] = 611; widths[105] = 278; widths[106] = 278; widths[107] = 556; widths[108] = 278; widths[109] = 889; widths[110] = 611; widths[111] = 611; widths[112] = 611; widths[113] = 611; widths[114] = 389; widths[115] = 556;
			widths[116] = 333; widths[117] = 611; widths[118] = 556; widths[119] = 778; widths[120] = 556; widths[121] = 556; widths[122] = 500; widths[123] = 389; widths[124] = 280; widths[125] = 389; widths[126] = 584; widths[130] = 278;
			widths[131] = 556; widths[132] = 500; widths[133] = 1000; widths[134] = 556; widths[135] = 556; widths[136] = 333; widths[137] = 1000; widths[138] = 667; widths[139] = 333; widths[140] = 1000; widths[142] = 611; widths[145] = 278;
			widths[146] = 278; widths[147] = 500; widths[148] = 500; widths[149] = 350; widths[150] = 556; widths[151] = 1000; widths[152] = 333; widths[153] = 1000; widths[154] = 556; widths[155] = 333; widths[156] = 944; widths[158] = 500;
			widths[159] = 667; widths[161] = 333; widths[162] = 556; widths[163] = 556; widths[164] = 556; widths[165] = 556; widths[166] = 280; widths[167] = 556; widths[168] = 333; widths[169] = 737; widths[170] = 370; widths[171] = 556;
			widths[172] = 584; widths[174] = 737; widths[175] = 333; widths[176] = 400; widths[177] = 584; widths[178] = 333; widths[179] = 333; widths[180] = 333; widths[181] = 611; widths[182] = 556; widths[183] = 278; widths[184] = 333;
			widths[185] = 333; widths[186] = 365; widths[187] = 556; widths[188] = 834; widths[189] = 834; widths[190] = 834; widths[191] = 611; widths[192] = 722; widths[193] = 722; widths[194] = 722; widths[195] = 722; widths[196] = 722;
			widths[197] = 722; widths[198] = 1000; widths[199] = 722; widths[200] = 667; widths[201] = 667; widths[202] = 667; widths[203] = 667; widths[204] = 278; widths[205] = 278; widths[206] = 278; widths[207] = 278; widths[208] = 722;
			widths[209] = 722; widths[210] = 778; widths[211] = 778; widths[212] = 778; widths[213] = 778; widths[214] = 778; widths[215] = 584; widths[216] = 778; widths[217] = 722; widths[218] = 722; widths[219] = 722; widths[220] = 722;
			widths[221] = 667; widths[222] = 667; widths[223] = 611; widths[224] = 556; widths[225] = 556; widths[226] = 556; widths[227] = 556; widths[228] = 556; widths[229] = 556; widths[230] = 889; widths[231] = 556; widths[232] = 556;
			widths[233] = 556; widths[234] = 556; widths[235] = 556; widths[236] = 278; widths[237] = 278; widths[238] = 278; widths[239] = 278; widths[240] = 611; widths[241] = 611; widths[242] = 611; widths[243] = 611; widths[244] = 611;
			widths[245] = 611; widths[246] = 611; widths[247] = 584; widths[248] = 611; widths[249] = 611; widths[250] = 611; widths[251] = 611; widths[252] = 611; widths[253] = 556; widths[254] = 611; widths[255] = 556;
		}

		/// <summary>
		/// Runs for each instance after the static constructor. Every construction registers the
		/// whole kerning list again, while the widths stay as they were set once.
		/// </summary>
		public HelveticaBold()
		{
			// A short name distinct from the regular font's "Helv".
			setUniqueName("HeBo");

			// The arguments are left code, right code and a signed adjustment in width units,
			// where negative means tighter by the usual AFM sign convention. The bold list has
			// different pairs: 'B' before 'A' (-30) appears only here, while 'B' before ','
			// appears only in the regular font.
			setKerningX('A', 'C', -40);
			setKerningX('A', 'G', -50);
			setKerningX('A', 'O', -40);
			setKerningX('A', 'Q', -40);
			setKerningX('A', 'T', -90);
			setKerningX('A', 'U', -50);
			setKerningX('A', 'V', -80);
			setKerningX('A', 'W', -60);
			setKerningX('A', 'Y', -110);
			setKerningX('A', 'u', -30);
			setKerningX('A', 'v', -40);
			setKerningX('A', 'w', -30);
			setKerningX('A', 'y', -30);
			setKerningX('B', 'A', -30);
			setKerningX('B', 'U', -10);
			setKerningX('D', 'A', -40);
			setKerningX('D', 'V', -40);
			setKerningX('D', 'W', -40);
			setKerningX('D', 'Y', -70);
			setKerningX('D', ',', -30);
			setKerningX('D', '.', -30);
			setKerningX('F', 'A', -80);
			setKerningX('F', 'a', -20);
			setKerningX('F', ',', -100);
			setKerningX('F', '.', -100);
			setKerningX('J', 'A', -20);
			setKerningX('J', ',', -20);
			setKerningX('J', '.', -20);
			setKerningX('J', 'u', -20);
			setKerningX('K', 'O', -30);
			setKerningX('K', 'e', -15);
			setKerningX('K', 'o', -35);
			setKerningX('K', 'u', -30);
			setKerningX('K', 'y', -40);
			setKerningX('L', 'T', -90);
			setKerningX('L', 'V', -110);
			setKerningX('L', 'W', -80);
			setKerningX('L', 'Y', -120);
			setKerningX('L', '\u0094', -140);
			setKerningX('L', '\u0092', -140);
			setKerningX('L', 'y', -30);
			setKerningX('O', 'A', -50);
			setKerningX('O', 'T', -40);
			setKerningX('O', 'V', -50);
			setKerningX('O', 'W', -50);
			setKerningX('O', 'X', -50);
			setKerningX('O', 'Y', -70);
			setKerningX('O', ',', -40);
			setKerningX('O', '.', -40);
			setKerningX('P', 'A', -100);
			setKerningX('P', 'a', -30);
			setKerningX('P', ',', -120);
			setKerningX('P', 'e', -30);
			setKerningX('P', 'o', -40);
			setKerningX('P', '.', -120);
			setKerningX('Q', 'U', -10);
			// Positive: 'Q' before a comma or period is spaced wider here, and the regular font
			// has no such pair.
			setKerningX('Q', ',', 20);
			setKerningX('Q', '.', 20);
			setKerningX('R', 'O', -20);
			setKerningX('R', 'T', -20);
			setKerningX('R', 'U', -20);
			setKerningX('R', 'V', -50);
			setKerningX('R', 'W', -40);
			setKerningX('R', 'Y', -50);
			setKerningX('T', 'A', -90);
			setKerningX('T', 'O', -40);
			setKerningX('T', 'a', -80);
			setKerningX('T', ':', -40);
			setKerningX('T', ',', -80);
			setKerningX('T', 'e', -60);
			setKerningX('T', '-', -120);
			setKerningX('T', 'o', -80);
			setKerningX('T', '.', -80);
			setKerningX('T', 'r', -80);
			setKerningX('T', ';', -40);
			setKerningX('T', 'u', -90);
			setKerningX('T', 'w', -60);
			setKerningX('T', 'y', -60);
			setKerningX('U', 'A', -50);
			setKerningX('U', ',', -30);
			setKerningX('U', '.', -30);
			setKerningX('V', 'A', -80);
			setKerningX('V', 'G', -50);
			setKerningX('V', 'O', -50);
			setKerningX('V', 'a', -60);
			setKerningX('V', ':', -40);
			setKerningX('V', ',', -120);
			setKerningX('V', 'e', -50);
			setKerningX('V', '-', -80);
			setKerningX('V', 'o', -90);
			setKerningX('V', '.', -120);
			setKerningX('V', ';', -40);
			setKerningX('V', 'u', -60);
			setKerningX('W', 'A', -60);
			setKerningX('W', 'O', -20);
			setKerningX('W', 'a', -40);
			setKerningX('W', ':', -10);
			setKerningX('W', ',', -80);
			setKerningX('W', 'e', -35);
			setKerningX('W', '-', -40);
			setKerningX('W', 'o', -60);
			setKerningX('W', '.', -80);
			setKerningX('W', ';', -10);
			setKerningX('W', 'u', -45);
			setKerningX('W', 'y', -20);
			setKerningX('Y', 'A', -110);
			setKerningX('Y', 'O', -70);
			setKerningX('Y', 'a', -90);
			setKerningX('Y', ':', -50);
			setKerningX('Y', ',', -100);
			setKerningX('Y', 'e', -80);
			setKerningX('Y', 'o', -100);
			setKerningX('Y', '.', -100);
			setKerningX('Y', ';', -50);
			setKerningX('Y', 'u', -100);
			setKerningX('a', 'g', -10);
			setKerningX('a', 'v', -15);
			setKerningX('a', 'w', -15);
			setKerningX('a', 'y', -20);
			setKerningX('b', 'l', -10);
			setKerningX('b', 'u', -20);
			setKerningX('b', 'v', -20);
			setKerningX('b', 'y', -20);
			setKerningX('c', 'h', -10);
			setKerningX('c', 'k', -20);
			setKerningX('c', 'l', -20);
			setKerningX('c', 'y', -10);
			setKerningX(',', '\u0094', -120);
			setKerningX(',', '\u0092', -120);
			setKerningX('d', 'd', -10);
			setKerningX('d', 'v', -15);
			setKerningX('d', 'w', -15);
			setKerningX('d', 'y', -15);
			// Also positive, unlike the regular font's -15 for the same pairs, so 'e' before ','
			// and '.' is loosened rather than tightened.
			setKerningX('e', ',', 10);
			setKerningX('e', '.', 20);
			setKerningX('e', 'v', -15);
			setKerningX('e', 'w', -15);
			setKerningX('e', 'x', -15);
			setKerningX('e', 'y', -15);
			setKerningX('f', ',', -10);
			setKerningX('f', 'e', -10);
			setKerningX('f', 'o', -20);
			setKerningX('f', '.', -10);
			setKerningX('f', '\u0094', 30);
			setKerningX('f', '\u0092', 30);
			setKerningX('g', 'e', 10);
			setKerningX('g', 'g', -10);
			setKerningX('h', 'y', -20);
			setKerningX('k', 'o', -15);
			setKerningX('l', 'w', -15);
			setKerningX('l', 'y', -15);
			setKerningX('m', 'u', -20);
			setKerningX('m', 'y', -30);
			setKerningX('n', 'u', -10);
			setKerningX('n', 'v', -40);
			setKerningX('n', 'y', -20);
			setKerningX('o', 'v', -20);
			setKerningX('o', 'w', -15);
			setKerningX('o', 'x', -30);
			setKerningX('o', 'y', -20);
			setKerningX('p', 'y', -15);
			setKerningX('.', '\u0094', -120);
			setKerningX('.', '\u0092', -120);
			// Code 145 (quoteleft) doubled, and code 146 doubled below, both use -46 here against
			// -57 in the regular font.
			setKerningX('\u0091', '\u0091', -46);
			setKerningX('\u0092', 'd', -80);
			setKerningX('\u0092', 'l', -20);
			setKerningX('\u0092', '\u0092', -46);
			setKerningX('\u0092', 'r', -40);
			setKerningX('\u0092', 's', -60);
			setKerningX('\u0092', 'v', -20);
			setKerningX('r', 'c', -20);
			setKerningX('r', ',', -60);
			setKerningX('r', 'd', -20);
			setKerningX('r', 'g', -15);
			setKerningX('r', '-', -20);
			setKerningX('r', 'o', -20);
			setKerningX('r', '.', -60);
			setKerningX('r', 'q', -20);
			setKerningX('r', 's', -15);
			// Only the 'r' pairs before 't', 'v' and 'y' are positive; every other 'r' pair here
			// tightens.
			setKerningX('r', 't', 20);
			setKerningX('r', 'v', 10);
			setKerningX('r', 'y', 10);
			setKerningX('s', 'w', -15);
			setKerningX('v', 'a', -20);
			setKerningX('v', ',', -80);
			setKerningX('v', 'o', -30);
			setKerningX('v', '.', -80);
			setKerningX('w', ',', -40);
			setKerningX('w', 'o', -20);
			setKerningX('w', '.', -40);
			setKerningX('x', 'e', -10);
			setKerningX('y', 'a', -30);
			setKerningX('y', ',', -80);
			setKerningX('y', 'e', -10);
			setKerningX('y', 'o', -25);
			setKerningX('y', '.', -80);
			setKerningX('z', 'e', 10);
		}

		/// <summary>
		/// Same Windows name as the regular font; getWindowsIsBold below is what sets this one
		/// apart.
		/// </summary>
		public override string getWindowsName()
		{
			return "helvetica";
		}

		/// <summary>
		/// The range test runs first, so widths is indexed only for 32 to 255. A code such as 173
		/// passes the range but fails on its zero width.
		/// </summary>
		public override bool getSupportsCodePoint(int code_point)
		{
			return (code_point >= mincharCode && code_point <= maxcharCode && widths[code_point] != 0);
		}

		/// <summary>
		/// True here and false in the regular class; italic is false for both.
		/// </summary>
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
