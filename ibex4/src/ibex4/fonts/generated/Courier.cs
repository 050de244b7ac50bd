/*
 * Built-in Courier font whose metrics are fixed in code: a static width table filled once by the
 * static constructor, constant ascender and descender, and fixed names. Every code the table
 * assigns gets width 600, so the font is monospaced across its covered codes, while codes left
 * unassigned keep width 0. getWidthOf and getSupportsCodePoint read the same table and the same 32
 * to 255 range, so a code reported as unsupported also measures as zero width. Instances differ in
 * nothing; each one sets the same unique name.
 */
using System;

namespace ibex4.fonts.generated
{
	/// <summary>
	/// Summary description for Courier.
	/// </summary>
	class Courier : LogicalStandardFont
	{
		/// <summary>
		/// Inclusive code range; anything below 32 or above 255 measures 0 and is unsupported.
		/// </summary>
		private static int mincharCode=32;
		private static int maxcharCode=255;
		/// <summary>
		/// Returned by the getAscender and getDescender overrides instead of the base class fields,
		/// on the same scale as the widths; the descender is negative.
		/// </summary>
		public static int ASCENDER=629;
		public static int DESCENDER=-157;
		public static int XHEIGHT=426;
		public static int CAPHEIGHT=562;
		
		/// <summary>
		/// Indexed directly by character code, so its 256 slots cover 0 to 255; slots the static
		/// constructor does not assign stay 0.
		/// </summary>
		private static int [] widths = new int[256];
		
		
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
			// The range test runs before indexing, so no argument can index outside the array.
			if ( ch < mincharCode || ch > maxcharCode ) return 0;
			// Width times size, truncated toward zero: code 65 at size 12 gives 600 * 12 = 7200,
			// and at size 10.5 gives 6300.
			return (int) (widths[(int) ch] * size);
		}

		public override string getBaseFont()
		{
			return "Courier";
		}
		
		/// <summary>
		/// Runs once, before the first use of the class, so the table is complete before any
		/// instance measures text.
		/// </summary>
		static Courier()
		{
			widths[32] = 600; widths[33] = 600; widths[34] = 600; widths[35] = 600; widths[36] = 600; widths[37] = 600; 
			widths[38] = 600; widths[146] = 600; widths[40] = 600; widths[41] = 600; widths[42] = 600; widths[43] = 600; 
			widths[44] = 600; widths[45] = 600; widths[46] = 600; widths[47] = 600; widths[48] = 600; widths[49] = 600; 
			widths[50] = 600; widths[51] = 600; widths[52] = 600; widths[53] = 600; widths[54] = 600; widths[55] = 600; 
			widths[56] = 600; widths[57] = 600; widths[58] = 600; widths[59] = 600; widths[60] = 600; widths[61] = 600; 
			widths[62] = 600; widths[63] = 600; widths[64] = 600; widths[65] = 600; widths[66] = 600; widths[67] = 600; 
			widths[68] = 600; widths[69] = 600; widths[70] = 600; widths[71] = 600; widths[72] = 600; widths[73] = 600; 
			widths[74] = 600; widths[75] = 600; widths[76] = 600; widths[77] = 600; widths[78] = 600; widths[79] = 600; 
			widths[80] = 600; widths[81] = 600; widths[82] = 600; widths[83] = 600; widths[84] = 600; widths[85] = 600; 
			widths[86] = 600; widths[87] = 600; widths[88] = 600; widths[89] = 600; widths[90] = 600; widths[91] = 600; 
			widths[92] = 600; widths[93] = 600; widths[94] = 600; widths[95] = 600; widths[145] = 600; widths[97] = 600; 
			widths[98] = 600; widths[99] = 600; widths[100] = 600; widths[101] = 600; widths[102] = 600; widths[103] = 600; 
			widths[104] = 600; widths[105] = 600; widths[106] = 600; widths[107] = 600; widths[108] = 600; widths[109] = 600; 
			widths[110] = 600; widths[111] = 600; widths[112] = 600; widths[113] = 600; widths[114] = 600; widths[115] = 600; 
			widths[116] = 600; widths[117] = 600; widths[118] = 600; widths[119] = 600; widths[120] = 600; widths[121] = 600; 
			widths[122] = 600; widths[123] = 600; widths[124] = 600; widths[125] = 600; widths[126] = 600; widths[161] = 600; 
			widths[162] = 600; widths[163] = 600; widths[165] = 600; widths[131] = 600; widths[167] = 600; widths[164] = 600; 
			widths[39] = 600; widths[147] = 600; widths[171] = 600; widths[139] = 600; widths[155] = 600; widths[150] = 600; 
			widths[134] = 600; widths[135] = 600; widths[183] = 600; widths[182] = 600; widths[149] = 600; widths[130] = 600; 
			widths[132] = 600; widths[148] = 600; widths[187] = 600; widths[133] = 600; widths[137] = 600; widths[191] = 600; 
			widths[96] = 600; widths[180] = 600; widths[136] = 600; widths[152] = 600; widths[175] = 600; widths[168] = 600; 
			widths[176] = 600; widths[184] = 600; widths[151] = 600; widths[198] = 600; widths[170] = 600; widths[216] = 600; 
			widths[140] = 600; widths[186] = 600; widths[230] = 600; widths[248] = 600; widths[156] = 600; widths[223] = 600; 
			widths[214] = 600; widths[172] = 600; widths[176] = 600; widths[201] = 600; widths[212] = 600; widths[251] = 600; 
			widths[179] = 600; widths[215] = 600; widths[138] = 600; widths[219] = 600; widths[247] = 600; widths[194] = 600; 
			widths[233] = 600; widths[250] = 600; widths[193] = 600; widths[169] = 600; widths[178] = 600; widths[202] = 600; 
			widths[241] = 600; widths[185] = 600; widths[235] = 600; widths[246] = 600; widths[210] = 600; widths[190] = 600; 
			widths[177] = 600; widths[240] = 600; widths[232] = 600; widths[231] = 600; widths[220] = 600; widths[213] = 600; 
			widths[207] = 600; widths[228] = 600; widths[234] = 600; widths[208] = 600; widths[188] = 600; widths[224] = 600; 
			widths[142] = 600; widths[205] = 600; widths[217] = 600; widths[154] = 600; widths[197] = 600; widths[199] = 600; 
			widths[204] = 600; widths[166] = 600; widths[211] = 600; widths[245] = 600; widths[221] = 600; widths[206] = 600; 
			widths[195] = 600; widths[218] = 600; widths[159] = 600; widths[255] = 600; widths[239] = 600; widths[196] = 600; 
			widths[181] = 600; widths[153] = 600; widths[243] = 600; widths[226] = 600; widths[192] = 600; widths[227] = 600; 
			widths[174] = 600; widths[252] = 600; widths[236] = 600; widths[203] = 600; widths[158] = 600; widths[225] = 600; 
			widths[244] = 600; widths[242] = 600; widths[189] = 600; widths[249] = 600; widths[209] = 600; widths[237] = 600; 
			widths[222] = 600; widths[200] = 600; widths[254] = 600; widths[229] = 600; widths[253] = 600; widths[238] = 600; 
			
		}
		
		public Courier()
		{
			// Same unique name for every instance, stored through the base class setter.
			setUniqueName("Cour");
		}

		public override String getWindowsName()
		{
			return "courier";
		}
	
		/// <summary>
		/// A code is supported when it is in range and its width was set above.
		/// </summary>
		public override bool getSupportsCodePoint(int code_point)
		{
			// The range test short-circuits before the lookup; 65 gives true, 31 and 300 give
			// false, and an in-range code with no assigned width also gives false.
			return (code_point >= mincharCode && code_point <= maxcharCode && widths[code_point] != 0);
		}

		public override bool getWindowsIsBold()
		{
			return false;
		}

		public override bool getWindowsIsItalic()
		{
			return false;
		}
	}
}
