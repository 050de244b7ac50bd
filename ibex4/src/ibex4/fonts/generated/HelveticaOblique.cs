////////////////////////////////////////////////////////////////////////
// This file is auto generated.  Do not edit.
////////////////////////////////////////////////////////////////////////
using System;

namespace ibex4.fonts.generated
{
	class HelveticaOblique : LogicalStandardFont
	{

		static int mincharCode = 32;
		static int maxcharCode = 255;

		public static int ASCENDER = 718;
		public static int DESCENDER = -207;
		public static int XHEIGHT = 523;
		public static int CAPHEIGHT = 718;

		//
		// INTEGER array for widths.
		//
		//	Index	Corresponding character
		//	..................
		//	00-31	(no glyphs; undefined for control characters)
		//	32-255	Code Page 1252 characters
		//
		static int[]	widths = new int [256];

		static HelveticaOblique()
		{
			widths[32] = 278;
			widths[33] = 278;
			widths[34] = 355;
			widths[35] = 556;
			widths[36] = 556;
			widths[37] = 889;
			widths[38] = 667;
			widths[146] = 222;
			widths[40] = 333;
			widths[41] = 333;
			widths[42] = 389;
			widths[43] = 584;
			widths[44] = 278;
			widths[45] = 333;
			widths[46] = 278;
			widths[47] = 278;
			widths[48] = 556;
			widths[49] = 556;
			widths[50] = 556;
			widths[51] = 556;
			widths[52] = 556;
			widths[53] = 556;
			widths[54] = 556;
			widths[55] = 556;
			widths[56] = 556;
			widths[57] = 556;
			widths[58] = 278;
			widths[59] = 278;
			widths[60] = 584;
			widths[61] = 584;
			widths[62] = 584;
			widths[63] = 556;
			widths[64] = 1015;
			widths[65] = 667;
			widths[66] = 667;
			widths[67] = 722;
			widths[68] = 722;
			widths[69] = 667;
			widths[70] = 611;
			widths[71] = 778;
			widths[72] = 722;
			widths[73] = 278;
			widths[74] = 500;
			widths[75] = 667;
			widths[76] = 556;
			widths[77] = 833;
			widths[78] = 722;
			widths[79] = 778;
			widths[80] = 667;
			widths[81] = 778;
			widths[82] = 722;
			widths[83] = 667;
			widths[84] = 611;
			widths[85] = 722;
			widths[86] = 667;
			widths[87] = 944;
			widths[88] = 667;
			widths[89] = 667;
			widths[90] = 611;
			widths[91] = 278;
			widths[92] = 278;
			widths[93] = 278;
			widths[94] = 469;
			widths[95] = 556;
			widths[145] = 222;
			widths[97] = 556;
			widths[98] = 556;
			widths[99] = 500;
			widths[100] = 556;
			widths[101] = 556;
			widths[102] = 278;
			widths[103] = 556;
			widths[104] = 556;
			widths[105] = 222;
			widths[106] = 222;
			widths[107] = 500;
			widths[108] = 222;
			widths[109] = 833;
			widths[110] = 556;
			widths[111] = 556;
			widths[112] = 556;
			widths[113] = 556;
			widths[114] = 333;
			widths[115] = 500;
			widths[116] = 278;
			widths[117] = 556;
			widths[118] = 500;
			widths[119] = 722;
			widths[120] = 500;
			widths[121] = 500;
			widths[122] = 500;
			widths[123] = 334;
			widths[124] = 260;
			widths[125] = 334;
			widths[126] = 584;
			widths[161] = 333;
			widths[162] = 556;
			widths[163] = 556;
			widths[165] = 556;
			widths[131] = 556;
			widths[167] = 556;
			widths[164] = 556;
			widths[39] = 191;
			widths[147] = 333;
			widths[171] = 556;
			widths[139] = 333;
			widths[155] = 333;
			widths[150] = 556;
			widths[134] = 556;
			widths[135] = 556;
			widths[183] = 278;
			widths[182] = 537;
			widths[149] = 350;
			widths[130] = 222;
			widths[132] = 333;
			widths[148] = 333;
			widths[187] = 556;
			widths[133] = 1000;
			widths[137] = 1000;
			widths[191] = 611;
			widths[96] = 333;
			widths[180] = 333;
			widths[136] = 333;
			widths[152] = 333;
			widths[175] = 333;
			widths[168] = 333;
			widths[176] = 333;
			widths[184] = 333;
			widths[151] = 1000;
			widths[198] = 1000;
			widths[170] = 370;
			widths[216] = 778;
			widths[140] = 1000;
			widths[186] = 365;
			widths[230] = 889;
			widths[248] = 611;
			widths[156] = 944;
			widths[223] = 611;
			widths[142] = 611;
			widths[231] = 500;
			widths[255] = 500;
			widths[227] = 556;
			widths[238] = 278;
			widths[179] = 333;
			widths[234] = 556;
			widths[254] = 556;
			widths[232] = 556;
			widths[178] = 333;
			widths[233] = 556;
			widths[245] = 556;
			widths[193] = 667;
			widths[244] = 556;
			widths[253] = 500;
			widths[252] = 556;
			widths[190] = 834;
			widths[226] = 556;
			widths[208] = 722;
			widths[235] = 556;
			widths[249] = 556;
			widths[153] = 1000;
			widths[242] = 556;
			widths[154] = 500;
			widths[207] = 278;
			widths[250] = 556;
			widths[224] = 556;
			widths[241] = 556;
			widths[229] = 556;
			widths[158] = 500;
			widths[206] = 278;
			widths[209] = 722;
			widths[251] = 556;
			widths[202] = 667;
			widths[205] = 278;
			widths[199] = 722;
			widths[214] = 778;
			widths[138] = 667;
			widths[203] = 667;
			widths[204] = 278;
			widths[228] = 556;
			widths[210] = 778;
			widths[200] = 667;
			widths[159] = 667;
			widths[174] = 737;
			widths[213] = 778;
			widths[188] = 834;
			widths[217] = 722;
			widths[219] = 722;
			widths[222] = 667;
			widths[247] = 584;
			widths[195] = 667;
			widths[218] = 722;
			widths[212] = 778;
			widths[172] = 584;
			widths[197] = 667;
			widths[239] = 278;
			widths[237] = 278;
			widths[225] = 556;
			widths[177] = 584;
			widths[215] = 584;
			widths[220] = 722;
			widths[185] = 333;
			widths[201] = 667;
			widths[194] = 667;
			widths[169] = 737;
			widths[192] = 667;
			widths[246] = 556;
			widths[243] = 556;
			widths[176] = 400;
			widths[236] = 278;
			widths[181] = 556;
			widths[211] = 778;
			widths[240] = 556;
			widths[196] = 667;
			widths[221] = 667;
			widths[166] = 260;
			widths[189] = 834;
		}

		///////////////////////////////////////////////////////////////////////////
		//
		// Constructor
		//
		///////////////////////////////////////////////////////////////////////////
		public HelveticaOblique()
		{
			setUniqueName("HeOb");
			setKerningX('A', 'y', -40);
			setKerningX('A', 'w', -40);
			setKerningX('A', 'v', -40);
			setKerningX('A', 'u', -30);
			setKerningX('A', 'Y', -100);
			setKerningX('A', 'W', -50);
			setKerningX('A', 'V', -70);
			setKerningX('A', 'U', -50);
			setKerningX('A', 'T', -120);
			setKerningX('A', 'Q', -30);
			setKerningX('A', 'O', -30);
			setKerningX('A', 'G', -30);
			setKerningX('A', 'C', -30);
			setKerningX('B', '.', -20);
			setKerningX('B', ',', -20);
			setKerningX('B', 'U', -10);
			setKerningX('C', '.', -30);
			setKerningX('C', ',', -30);
			setKerningX('D', '.', -70);
			setKerningX('D', ',', -70);
			setKerningX('D', 'Y', -90);
			setKerningX('D', 'W', -40);
			setKerningX('D', 'V', -70);
			setKerningX('D', 'A', -40);
			setKerningX('F', 'r', -45);
			setKerningX('F', '.', -150);
			setKerningX('F', 'o', -30);
			setKerningX('F', 'e', -30);
			setKerningX('F', ',', -150);
			setKerningX('F', 'a', -50);
			setKerningX('F', 'A', -80);
			setKerningX('J', 'u', -20);
			setKerningX('J', '.', -30);
			setKerningX('J', ',', -30);
			setKerningX('J', 'a', -20);
			setKerningX('J', 'A', -20);
			setKerningX('K', 'y', -50);
			setKerningX('K', 'u', -30);
			setKerningX('K', 'o', -40);
			setKerningX('K', 'e', -40);
			setKerningX('K', 'O', -50);
			setKerningX('L', 'y', -30);
			setKerningX('L', '\u0092', -160);
			setKerningX('L', '\u0094', -140);
			setKerningX('L', 'Y', -140);
			setKerningX('L', 'W', -70);
			setKerningX('L', 'V', -110);
			setKerningX('L', 'T', -110);
			setKerningX('O', '.', -40);
			setKerningX('O', ',', -40);
			setKerningX('O', 'Y', -70);
			setKerningX('O', 'X', -60);
			setKerningX('O', 'W', -30);
			setKerningX('O', 'V', -50);
			setKerningX('O', 'T', -40);
			setKerningX('O', 'A', -20);
			setKerningX('P', '.', -180);
			setKerningX('P', 'o', -50);
			setKerningX('P', 'e', -50);
			setKerningX('P', ',', -180);
			setKerningX('P', 'a', -40);
			setKerningX('P', 'A', -120);
			setKerningX('Q', 'U', -10);
			setKerningX('R', 'Y', -50);
			setKerningX('R', 'W', -30);
			setKerningX('R', 'V', -50);
			setKerningX('R', 'U', -40);
			setKerningX('R', 'T', -30);
			setKerningX('R', 'O', -20);
			setKerningX('S', '.', -20);
			setKerningX('S', ',', -20);
			setKerningX('T', 'y', -120);
			setKerningX('T', 'w', -120);
			setKerningX('T', 'u', -120);
			setKerningX('T', ';', -20);
			setKerningX('T', 'r', -120);
			setKerningX('T', '.', -120);
			setKerningX('T', 'o', -120);
			setKerningX('T', '-', -140);
			setKerningX('T', 'e', -120);
			setKerningX('T', ',', -120);
			setKerningX('T', ':', -20);
			setKerningX('T', 'a', -120);
			setKerningX('T', 'O', -40);
			setKerningX('T', 'A', -120);
			setKerningX('U', '.', -40);
			setKerningX('U', ',', -40);
			setKerningX('U', 'A', -40);
			setKerningX('V', 'u', -70);
			setKerningX('V', ';', -40);
			setKerningX('V', '.', -125);
			setKerningX('V', 'o', -80);
			setKerningX('V', '-', -80);
			setKerningX('V', 'e', -80);
			setKerningX('V', ',', -125);
			setKerningX('V', ':', -40);
			setKerningX('V', 'a', -70);
			setKerningX('V', 'O', -40);
			setKerningX('V', 'G', -40);
			setKerningX('V', 'A', -80);
			setKerningX('W', 'y', -20);
			setKerningX('W', 'u', -30);
			setKerningX('W', '.', -80);
			setKerningX('W', 'o', -30);
			setKerningX('W', '-', -40);
			setKerningX('W', 'e', -30);
			setKerningX('W', ',', -80);
			setKerningX('W', 'a', -40);
			setKerningX('W', 'O', -20);
			setKerningX('W', 'A', -50);
			setKerningX('Y', 'u', -110);
			setKerningX('Y', ';', -60);
			setKerningX('Y', '.', -140);
			setKerningX('Y', 'o', -140);
			setKerningX('Y', 'i', -20);
			setKerningX('Y', '-', -140);
			setKerningX('Y', 'e', -140);
			setKerningX('Y', ',', -140);
			setKerningX('Y', ':', -60);
			setKerningX('Y', 'a', -140);
			setKerningX('Y', 'O', -85);
			setKerningX('Y', 'A', -110);
			setKerningX('a', 'y', -30);
			setKerningX('a', 'w', -20);
			setKerningX('a', 'v', -20);
			setKerningX('b', 'y', -20);
			setKerningX('b', 'v', -20);
			setKerningX('b', 'u', -20);
			setKerningX('b', '.', -40);
			setKerningX('b', 'l', -20);
			setKerningX('b', ',', -40);
			setKerningX('b', 'b', -10);
			setKerningX('c', 'k', -20);
			setKerningX('c', ',', -15);
			setKerningX(':', ' ', -50);
			setKerningX(',', '\u0092', -100);
			setKerningX(',', '\u0094', -100);
			setKerningX('e', 'y', -20);
			setKerningX('e', 'x', -30);
			setKerningX('e', 'w', -20);
			setKerningX('e', 'v', -30);
			setKerningX('e', '.', -15);
			setKerningX('e', ',', -15);
			setKerningX('f', '\u0092', 50);
			setKerningX('f', '\u0094', 60);
			setKerningX('f', '.', -30);
			setKerningX('f', 'o', -30);
			setKerningX('f', 'e', -30);
			setKerningX('f', '\0', -28);
			setKerningX('f', ',', -30);
			setKerningX('f', 'a', -30);
			setKerningX('g', 'r', -10);
			setKerningX('h', 'y', -30);
			setKerningX('k', 'o', -20);
			setKerningX('k', 'e', -20);
			setKerningX('m', 'y', -15);
			setKerningX('m', 'u', -10);
			setKerningX('n', 'y', -15);
			setKerningX('n', 'v', -20);
			setKerningX('n', 'u', -10);
			setKerningX('o', 'y', -30);
			setKerningX('o', 'x', -30);
			setKerningX('o', 'w', -15);
			setKerningX('o', 'v', -15);
			setKerningX('o', '.', -40);
			setKerningX('o', ',', -40);
			setKerningX('ø', 'z', -55);
			setKerningX('ø', 'y', -70);
			setKerningX('ø', 'x', -85);
			setKerningX('ø', 'w', -70);
			setKerningX('ø', 'v', -70);
			setKerningX('ø', 'u', -55);
			setKerningX('ø', 't', -55);
			setKerningX('ø', 's', -55);
			setKerningX('ø', 'r', -55);
			setKerningX('ø', 'q', -55);
			setKerningX('ø', '.', -95);
			setKerningX('ø', 'p', -55);
			setKerningX('ø', 'o', -55);
			setKerningX('ø', 'n', -55);
			setKerningX('ø', 'm', -55);
			setKerningX('ø', 'l', -55);
			setKerningX('ø', 'k', -55);
			setKerningX('ø', 'j', -55);
			setKerningX('ø', 'i', -55);
			setKerningX('ø', 'h', -55);
			setKerningX('ø', 'g', -55);
			setKerningX('ø', 'f', -55);
			setKerningX('ø', 'e', -55);
			setKerningX('ø', 'd', -55);
			setKerningX('ø', ',', -95);
			setKerningX('ø', 'c', -55);
			setKerningX('ø', 'b', -55);
			setKerningX('ø', 'a', -55);
			setKerningX('p', 'y', -30);
			setKerningX('p', '.', -35);
			setKerningX('p', ',', -35);
			setKerningX('.', ' ', -60);
			setKerningX('.', '\u0092', -100);
			setKerningX('.', '\u0094', -100);
			setKerningX('\u0094', ' ', -40);
			setKerningX('\u0091', '\u0091', -57);
			setKerningX('\u0092', ' ', -70);
			setKerningX('\u0092', 's', -50);
			setKerningX('\u0092', 'r', -50);
			setKerningX('\u0092', '\u0092', -57);
			setKerningX('\u0092', 'd', -50);
			setKerningX('r', 'y', 30);
			setKerningX('r', 'v', 30);
			setKerningX('r', 'u', 15);
			setKerningX('r', 't', 40);
			setKerningX('r', ';', 30);
			setKerningX('r', '.', -50);
			setKerningX('r', 'p', 30);
			setKerningX('r', 'n', 25);
			setKerningX('r', 'm', 25);
			setKerningX('r', 'l', 15);
			setKerningX('r', 'k', 15);
			setKerningX('r', 'i', 15);
			setKerningX('r', ',', -50);
			setKerningX('r', ':', 30);
			setKerningX('r', 'a', -10);
			setKerningX('s', 'w', -30);
			setKerningX('s', '.', -15);
			setKerningX('s', ',', -15);
			setKerningX(';', ' ', -50);
			setKerningX(' ', '\u0091', -60);
			setKerningX(' ', '\u0093', -30);
			setKerningX(' ', 'Y', -90);
			setKerningX(' ', 'W', -40);
			setKerningX(' ', 'V', -50);
			setKerningX(' ', 'T', -50);
			setKerningX('v', '.', -80);
			setKerningX('v', 'o', -25);
			setKerningX('v', 'e', -25);
			setKerningX('v', ',', -80);
			setKerningX('v', 'a', -25);
			setKerningX('w', '.', -60);
			setKerningX('w', 'o', -10);
			setKerningX('w', 'e', -10);
			setKerningX('w', ',', -60);
			setKerningX('w', 'a', -15);
			setKerningX('x', 'e', -30);
			setKerningX('y', '.', -100);
			setKerningX('y', 'o', -20);
			setKerningX('y', 'e', -20);
			setKerningX('y', ',', -100);
			setKerningX('y', 'a', -20);
			setKerningX('z', 'o', -15);
			setKerningX('z', 'e', -15);
			setUnderlinePositionAndThickness(-100, 50);
			setOverlineThickness(50);
		}

		public override int getAscender()
		{
			return ASCENDER;
		}

		public override int getDescender()
		{
			return DESCENDER;
		}

		public override int getWidthOf(int ch, int glyphIndex, float size)
		{
			if (ch < mincharCode || ch > maxcharCode)
			{
				return 0;
			}

			return (int) (widths[ch] * size);
		}

		public override string getWindowsName()
		{
			return "helvetica";
		}

		public override string getBaseFont()
		{
			return "Helvetica-Oblique";
		}

	
		/// <summary>
		/// A code is supported when it is in range and its width was set above.
		/// </summary>
		public override bool getSupportsCodePoint(int code_point)
		{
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
