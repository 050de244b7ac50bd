/*
 * Supplies fixed metrics for a built-in Type 1 font whose base font name is Symbol, so text can be
 * measured without reading a font file. A static constructor fills a shared width table once,
 * indexed by character code. getWidthOf scales an entry by the font size. The ascender and
 * descender come from fixed values. The instance constructor only registers a short unique name,
 * and every instance shares the same static metric data.
 */
using xslfo.collections;
using xslfo.constants;
using xslfo.destinations.pdf.writers;
using xslfo.exceptions;
using xslfo.formattingobjects;
using xslfo.formattingobjects.lists;
using xslfo.fonts;
using xslfo.fonts.charsets;
using xslfo.fonts.encodings;
using xslfo.fonts.metrics;
using xslfo.fonts.truetype;
using xslfo.fonts.truetype.tables;
using xslfo.instructions;
using xslfo.interfaces;
using xslfo.layout;
using xslfo.logging;
using xslfo.logical;
using xslfo.properties.enums;
using xslfo.properties.generated;
using xslfo.properties.support;
using xslfo.properties.types;
using xslfo.renderer;
using xslfo.utils;
using xslfo.xml;
using xslfo.xml.tags;

namespace torbera.fonts.generated
{
	internal class Symbol : LogicalType1Font
	{
		/// <summary>
		/// Inclusive range of character codes that getWidthOf looks up; any code outside it
		/// measures as zero.
		/// </summary>
		private static  int mincharCode = 32;
		private static  int maxcharCode = 254;
		/// <summary>
		/// There are 255 slots, so index 254, the highest allowed code, is valid; slots the static
		/// constructor never assigns stay 0, so those codes measure as zero width.
		/// </summary>
		private static  int[] widths = new int[255];
		/// <summary>
		/// These vertical metrics are returned as they are, not scaled by font size as the widths
		/// are.
		/// </summary>
		private static  int ASCENDER = 600;
		private static  int DESCENDER = 200;

		override public int getAscender()
		{
			return ASCENDER;
		}

		override public int getDescender()
		{
			return DESCENDER;
		}


		/// <summary>
		/// Sets only the unique name; no per-instance setup is needed because the static
		/// constructor has already filled the width table.
		/// </summary>
		public Symbol()
		{
			
			setUniqueName("Symb");
		}

		/// <summary>
		/// Runs once before the class is first used; it fills codes 32 to 126 and 160 to 254 except
		/// 240, leaving 127 to 159 and 240 at zero.
		/// </summary>
		static Symbol()
		{

			widths[32] = 250;
			widths[33] = 333;
			widths[34] = 713;
			widths[35] = 500;
			widths[36] = 549;
			widths[37] = 833;
			widths[38] = 778;
			widths[39] = 439;
			widths[40] = 333;
			widths[41] = 333;
			widths[42] = 500;
			widths[43] = 549;
			widths[44] = 250;
			widths[45] = 549;
			widths[46] = 250;
			widths[47] = 278;
			widths[48] = 500;
			widths[49] = 500;
			widths[50] = 500;
			widths[51] = 500;
			widths[52] = 500;
			widths[53] = 500;
			widths[54] = 500;
			widths[55] = 500;
			widths[56] = 500;
			widths[57] = 500;
			widths[58] = 278;
			widths[59] = 278;
			widths[60] = 549;
			widths[61] = 549;
			widths[62] = 549;
			widths[63] = 444;
			widths[64] = 549;
			widths[65] = 722;
			widths[66] = 667;
			widths[67] = 722;
			widths[68] = 612;
			widths[69] = 611;
			widths[70] = 763;
			widths[71] = 603;
			widths[72] = 722;
			widths[73] = 333;
			widths[74] = 631;
			widths[75] = 722;
			widths[76] = 686;
			widths[77] = 889;
			widths[78] = 722;
			widths[79] = 722;
			widths[80] = 768;
			widths[81] = 741;
			widths[82] = 556;
			widths[83] = 592;
			widths[84] = 611;
			widths[85] = 690;
			widths[86] = 439;
			widths[87] = 768;
			widths[88] = 645;
			widths[89] = 795;
			widths[90] = 611;
			widths[91] = 333;
			widths[92] = 863;
			widths[93] = 333;
			widths[94] = 658;
			widths[95] = 500;
			widths[96] = 500;
			widths[97] = 631;
			widths[98] = 549;
			widths[99] = 549;
			widths[100] = 494;
			widths[101] = 439;
			widths[102] = 521;
			widths[103] = 411;
			widths[104] = 603;
			widths[105] = 329;
			widths[106] = 603;
			widths[107] = 549;
			widths[108] = 549;
			widths[109] = 576;
			widths[110] = 521;
			widths[111] = 549;
			widths[112] = 549;
			widths[113] = 521;
			widths[114] = 549;
			widths[115] = 603;
			widths[116] = 439;
			widths[117] = 576;
			widths[118] = 713;
			widths[119] = 686;
			widths[120] = 493;
			widths[121] = 686;
			widths[122] = 494;
			widths[123] = 480;
			widths[124] = 200;
			widths[125] = 480;
			widths[126] = 549;
			// Codes 127 to 159 are not assigned, so their widths stay 0.
			widths[160] = 750;
			widths[161] = 620;
			widths[162] = 247;
			widths[163] = 549;
			widths[164] = 167;
			widths[165] = 713;
			widths[166] = 500;
			widths[167] = 753;
			widths[168] = 753;
			widths[169] = 753;
			widths[170] = 753;
			widths[171] = 1042;
			widths[172] = 987;
			widths[173] = 603;
			widths[174] = 987;
			widths[175] = 603;
			widths[176] = 400;
			widths[177] = 549;
			widths[178] = 411;
			widths[179] = 549;
			widths[180] = 549;
			widths[181] = 713;
			widths[182] = 494;
			widths[183] = 460;
			widths[184] = 549;
			widths[185] = 549;
			widths[186] = 549;
			widths[187] = 549;
			widths[188] = 1000;
			widths[189] = 603;
			widths[190] = 1000;
			widths[191] = 658;
			widths[192] = 823;
			widths[193] = 686;
			widths[194] = 795;
			widths[195] = 987;
			widths[196] = 768;
			widths[197] = 768;
			widths[198] = 823;
			widths[199] = 768;
			widths[200] = 768;
			widths[201] = 713;
			widths[202] = 713;
			widths[203] = 713;
			widths[204] = 713;
			widths[205] = 713;
			widths[206] = 713;
			widths[207] = 713;
			widths[208] = 768;
			widths[209] = 713;
			widths[210] = 790;
			widths[211] = 790;
			widths[212] = 890;
			widths[213] = 823;
			widths[214] = 549;
			widths[215] = 250;
			widths[216] = 713;
			widths[217] = 603;
			widths[218] = 603;
			widths[219] = 1042;
			widths[220] = 987;
			widths[221] = 603;
			widths[222] = 987;
			widths[223] = 603;
			widths[224] = 494;
			widths[225] = 329;
			widths[226] = 790;
			widths[227] = 790;
			widths[228] = 786;
			widths[229] = 713;
			widths[230] = 384;
			widths[231] = 384;
			widths[232] = 384;
			widths[233] = 384;
			widths[234] = 384;
			widths[235] = 384;
			widths[236] = 494;
			widths[237] = 494;
			widths[238] = 494;
			widths[239] = 494;
			// Code 240 is not assigned and stays 0.
			widths[241] = 329;
			widths[242] = 274;
			widths[243] = 686;
			widths[244] = 686;
			widths[245] = 686;
			widths[246] = 384;
			widths[247] = 384;
			widths[248] = 384;
			widths[249] = 384;
			widths[250] = 384;
			widths[251] = 384;
			widths[252] = 494;
			widths[253] = 494;
			widths[254] = 494;
		}

		/// <summary>
		/// Scales the table entry by size and truncates toward zero: for code 65 at size 12, the
		/// entry 722 gives 8664. Codes below 32 or above 254 return 0 before the array is read, so
		/// it is never indexed past its end.
		/// </summary>
		public override int getWidthOf(char ch, float size)
		{		  
            if (ch < mincharCode || ch > maxcharCode)
			{
				return 0;
			}
			return (int)(widths[ch] * size);
		}
		/// <summary>
		/// This is the name the font is identified by, separate from the unique name set in the
		/// constructor.
		/// </summary>
		public override string getBaseFont()
		{
			return "Symbol";
		}
		public override string getWindowsName()
		{
			return "helvetica";
		}
	}
}
