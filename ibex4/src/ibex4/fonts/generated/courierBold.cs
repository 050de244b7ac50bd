
namespace ibex4.fonts.generated
{
	/// <summary>
	/// Summary description for courierBold.
	///
	/// Generated from AFM file
	/// c:/adobe/acrobat 4.0/resource/font/ifonts/afm/courierbold.afm
	/// </summary>
	internal class CourierBold : LogicalStandardFont
	{
		/// <summary>
		/// the start and end characters we support
		/// </summary>
		private static int mincharCode;
		/// <summary>
		/// Valid codes run from 32 to 255 inclusive; getWidthOf returns 0 for any char outside that
		/// range, so no lookup can go past the 256-slot widths array.
		/// </summary>
		private static int maxcharCode;

		/// <summary>
		/// basic font metrics in 1/1,000 point
		/// </summary>
		public static int ASCENDER;

		/// <summary>
		/// Descender is negative and measured below the baseline, in the same 1/1,000 units as the
		/// ascender.
		/// </summary>
		public static int DESCENDER;
		public static int XHEIGHT;
		public static int CAPHEIGHT;

		/// <summary>
		/// widths in 1/1,000 point. index is unicode value
		/// </summary>
		private static int[] widths;

		/// override these in inherited classes to compute for bold/italic/bolditalic
		public override int getAscender()
		{
			// This returns a fixed value and does not scale with size; callers multiply it by the
			// point size themselves.
			return ASCENDER;
		}

		public override int getDescender()
		{
			return DESCENDER;
		}

		/// <summary>
		/// get width of a character in this font
		/// </summary>
		/// <param name="ch">Character that we want to write</param>
		/// <param name="size">size of the character after rasterization in points</param>
		/// <returns>width of the character in dots</returns>
		public override int getWidthOf(int ch, int glyphIndex, float size)
		{
			// This guard keeps widths[ch] in bounds. Control characters below 32 and anything
			// above 255 report zero width instead of throwing.
			if (ch <mincharCode|| ch> maxcharCode)
			{
				return 0;
			}

			// Widths are in 1/1,000 of the font size, so the result is in thousandths of a point.
			// For example, 600 * 12f gives 7200, which is 7.2 points at 12 pt. The cast truncates
			// toward zero.
			return (int) (widths[ch] * size);
		}

		/// <summary>
		/// get the base font (the atm font name for this font)
		/// </summary>
		/// <returns>atm base font name without styles, e.g. Courier</returns>
		public override string getBaseFont()
		{
			// This is the standard PDF base font name for the bold face; it goes into the font
			// dictionary.
			return "Courier-Bold";
		}

		/// <summary>
		/// static class constructor that fills the widths structure
		/// </summary>
		static CourierBold()
		{
			// Codes from 32 to 255 follow single-byte positions; quote and dash glyphs sit at 130
			// to 159, not at their Unicode code points.
			mincharCode = 32;

			maxcharCode = 255;

			// In this table the ascender and descender values are the same for the bold and bold
			// oblique faces, and differ from the oblique face.
			ASCENDER = 626;

			DESCENDER = -142;

			XHEIGHT = 439;

			CAPHEIGHT = 562;

			// allocate a block
			widths = new int[256];

			// assign values from c:/adobe/acrobat 4.0/resource/font/ifonts/afm/courierbold.afm
			widths[32] = 600;
			widths[33] = 600; /* exclam */
			widths[34] = 600; /* quotedbl */
			widths[35] = 600; /* numbersign */
			widths[36] = 600; /* dollar */
			widths[37] = 600; /* percent */
			widths[38] = 600; /* ampersand */
			// quoteright is stored at 146, and slot 39 is filled further down as quotesingle. Slot
			// 96 is likewise filled later as grave rather than quoteleft.
			widths[146] = 600; /* quoteright */
			widths[40] = 600; /* parenleft */
			widths[41] = 600; /* parenright */
			widths[42] = 600; /* asterisk */
			widths[43] = 600; /* plus */
			widths[44] = 600; /* comma */
			widths[45] = 600; /* hyphen */
			widths[46] = 600; /* period */
			widths[47] = 600; /* slash */
			widths[48] = 600; /* zero */
			widths[49] = 600; /* one */
			widths[50] = 600; /* two */
			widths[51] = 600; /* three */
			widths[52] = 600; /* four */
			widths[53] = 600; /* five */
			widths[54] = 600; /* six */
			widths[55] = 600; /* seven */
			widths[56] = 600; /* eight */
			widths[57] = 600; /* nine */
			widths[58] = 600; /* colon */
			widths[59] = 600; /* semicolon */
			widths[60] = 600; /* less */
			widths[61] = 600; /* equal */
			widths[62] = 600; /* greater */
			widths[63] = 600; /* question */
			widths[64] = 600; /* at */
			widths[65] = 600; /* A */
			widths[66] = 600; /* B */
			widths[67] = 600; /* C */
			widths[68] = 600; /* D */
			widths[69] = 600; /* E */
			widths[70] = 600; /* F */
			widths[71] = 600; /* G */
			widths[72] = 600; /* H */
			widths[73] = 600; /* I */
			widths[74] = 600; /* J */
			widths[75] = 600; /* K */
			widths[76] = 600; /* L */
			widths[77] = 600; /* M */
			widths[78] = 600; /* N */
			widths[79] = 600; /* O */
			widths[80] = 600; /* P */
			widths[81] = 600; /* Q */
			widths[82] = 600; /* R */
			widths[83] = 600; /* S */
			widths[84] = 600; /* T */
			widths[85] = 600; /* U */
			widths[86] = 600; /* V */
			widths[87] = 600; /* W */
			widths[88] = 600; /* X */
			widths[89] = 600; /* Y */
			widths[90] = 600; /* Z */
			widths[91] = 600; /* bracketleft */
			widths[92] = 600; /* backslash */
			widths[93] = 600; /* bracketright */
			widths[94] = 600; /* asciicircum */
			widths[95] = 600; /* underscore */
			widths[145] = 600; /* quoteleft */
			widths[97] = 600; /* a */
			widths[98] = 600; /* b */
			widths[99] = 600; /* c */
			widths[100] = 600; /* d */
			widths[101] = 600; /* e */
			widths[102] = 600; /* f */
			widths[103] = 600; /* g */
			widths[104] = 600; /* h */
			widths[105] = 600; /* i */
			widths[106] = 600; /* j */
			widths[107] = 600; /* k */
			widths[108] = 600; /* l */
			widths[109] = 600; /* m */
			widths[110] = 600; /* n */
			widths[111] = 600; /* o */
			widths[112] = 600; /* p */
			widths[113] = 600; /* q */
			widths[114] = 600; /* r */
			widths[115] = 600; /* s */
			widths[116] = 600; /* t */
			widths[117] = 600; /* u */
			widths[118] = 600; /* v */
			widths[119] = 600; /* w */
			widths[120] = 600; /* x */
			widths[121] = 600; /* y */
			widths[122] = 600; /* z */
			widths[123] = 600; /* braceleft */
			widths[124] = 600; /* bar */
			widths[125] = 600; /* braceright */
			widths[126] = 600; /* asciitilde */
			widths[161] = 600; /* exclamdown */
			widths[162] = 600; /* cent */
			widths[163] = 600; /* sterling */
			widths[165] = 600; /* yen */
			widths[131] = 600; /* florin */
			widths[167] = 600; /* section */
			widths[164] = 600; /* currency */
			widths[39] = 600; /* quotesingle */
			widths[147] = 600; /* quotedblleft */
			widths[171] = 600; /* guillemotleft */
			widths[139] = 600; /* guilsinglleft */
			widths[155] = 600; /* guilsinglright */
			widths[150] = 600; /* endash */
			widths[134] = 600; /* dagger */
			widths[135] = 600; /* daggerdbl */
			widths[183] = 600; /* periodcentered */
			widths[182] = 600; /* paragraph */
			widths[149] = 600; /* bullet */
			widths[130] = 600; /* quotesinglbase */
			widths[132] = 600; /* quotedblbase */
			widths[148] = 600; /* quotedblright */
			widths[187] = 600; /* guillemotright */
			widths[133] = 600; /* ellipsis */
			widths[137] = 600; /* perthousand */
			widths[191] = 600; /* questiondown */
			widths[96] = 600; /* grave */
			widths[180] = 600; /* acute */
			widths[136] = 600; /* circumflex */
			widths[152] = 600; /* tilde */
			widths[175] = 600; /* macron */
			widths[168] = 600; /* dieresis */
			widths[176] = 600; /* degree */
			widths[184] = 600; /* cedilla */
			widths[151] = 600; /* emdash */
			widths[198] = 600; /* AE */
			widths[170] = 600; /* ordfeminine */
			widths[216] = 600; /* Oslash */
			widths[140] = 600; /* OE */
			widths[186] = 600; /* ordmasculine */
			widths[230] = 600; /* ae */
			widths[248] = 600; /* oslash */
			widths[156] = 600; /* oe */
			widths[223] = 600; /* germandbls */
			widths[214] = 600; /* Odieresis */
			widths[172] = 600; /* logicalnot */
			// This repeats the degree entry above with the same value, so it has no effect.
			widths[176] = 600; /* degree */
			widths[201] = 600; /* Eacute */
			widths[212] = 600; /* Ocircumflex */
			widths[251] = 600; /* ucircumflex */
			widths[179] = 600; /* threesuperior */
			widths[215] = 600; /* multiply */
			widths[138] = 600; /* Scaron */
			widths[219] = 600; /* Ucircumflex */
			widths[247] = 600; /* divide */
			widths[194] = 600; /* Acircumflex */
			widths[233] = 600; /* eacute */
			widths[250] = 600; /* uacute */
			widths[193] = 600; /* Aacute */
			widths[169] = 600; /* copyright */
			widths[178] = 600; /* twosuperior */
			widths[202] = 600; /* Ecircumflex */
			widths[241] = 600; /* ntilde */
			widths[185] = 600; /* onesuperior */
			widths[235] = 600; /* edieresis */
			widths[246] = 600; /* odieresis */
			widths[210] = 600; /* Ograve */
			widths[190] = 600; /* threequarters */
			widths[177] = 600; /* plusminus */
			widths[240] = 600; /* eth */
			widths[232] = 600; /* egrave */
			widths[231] = 600; /* ccedilla */
			widths[220] = 600; /* Udieresis */
			widths[213] = 600; /* Otilde */
			widths[207] = 600; /* Idieresis */
			widths[228] = 600; /* adieresis */
			widths[234] = 600; /* ecircumflex */
			widths[208] = 600; /* Eth */
			widths[188] = 600; /* onequarter */
			widths[224] = 600; /* agrave */
			widths[142] = 600; /* Zcaron */
			widths[205] = 600; /* Iacute */
			widths[217] = 600; /* Ugrave */
			widths[154] = 600; /* scaron */
			widths[197] = 600; /* Aring */
			widths[199] = 600; /* Ccedilla */
			widths[204] = 600; /* Igrave */
			widths[166] = 600; /* brokenbar */
			widths[211] = 600; /* Oacute */
			widths[245] = 600; /* otilde */
			widths[221] = 600; /* Yacute */
			widths[206] = 600; /* Icircumflex */
			widths[195] = 600; /* Atilde */
			widths[218] = 600; /* Uacute */
			widths[159] = 600; /* Ydieresis */
			widths[255] = 600; /* ydieresis */
			widths[239] = 600; /* idieresis */
			widths[196] = 600; /* Adieresis */
			widths[181] = 600; /* mu */
			widths[153] = 600; /* trademark */
			widths[243] = 600; /* oacute */
			widths[226] = 600; /* acircumflex */
			widths[192] = 600; /* Agrave */
			widths[227] = 600; /* atilde */
			widths[174] = 600; /* registered */
			widths[252] = 600; /* udieresis */
			widths[236] = 600; /* igrave */
			widths[203] = 600; /* Edieresis */
			widths[158] = 600; /* zcaron */
			widths[225] = 600; /* aacute */
			widths[244] = 600; /* ocircumflex */
			widths[242] = 600; /* ograve */
			widths[189] = 600; /* onehalf */
			widths[249] = 600; /* ugrave */
			widths[209] = 600; /* Ntilde */
			widths[237] = 600; /* iacute */
			widths[222] = 600; /* Thorn */
			widths[200] = 600; /* Egrave */
			widths[254] = 600; /* thorn */
			widths[229] = 600; /* aring */
			widths[253] = 600; /* yacute */
			widths[238] = 600; /* icircumflex */
		}

		/// <summary>
		/// The unique name must differ from the other Courier faces, because it keys the font
		/// resource in the PDF output.
		/// </summary>
		public CourierBold()
		{
			// ID for this font to be used as an index for pdf output
			setUniqueName("CoBo");
		}

		/// <summary>
		/// get the Windows font name for this font
		/// </summary>
		/// <returns>Windows font name, e.g. Arial</returns>
		public override string getWindowsName()
		{
			// All Courier styles share this Windows face name; bold or oblique has to be chosen by
			// other means.
			return "courier";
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
			return true;
		}

		public override bool getWindowsIsItalic()
		{
			return false;
		}
	}
}
