/*
 * Builds a fixed table from integer code points to byte values and answers lookups against it, in
 * the same shape as CodePage1252. A static constructor fills a shared map once before
 * getGlyphIndex can run, and getGlyphIndex reads that map, returning 0 for anything absent. Keys
 * 0x00–0x7F map to themselves, and 18 entries fill part of the 0x80–0x9F band with the same
 * key/value pairs CodePage1252 uses there. Most entries for values 0xA0–0xFE come from keys
 * 0x0384–0x03CE. Fewer values are reachable than in CodePage1252, so more inputs fall through to
 * 0.
 */
using ibex4.collections;

namespace ibex4.fonts
{
	/// <summary>
	/// Abstract with only static members, so it is not instantiated; lookups go through the type
	/// name and every caller shares one map.
	/// </summary>
	public abstract class CodePage1253
	{
		/// <summary>
		/// Maps code point to byte value; it is written only in the static constructor and read
		/// only by getGlyphIndex. It holds 239 entries (128 + 18 + 93). Byte values 0x81, 0x88,
		/// 0x8A, 0x8C–0x90, 0x98, 0x9A, 0x9C–0x9F, 0xAA, 0xD2 and 0xFF have no key and can never be
		/// returned.
		/// </summary>
		static ibex4.collections.GenericMap _unicode_to_glyph_index;
		/// <summary>
		/// Runs once, before the first access to getGlyphIndex, with the runtime making other
		/// threads wait for it to finish. All keys are distinct, so no entry overwrites another. An
		/// exception here would leave the type unusable for the rest of the process.
		/// </summary>
		static CodePage1253()
		{
			// Created first so that every insertion below and every later lookup has a non-null
			// map.
			_unicode_to_glyph_index = new ibex4.collections.GenericMap();
			// Identity block for 0x00–0x7F, the same as in CodePage1252, so getGlyphIndex(0x7A)
			// returns 0x7A in either class.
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
			// The band entries are a subset of CodePage1252's: each key here appears there with
			// the same value, e.g. 0x2014 gives 0x97 in both. Keys such as 0x0160 or 0x02DC, which
			// CodePage1252 maps, are absent here and return 0.
			_unicode_to_glyph_index.setIntInt(0x20AC, 0x80);
			_unicode_to_glyph_index.setIntInt(0x201A, 0x82);
			_unicode_to_glyph_index.setIntInt(0x0192, 0x83);
			_unicode_to_glyph_index.setIntInt(0x201E, 0x84);
			_unicode_to_glyph_index.setIntInt(0x2026, 0x85);
			_unicode_to_glyph_index.setIntInt(0x2020, 0x86);
			_unicode_to_glyph_index.setIntInt(0x2021, 0x87);
			// Value 0x88 is skipped before this entry and 0x8A after it, so neither can be
			// returned.
			_unicode_to_glyph_index.setIntInt(0x2030, 0x89);
			_unicode_to_glyph_index.setIntInt(0x2039, 0x8B);
			_unicode_to_glyph_index.setIntInt(0x2018, 0x91);
			_unicode_to_glyph_index.setIntInt(0x2019, 0x92);
			_unicode_to_glyph_index.setIntInt(0x201C, 0x93);
			_unicode_to_glyph_index.setIntInt(0x201D, 0x94);
			_unicode_to_glyph_index.setIntInt(0x2022, 0x95);
			_unicode_to_glyph_index.setIntInt(0x2013, 0x96);
			_unicode_to_glyph_index.setIntInt(0x2014, 0x97);
			_unicode_to_glyph_index.setIntInt(0x2122, 0x99);
			_unicode_to_glyph_index.setIntInt(0x203A, 0x9B);
			// From 0xA0 on, some keys keep their own value (0xA0 returns 0xA0), while others in
			// the same value range come from keys 0x0384 and above. So input 0xA1 returns 0 here,
			// whereas CodePage1252 returns 0xA1.
			_unicode_to_glyph_index.setIntInt(0x00A0, 0xA0);
			// Keys 0x0385 and 0x0386 take values 0xA1 and 0xA2 and do not follow the offset used
			// by most later entries: 0x0386 minus 0x2D0 would be 0xB6, yet it maps to 0xA2.
			_unicode_to_glyph_index.setIntInt(0x0385, 0xA1);
			_unicode_to_glyph_index.setIntInt(0x0386, 0xA2);
			_unicode_to_glyph_index.setIntInt(0x00A3, 0xA3);
			_unicode_to_glyph_index.setIntInt(0x00A4, 0xA4);
			_unicode_to_glyph_index.setIntInt(0x00A5, 0xA5);
			_unicode_to_glyph_index.setIntInt(0x00A6, 0xA6);
			_unicode_to_glyph_index.setIntInt(0x00A7, 0xA7);
			_unicode_to_glyph_index.setIntInt(0x00A8, 0xA8);
			_unicode_to_glyph_index.setIntInt(0x00A9, 0xA9);
			// Value 0xAA has no key and key 0xAA is absent too, so getGlyphIndex(0xAA) returns 0.
			_unicode_to_glyph_index.setIntInt(0x00AB, 0xAB);
			_unicode_to_glyph_index.setIntInt(0x00AC, 0xAC);
			_unicode_to_glyph_index.setIntInt(0x00AD, 0xAD);
			_unicode_to_glyph_index.setIntInt(0x00AE, 0xAE);
			// Key 0x2015 supplies value 0xAF; key 0xAF itself is not in this table and returns 0.
			_unicode_to_glyph_index.setIntInt(0x2015, 0xAF);
			_unicode_to_glyph_index.setIntInt(0x00B0, 0xB0);
			_unicode_to_glyph_index.setIntInt(0x00B1, 0xB1);
			_unicode_to_glyph_index.setIntInt(0x00B2, 0xB2);
			_unicode_to_glyph_index.setIntInt(0x00B3, 0xB3);
			// For this key and for every present key from 0x0388 through 0x03CE, the value equals
			// the key minus 0x2D0: 0x0384 minus 0x2D0 = 0xB4. Key 0xB4 itself is not in the table.
			_unicode_to_glyph_index.setIntInt(0x0384, 0xB4);
			_unicode_to_glyph_index.setIntInt(0x00B5, 0xB5);
			_unicode_to_glyph_index.setIntInt(0x00B6, 0xB6);
			_unicode_to_glyph_index.setIntInt(0x00B7, 0xB7);
			// The offset rule gives 0x0388 minus 0x2D0 = 0xB8. Keys 0x038B and 0x038D are not
			// entered, so values 0xBB and 0xBD come from keys 0xBB and 0xBD instead.
			_unicode_to_glyph_index.setIntInt(0x0388, 0xB8);
			_unicode_to_glyph_index.setIntInt(0x0389, 0xB9);
			_unicode_to_glyph_index.setIntInt(0x038A, 0xBA);
			_unicode_to_glyph_index.setIntInt(0x00BB, 0xBB);
			_unicode_to_glyph_index.setIntInt(0x038C, 0xBC);
			_unicode_to_glyph_index.setIntInt(0x00BD, 0xBD);
			_unicode_to_glyph_index.setIntInt(0x038E, 0xBE);
			_unicode_to_glyph_index.setIntInt(0x038F, 0xBF);
			// From 0x0390 to 0x03CE the keys run without gaps except 0x03A2, and each obeys the
			// offset, e.g. 0x03B1 minus 0x2D0 = 0xE1.
			_unicode_to_glyph_index.setIntInt(0x0390, 0xC0);
			_unicode_to_glyph_index.setIntInt(0x0391, 0xC1);
			_unicode_to_glyph_index.setIntInt(0x0392, 0xC2);
			_unicode_to_glyph_index.setIntInt(0x0393, 0xC3);
			_unicode_to_glyph_index.setIntInt(0x0394, 0xC4);
			_unicode_to_glyph_index.setIntInt(0x0395, 0xC5);
			_unicode_to_glyph_index.setIntInt(0x0396, 0xC6);
			_unicode_to_glyph_index.setIntInt(0x0397, 0xC7);
			_unicode_to_glyph_index.setIntInt(0x0398, 0xC8);
			_unicode_to_glyph_index.setIntInt(0x0399, 0xC9);
			_unicode_to_glyph_index.setIntInt(0x039A, 0xCA);
			_unicode_to_glyph_index.setIntInt(0x039B, 0xCB);
			_unicode_to_glyph_index.setIntInt(0x039C, 0xCC);
			_unicode_to_glyph_index.setIntInt(0x039D, 0xCD);
			_unicode_to_glyph_index.setIntInt(0x039E, 0xCE);
			_unicode_to_glyph_index.setIntInt(0x039F, 0xCF);
			_unicode_to_glyph_index.setIntInt(0x03A0, 0xD0);
			_unicode_to_glyph_index.setIntInt(0x03A1, 0xD1);
			// Key 0x03A2 is not entered, so value 0xD2 is never returned and getGlyphIndex(0x03A2)
			// falls through to 0.
			_unicode_to_glyph_index.setIntInt(0x03A3, 0xD3);
			_unicode_to_glyph_index.setIntInt(0x03A4, 0xD4);
			_unicode_to_glyph_index.setIntInt(0x03A5, 0xD5);
			_unicode_to_glyph_index.setIntInt(0x03A6, 0xD6);
			_unicode_to_glyph_index.setIntInt(0x03A7, 0xD7);
			_unicode_to_glyph_index.setIntInt(0x03A8, 0xD8);
			_unicode_to_glyph_index.setIntInt(0x03A9, 0xD9);
			_unicode_to_glyph_index.setIntInt(0x03AA, 0xDA);
			_unicode_to_glyph_index.setIntInt(0x03AB, 0xDB);
			_unicode_to_glyph_index.setIntInt(0x03AC, 0xDC);
			_unicode_to_glyph_index.setIntInt(0x03AD, 0xDD);
			_unicode_to_glyph_index.setIntInt(0x03AE, 0xDE);
			_unicode_to_glyph_index.setIntInt(0x03AF, 0xDF);
			_unicode_to_glyph_index.setIntInt(0x03B0, 0xE0);
			_unicode_to_glyph_index.setIntInt(0x03B1, 0xE1);
			_unicode_to_glyph_index.setIntInt(0x03B2, 0xE2);
			_unicode_to_glyph_index.setIntInt(0x03B3, 0xE3);
			_unicode_to_glyph_index.setIntInt(0x03B4, 0xE4);
			_unicode_to_glyph_index.setIntInt(0x03B5, 0xE5);
			_unicode_to_glyph_index.setIntInt(0x03B6, 0xE6);
			_unicode_to_glyph_index.setIntInt(0x03B7, 0xE7);
			_unicode_to_glyph_index.setIntInt(0x03B8, 0xE8);
			_unicode_to_glyph_index.setIntInt(0x03B9, 0xE9);
			_unicode_to_glyph_index.setIntInt(0x03BA, 0xEA);
			_unicode_to_glyph_index.setIntInt(0x03BB, 0xEB);
			_unicode_to_glyph_index.setIntInt(0x03BC, 0xEC);
			_unicode_to_glyph_index.setIntInt(0x03BD, 0xED);
			_unicode_to_glyph_index.setIntInt(0x03BE, 0xEE);
			_unicode_to_glyph_index.setIntInt(0x03BF, 0xEF);
			_unicode_to_glyph_index.setIntInt(0x03C0, 0xF0);
			_unicode_to_glyph_index.setIntInt(0x03C1, 0xF1);
			_unicode_to_glyph_index.setIntInt(0x03C2, 0xF2);
			_unicode_to_glyph_index.setIntInt(0x03C3, 0xF3);
			_unicode_to_glyph_index.setIntInt(0x03C4, 0xF4);
			_unicode_to_glyph_index.setIntInt(0x03C5, 0xF5);
			_unicode_to_glyph_index.setIntInt(0x03C6, 0xF6);
			_unicode_to_glyph_index.setIntInt(0x03C7, 0xF7);
			_unicode_to_glyph_index.setIntInt(0x03C8, 0xF8);
			_unicode_to_glyph_index.setIntInt(0x03C9, 0xF9);
			_unicode_to_glyph_index.setIntInt(0x03CA, 0xFA);
			_unicode_to_glyph_index.setIntInt(0x03CB, 0xFB);
			_unicode_to_glyph_index.setIntInt(0x03CC, 0xFC);
			_unicode_to_glyph_index.setIntInt(0x03CD, 0xFD);
			// Final entry: 0x03CE minus 0x2D0 = 0xFE, and no entry produces 0xFF. Keys 0xC0–0xFF
			// are absent, so getGlyphIndex(0xE9) returns 0 here although CodePage1252 returns
			// 0xE9.
			_unicode_to_glyph_index.setIntInt(0x03CE, 0xFE);
		}

		/// <summary>
		/// Same contract as CodePage1252.getGlyphIndex: it returns the mapped value, within
		/// 0x00–0xFE, or 0 when code_point has no entry, and 0x00 and unmapped inputs give the same
		/// 0. Negative inputs and inputs above 0x2122 are never keys.
		/// </summary>
		public static int getGlyphIndex(int code_point)
		{
			// Checks presence before reading so that getInt is only called for keys the
			// constructor inserted.
			if (_unicode_to_glyph_index.containsKeyInt(code_point))
			{
				// Returns the stored value unchanged; for example 0x03C9 gives 0xF9, again the key
				// minus 0x2D0.
				return _unicode_to_glyph_index.getInt(code_point);
			}

			// Reached for every unmapped input, such as 0x00E9, 0x0160 or 0x03A2.
			return 0;
		}
	}
}
