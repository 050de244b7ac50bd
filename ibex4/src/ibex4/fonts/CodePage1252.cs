/*
 * Builds a fixed table from integer code points to byte values in the range 0x00–0xFF and answers
 * lookups against it. The static constructor fills the shared static map before any caller can
 * reach getGlyphIndex. After that, the map is only read in the code shown, so lookups need no
 * particular call order. Keys 0x00–0x7F and 0xA0–0xFF map to themselves, while 27 keys scattered
 * between 0x0152 and 0x2122 map into the band 0x80–0x9F. Any integer without an entry yields 0,
 * and that includes the integers 0x80–0x9F themselves.
 */
using ibex4.collections;

namespace ibex4.fonts
{
	/// <summary>
	/// Declared abstract and holding only static members, so it is used through the type name and
	/// never instantiated; a subclass would still share the same single map.
	/// </summary>
	public abstract class CodePage1252
	{
		/// <summary>
		/// Shared lookup from code point (key) to byte value (value), assigned and filled only by
		/// the static constructor below and read only by getGlyphIndex. It holds 251 entries (128 +
		/// 27 + 96): every byte value from 0x00 to 0xFF appears exactly once except 0x81, 0x8D,
		/// 0x8F, 0x90 and 0x9D, which no key produces.
		/// </summary>
		static ibex4.collections.GenericMap _unicode_to_glyph_index;
		/// <summary>
		/// The runtime runs this once, before the first access to getGlyphIndex, and makes other
		/// threads wait until it finishes, so concurrent first callers see a fully filled map.
		/// Every key below is distinct, so no entry overwrites another. If an insertion here threw,
		/// the type would fail to initialize and every later use of it would throw as well.
		/// </summary>
		static CodePage1252()
		{
			// The map must exist before any entry is added; getGlyphIndex relies on it being
			// non-null, which holds once this constructor has finished.
			_unicode_to_glyph_index = new ibex4.collections.GenericMap();
			// Keys 0x00 through 0x7F map to identical values, so for this range the lookup hands
			// back its input unchanged, e.g. getGlyphIndex(0x41) returns 0x41.
			_unicode_to_glyph_index.setIntInt(0x00000000, 0x00);
			_unicode_to_glyph_index.setIntInt(0x00000001, 0x01);
			_unicode_to_glyph_index.setIntInt(0x00000002, 0x02);
			_unicode_to_glyph_index.setIntInt(0x00000003, 0x03);
			_unicode_to_glyph_index.setIntInt(0x00000004, 0x04);
			_unicode_to_glyph_index.setIntInt(0x00000005, 0x05);
			_unicode_to_glyph_index.setIntInt(0x00000006, 0x06);
			_unicode_to_glyph_index.setIntInt(0x00000007, 0x07);
			_unicode_to_glyph_index.setIntInt(0x00000008, 0x08);
			_unicode_to_glyph_index.setIntInt(0x00000009, 0x09);
			_unicode_to_glyph_index.setIntInt(0x0000000A, 0x0A);
			_unicode_to_glyph_index.setIntInt(0x0000000B, 0x0B);
			_unicode_to_glyph_index.setIntInt(0x0000000C, 0x0C);
			_unicode_to_glyph_index.setIntInt(0x0000000D, 0x0D);
			_unicode_to_glyph_index.setIntInt(0x0000000E, 0x0E);
			_unicode_to_glyph_index.setIntInt(0x0000000F, 0x0F);
			_unicode_to_glyph_index.setIntInt(0x00000010, 0x10);
			_unicode_to_glyph_index.setIntInt(0x00000011, 0x11);
			_unicode_to_glyph_index.setIntInt(0x00000012, 0x12);
			_unicode_to_glyph_index.setIntInt(0x00000013, 0x13);
			_unicode_to_glyph_index.setIntInt(0x00000014, 0x14);
			_unicode_to_glyph_index.setIntInt(0x00000015, 0x15);
			_unicode_to_glyph_index.setIntInt(0x00000016, 0x16);
			_unicode_to_glyph_index.setIntInt(0x00000017, 0x17);
			_unicode_to_glyph_index.setIntInt(0x00000018, 0x18);
			_unicode_to_glyph_index.setIntInt(0x00000019, 0x19);
			_unicode_to_glyph_index.setIntInt(0x0000001A, 0x1A);
			_unicode_to_glyph_index.setIntInt(0x0000001B, 0x1B);
			_unicode_to_glyph_index.setIntInt(0x0000001C, 0x1C);
			_unicode_to_glyph_index.setIntInt(0x0000001D, 0x1D);
			_unicode_to_glyph_index.setIntInt(0x0000001E, 0x1E);
			_unicode_to_glyph_index.setIntInt(0x0000001F, 0x1F);
			_unicode_to_glyph_index.setIntInt(0x00000020, 0x20);
			_unicode_to_glyph_index.setIntInt(0x00000021, 0x21);
			_unicode_to_glyph_index.setIntInt(0x00000022, 0x22);
			_unicode_to_glyph_index.setIntInt(0x00000023, 0x23);
			_unicode_to_glyph_index.setIntInt(0x00000024, 0x24);
			_unicode_to_glyph_index.setIntInt(0x00000025, 0x25);
			_unicode_to_glyph_index.setIntInt(0x00000026, 0x26);
			_unicode_to_glyph_index.setIntInt(0x00000027, 0x27);
			_unicode_to_glyph_index.setIntInt(0x00000028, 0x28);
			_unicode_to_glyph_index.setIntInt(0x00000029, 0x29);
			_unicode_to_glyph_index.setIntInt(0x0000002A, 0x2A);
			_unicode_to_glyph_index.setIntInt(0x0000002B, 0x2B);
			_unicode_to_glyph_index.setIntInt(0x0000002C, 0x2C);
			_unicode_to_glyph_index.setIntInt(0x0000002D, 0x2D);
			_unicode_to_glyph_index.setIntInt(0x0000002E, 0x2E);
			_unicode_to_glyph_index.setIntInt(0x0000002F, 0x2F);
			_unicode_to_glyph_index.setIntInt(0x00000030, 0x30);
			_unicode_to_glyph_index.setIntInt(0x00000031, 0x31);
			_unicode_to_glyph_index.setIntInt(0x00000032, 0x32);
			_unicode_to_glyph_index.setIntInt(0x00000033, 0x33);
			_unicode_to_glyph_index.setIntInt(0x00000034, 0x34);
			_unicode_to_glyph_index.setIntInt(0x00000035, 0x35);
			_unicode_to_glyph_index.setIntInt(0x00000036, 0x36);
			_unicode_to_glyph_index.setIntInt(0x00000037, 0x37);
			_unicode_to_glyph_index.setIntInt(0x00000038, 0x38);
			_unicode_to_glyph_index.setIntInt(0x00000039, 0x39);
			_unicode_to_glyph_index.setIntInt(0x0000003A, 0x3A);
			_unicode_to_glyph_index.setIntInt(0x0000003B, 0x3B);
			_unicode_to_glyph_index.setIntInt(0x0000003C, 0x3C);
			_unicode_to_glyph_index.setIntInt(0x0000003D, 0x3D);
			_unicode_to_glyph_index.setIntInt(0x0000003E, 0x3E);
			_unicode_to_glyph_index.setIntInt(0x0000003F, 0x3F);
			_unicode_to_glyph_index.setIntInt(0x00000040, 0x40);
			_unicode_to_glyph_index.setIntInt(0x00000041, 0x41);
			_unicode_to_glyph_index.setIntInt(0x00000042, 0x42);
			_unicode_to_glyph_index.setIntInt(0x00000043, 0x43);
			_unicode_to_glyph_index.setIntInt(0x00000044, 0x44);
			_unicode_to_glyph_index.setIntInt(0x00000045, 0x45);
			_unicode_to_glyph_index.setIntInt(0x00000046, 0x46);
			_unicode_to_glyph_index.setIntInt(0x00000047, 0x47);
			_unicode_to_glyph_index.setIntInt(0x00000048, 0x48);
			_unicode_to_glyph_index.setIntInt(0x00000049, 0x49);
			_unicode_to_glyph_index.setIntInt(0x0000004A, 0x4A);
			_unicode_to_glyph_index.setIntInt(0x0000004B, 0x4B);
			_unicode_to_glyph_index.setIntInt(0x0000004C, 0x4C);
			_unicode_to_glyph_index.setIntInt(0x0000004D, 0x4D);
			_unicode_to_glyph_index.setIntInt(0x0000004E, 0x4E);
			_unicode_to_glyph_index.setIntInt(0x0000004F, 0x4F);
			_unicode_to_glyph_index.setIntInt(0x00000050, 0x50);
			_unicode_to_glyph_index.setIntInt(0x00000051, 0x51);
			_unicode_to_glyph_index.setIntInt(0x00000052, 0x52);
			_unicode_to_glyph_index.setIntInt(0x00000053, 0x53);
			_unicode_to_glyph_index.setIntInt(0x00000054, 0x54);
			_unicode_to_glyph_index.setIntInt(0x00000055, 0x55);
			_unicode_to_glyph_index.setIntInt(0x00000056, 0x56);
			_unicode_to_glyph_index.setIntInt(0x00000057, 0x57);
			_unicode_to_glyph_index.setIntInt(0x00000058, 0x58);
			_unicode_to_glyph_index.setIntInt(0x00000059, 0x59);
			_unicode_to_glyph_index.setIntInt(0x0000005A, 0x5A);
			_unicode_to_glyph_index.setIntInt(0x0000005B, 0x5B);
			_unicode_to_glyph_index.setIntInt(0x0000005C, 0x5C);
			_unicode_to_glyph_index.setIntInt(0x0000005D, 0x5D);
			_unicode_to_glyph_index.setIntInt(0x0000005E, 0x5E);
			_unicode_to_glyph_index.setIntInt(0x0000005F, 0x5F);
			_unicode_to_glyph_index.setIntInt(0x00000060, 0x60);
			_unicode_to_glyph_index.setIntInt(0x00000061, 0x61);
			_unicode_to_glyph_index.setIntInt(0x00000062, 0x62);
			_unicode_to_glyph_index.setIntInt(0x00000063, 0x63);
			_unicode_to_glyph_index.setIntInt(0x00000064, 0x64);
			_unicode_to_glyph_index.setIntInt(0x00000065, 0x65);
			_unicode_to_glyph_index.setIntInt(0x00000066, 0x66);
			_unicode_to_glyph_index.setIntInt(0x00000067, 0x67);
			_unicode_to_glyph_index.setIntInt(0x00000068, 0x68);
			_unicode_to_glyph_index.setIntInt(0x00000069, 0x69);
			_unicode_to_glyph_index.setIntInt(0x0000006A, 0x6A);
			_unicode_to_glyph_index.setIntInt(0x0000006B, 0x6B);
			_unicode_to_glyph_index.setIntInt(0x0000006C, 0x6C);
			_unicode_to_glyph_index.setIntInt(0x0000006D, 0x6D);
			_unicode_to_glyph_index.setIntInt(0x0000006E, 0x6E);
			_unicode_to_glyph_index.setIntInt(0x0000006F, 0x6F);
			_unicode_to_glyph_index.setIntInt(0x00000070, 0x70);
			_unicode_to_glyph_index.setIntInt(0x00000071, 0x71);
			_unicode_to_glyph_index.setIntInt(0x00000072, 0x72);
			_unicode_to_glyph_index.setIntInt(0x00000073, 0x73);
			_unicode_to_glyph_index.setIntInt(0x00000074, 0x74);
			_unicode_to_glyph_index.setIntInt(0x00000075, 0x75);
			_unicode_to_glyph_index.setIntInt(0x00000076, 0x76);
			_unicode_to_glyph_index.setIntInt(0x00000077, 0x77);
			_unicode_to_glyph_index.setIntInt(0x00000078, 0x78);
			_unicode_to_glyph_index.setIntInt(0x00000079, 0x79);
			_unicode_to_glyph_index.setIntInt(0x0000007A, 0x7A);
			_unicode_to_glyph_index.setIntInt(0x0000007B, 0x7B);
			_unicode_to_glyph_index.setIntInt(0x0000007C, 0x7C);
			_unicode_to_glyph_index.setIntInt(0x0000007D, 0x7D);
			_unicode_to_glyph_index.setIntInt(0x0000007E, 0x7E);
			_unicode_to_glyph_index.setIntInt(0x0000007F, 0x7F);
			// From here to the 0x9F entry the keys are not 0x80–0x9F but larger code points, each
			// sent to one value in that band; getGlyphIndex(0x2026) finds its key and returns
			// 0x85. Because no key equals 0x80 through 0x9F, getGlyphIndex(0x85) falls through to
			// 0.
			_unicode_to_glyph_index.setIntInt(0x20AC, 0x80);
			// Value 0x81 is skipped between the previous entry and this one, so no input can ever
			// return 0x81.
			_unicode_to_glyph_index.setIntInt(0x201A, 0x82);
			_unicode_to_glyph_index.setIntInt(0x0192, 0x83);
			_unicode_to_glyph_index.setIntInt(0x201E, 0x84);
			_unicode_to_glyph_index.setIntInt(0x2026, 0x85);
			_unicode_to_glyph_index.setIntInt(0x2020, 0x86);
			_unicode_to_glyph_index.setIntInt(0x2021, 0x87);
			_unicode_to_glyph_index.setIntInt(0x02C6, 0x88);
			_unicode_to_glyph_index.setIntInt(0x2030, 0x89);
			_unicode_to_glyph_index.setIntInt(0x0160, 0x8A);
			_unicode_to_glyph_index.setIntInt(0x2039, 0x8B);
			_unicode_to_glyph_index.setIntInt(0x0152, 0x8C);
			// Value 0x8D is skipped just before this entry, and values 0x8F and 0x90 just after
			// it, so none of the three is ever returned.
			_unicode_to_glyph_index.setIntInt(0x017D, 0x8E);
			_unicode_to_glyph_index.setIntInt(0x2018, 0x91);
			_unicode_to_glyph_index.setIntInt(0x2019, 0x92);
			_unicode_to_glyph_index.setIntInt(0x201C, 0x93);
			_unicode_to_glyph_index.setIntInt(0x201D, 0x94);
			_unicode_to_glyph_index.setIntInt(0x2022, 0x95);
			_unicode_to_glyph_index.setIntInt(0x2013, 0x96);
			_unicode_to_glyph_index.setIntInt(0x2014, 0x97);
			_unicode_to_glyph_index.setIntInt(0x02DC, 0x98);
			_unicode_to_glyph_index.setIntInt(0x2122, 0x99);
			_unicode_to_glyph_index.setIntInt(0x0161, 0x9A);
			_unicode_to_glyph_index.setIntInt(0x203A, 0x9B);
			_unicode_to_glyph_index.setIntInt(0x0153, 0x9C);
			// Value 0x9D is skipped just before this entry; it is the last of the five byte values
			// that no key yields.
			_unicode_to_glyph_index.setIntInt(0x017E, 0x9E);
			// Closes the band with 27 entries; within it the values ascend but the keys do not, so
			// finding which key yields a given value means scanning the band rather than relying
			// on sorted keys.
			_unicode_to_glyph_index.setIntInt(0x0178, 0x9F);
			// Keys 0xA0 through 0xFF again map to identical values, so getGlyphIndex(0xE9) returns
			// 0xE9. Together with the first block, any input from 0x00 to 0xFF outside 0x80–0x9F
			// returns itself.
			_unicode_to_glyph_index.setIntInt(0x00A0, 0xA0);
			_unicode_to_glyph_index.setIntInt(0x00A1, 0xA1);
			_unicode_to_glyph_index.setIntInt(0x00A2, 0xA2);
			_unicode_to_glyph_index.setIntInt(0x00A3, 0xA3);
			_unicode_to_glyph_index.setIntInt(0x00A4, 0xA4);
			_unicode_to_glyph_index.setIntInt(0x00A5, 0xA5);
			_unicode_to_glyph_index.setIntInt(0x00A6, 0xA6);
			_unicode_to_glyph_index.setIntInt(0x00A7, 0xA7);
			_unicode_to_glyph_index.setIntInt(0x00A8, 0xA8);
			_unicode_to_glyph_index.setIntInt(0x00A9, 0xA9);
			_unicode_to_glyph_index.setIntInt(0x00AA, 0xAA);
			_unicode_to_glyph_index.setIntInt(0x00AB, 0xAB);
			_unicode_to_glyph_index.setIntInt(0x00AC, 0xAC);
			_unicode_to_glyph_index.setIntInt(0x00AD, 0xAD);
			_unicode_to_glyph_index.setIntInt(0x00AE, 0xAE);
			_unicode_to_glyph_index.setIntInt(0x00AF, 0xAF);
			_unicode_to_glyph_index.setIntInt(0x00B0, 0xB0);
			_unicode_to_glyph_index.setIntInt(0x00B1, 0xB1);
			_unicode_to_glyph_index.setIntInt(0x00B2, 0xB2);
			_unicode_to_glyph_index.setIntInt(0x00B3, 0xB3);
			_unicode_to_glyph_index.setIntInt(0x00B4, 0xB4);
			_unicode_to_glyph_index.setIntInt(0x00B5, 0xB5);
			_unicode_to_glyph_index.setIntInt(0x00B6, 0xB6);
			_unicode_to_glyph_index.setIntInt(0x00B7, 0xB7);
			_unicode_to_glyph_index.setIntInt(0x00B8, 0xB8);
			_unicode_to_glyph_index.setIntInt(0x00B9, 0xB9);
			_unicode_to_glyph_index.setIntInt(0x00BA, 0xBA);
			_unicode_to_glyph_index.setIntInt(0x00BB, 0xBB);
			_unicode_to_glyph_index.setIntInt(0x00BC, 0xBC);
			_unicode_to_glyph_index.setIntInt(0x00BD, 0xBD);
			_unicode_to_glyph_index.setIntInt(0x00BE, 0xBE);
			_unicode_to_glyph_index.setIntInt(0x00BF, 0xBF);
			_unicode_to_glyph_index.setIntInt(0x00C0, 0xC0);
			_unicode_to_glyph_index.setIntInt(0x00C1, 0xC1);
			_unicode_to_glyph_index.setIntInt(0x00C2, 0xC2);
			_unicode_to_glyph_index.setIntInt(0x00C3, 0xC3);
			_unicode_to_glyph_index.setIntInt(0x00C4, 0xC4);
			_unicode_to_glyph_index.setIntInt(0x00C5, 0xC5);
			_unicode_to_glyph_index.setIntInt(0x00C6, 0xC6);
			_unicode_to_glyph_index.setIntInt(0x00C7, 0xC7);
			_unicode_to_glyph_index.setIntInt(0x00C8, 0xC8);
			_unicode_to_glyph_index.setIntInt(0x00C9, 0xC9);
			_unicode_to_glyph_index.setIntInt(0x00CA, 0xCA);
			_unicode_to_glyph_index.setIntInt(0x00CB, 0xCB);
			_unicode_to_glyph_index.setIntInt(0x00CC, 0xCC);
			_unicode_to_glyph_index.setIntInt(0x00CD, 0xCD);
			_unicode_to_glyph_index.setIntInt(0x00CE, 0xCE);
			_unicode_to_glyph_index.setIntInt(0x00CF, 0xCF);
			_unicode_to_glyph_index.setIntInt(0x00D0, 0xD0);
			_unicode_to_glyph_index.setIntInt(0x00D1, 0xD1);
			_unicode_to_glyph_index.setIntInt(0x00D2, 0xD2);
			_unicode_to_glyph_index.setIntInt(0x00D3, 0xD3);
			_unicode_to_glyph_index.setIntInt(0x00D4, 0xD4);
			_unicode_to_glyph_index.setIntInt(0x00D5, 0xD5);
			_unicode_to_glyph_index.setIntInt(0x00D6, 0xD6);
			_unicode_to_glyph_index.setIntInt(0x00D7, 0xD7);
			_unicode_to_glyph_index.setIntInt(0x00D8, 0xD8);
			_unicode_to_glyph_index.setIntInt(0x00D9, 0xD9);
			_unicode_to_glyph_index.setIntInt(0x00DA, 0xDA);
			_unicode_to_glyph_index.setIntInt(0x00DB, 0xDB);
			_unicode_to_glyph_index.setIntInt(0x00DC, 0xDC);
			_unicode_to_glyph_index.setIntInt(0x00DD, 0xDD);
			_unicode_to_glyph_index.setIntInt(0x00DE, 0xDE);
			_unicode_to_glyph_index.setIntInt(0x00DF, 0xDF);
			_unicode_to_glyph_index.setIntInt(0x00E0, 0xE0);
			_unicode_to_glyph_index.setIntInt(0x00E1, 0xE1);
			_unicode_to_glyph_index.setIntInt(0x00E2, 0xE2);
			_unicode_to_glyph_index.setIntInt(0x00E3, 0xE3);
			_unicode_to_glyph_index.setIntInt(0x00E4, 0xE4);
			_unicode_to_glyph_index.setIntInt(0x00E5, 0xE5);
			_unicode_to_glyph_index.setIntInt(0x00E6, 0xE6);
			_unicode_to_glyph_index.setIntInt(0x00E7, 0xE7);
			_unicode_to_glyph_index.setIntInt(0x00E8, 0xE8);
			_unicode_to_glyph_index.setIntInt(0x00E9, 0xE9);
			_unicode_to_glyph_index.setIntInt(0x00EA, 0xEA);
			_unicode_to_glyph_index.setIntInt(0x00EB, 0xEB);
			_unicode_to_glyph_index.setIntInt(0x00EC, 0xEC);
			_unicode_to_glyph_index.setIntInt(0x00ED, 0xED);
			_unicode_to_glyph_index.setIntInt(0x00EE, 0xEE);
			_unicode_to_glyph_index.setIntInt(0x00EF, 0xEF);
			_unicode_to_glyph_index.setIntInt(0x00F0, 0xF0);
			_unicode_to_glyph_index.setIntInt(0x00F1, 0xF1);
			_unicode_to_glyph_index.setIntInt(0x00F2, 0xF2);
			_unicode_to_glyph_index.setIntInt(0x00F3, 0xF3);
			_unicode_to_glyph_index.setIntInt(0x00F4, 0xF4);
			_unicode_to_glyph_index.setIntInt(0x00F5, 0xF5);
			_unicode_to_glyph_index.setIntInt(0x00F6, 0xF6);
			_unicode_to_glyph_index.setIntInt(0x00F7, 0xF7);
			_unicode_to_glyph_index.setIntInt(0x00F8, 0xF8);
			_unicode_to_glyph_index.setIntInt(0x00F9, 0xF9);
			_unicode_to_glyph_index.setIntInt(0x00FA, 0xFA);
			_unicode_to_glyph_index.setIntInt(0x00FB, 0xFB);
			_unicode_to_glyph_index.setIntInt(0x00FC, 0xFC);
			_unicode_to_glyph_index.setIntInt(0x00FD, 0xFD);
			_unicode_to_glyph_index.setIntInt(0x00FE, 0xFE);
			// Last identity entry; above 0xFF only the 27 band keys give a non-zero result, so
			// getGlyphIndex(0x0100) returns 0.
			_unicode_to_glyph_index.setIntInt(0x00FF, 0xFF);
		}

		/// <summary>
		/// Returns the value stored for code_point, always within 0x00–0xFF, or 0 when the table
		/// has no entry. The result alone cannot tell a caller whether it passed 0x00 or an
		/// unmapped code point, since both give 0. Negative values and anything above 0x2122 are
		/// never keys and also give 0.
		/// </summary>
		public static int getGlyphIndex(int code_point)
		{
			// The presence check comes first so that getInt is only asked for keys the constructor
			// inserted; every other input takes the fallback below.
			if (_unicode_to_glyph_index.containsKeyInt(code_point))
			{
				// Key found: the stored byte value is returned as-is, e.g. 0x201C gives 0x93.
				return _unicode_to_glyph_index.getInt(code_point);
			}

			// Fallback for every unmapped input, such as 0x80 or 0x0100; it equals the value
			// stored for key 0x00.
			return 0;
		}
	}
}
