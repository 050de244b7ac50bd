/*
 * Builds a fixed table, once per process, that maps integer keys to byte-sized values from 0x00 to
 * 0xFF, and answers single lookups against it. The static constructor fills the private map before
 * getGlyphIndex can first run. Nothing shown writes to the map afterwards, so every lookup reads
 * the same finished table. Keys 0x00–0x7F map to themselves. The 0x80–0xFF range is filled partly
 * from matching keys and partly from substituted ones, and leaves a few values with no key at all.
 * Any key the table was not given yields 0.
 */
using ibex4.collections;

namespace ibex4.fonts{
	/// <summary>
	/// Abstract and holding only static members, so it cannot be instantiated directly; callers
	/// reach the table only through the static getGlyphIndex.
	/// </summary>
	public abstract class CodePage1254{

		/// <summary>
		/// Populated only in the static constructor and read only in getGlyphIndex. It ends up with
		/// 249 entries: 128 for 0x00–0x7F, 25 for the 0x80–0x9F block and 96 for 0xA0–0xFF. No key
		/// is set twice and no value appears twice, so each output value has at most one key
		/// leading to it.
		/// </summary>
		private static GenericMap _unicode_to_glyph_index;

		/// <summary>
		/// The runtime runs a static constructor once, before the first access to the class's
		/// static members, so the map is complete before any lookup. Entries are added in ascending
		/// output order, one block per value range; the order of the calls has no effect on lookup
		/// results because no key repeats.
		/// </summary>
		static CodePage1254(){
			_unicode_to_glyph_index = new GenericMap();
			// Identity block: for keys 0x00 through 0x7F the output equals the key, for example
			// 0x41 gives 0x41.
			_unicode_to_glyph_index.setIntInt(0x0000, 0x00);
			_unicode_to_glyph_index.setIntInt(0x0001, 0x01);
			_unicode_to_glyph_index.setIntInt(0x0002, 0x02);
			_unicode_to_glyph_index.setIntInt(0x0003, 0x03);
			_unicode_to_glyph_index.setIntInt(0x0004, 0x04);
			_unicode_to_glyph_index.setIntInt(0x0005, 0x05);
			_unicode_to_glyph_index.setIntInt(0x0006, 0x06);
			_unicode_to_glyph_index.setIntInt(0x0007, 0x07);
			_unicode_to_glyph_index.setIntInt(0x0008, 0x08);
			_unicode_to_glyph_index.setIntInt(0x0009, 0x09);
			_unicode_to_glyph_index.setIntInt(0x000a, 0x0a);
			_unicode_to_glyph_index.setIntInt(0x000b, 0x0b);
			_unicode_to_glyph_index.setIntInt(0x000c, 0x0c);
			_unicode_to_glyph_index.setIntInt(0x000d, 0x0d);
			_unicode_to_glyph_index.setIntInt(0x000e, 0x0e);
			_unicode_to_glyph_index.setIntInt(0x000f, 0x0f);
			_unicode_to_glyph_index.setIntInt(0x0010, 0x10);
			_unicode_to_glyph_index.setIntInt(0x0011, 0x11);
			_unicode_to_glyph_index.setIntInt(0x0012, 0x12);
			_unicode_to_glyph_index.setIntInt(0x0013, 0x13);
			_unicode_to_glyph_index.setIntInt(0x0014, 0x14);
			_unicode_to_glyph_index.setIntInt(0x0015, 0x15);
			_unicode_to_glyph_index.setIntInt(0x0016, 0x16);
			_unicode_to_glyph_index.setIntInt(0x0017, 0x17);
			_unicode_to_glyph_index.setIntInt(0x0018, 0x18);
			_unicode_to_glyph_index.setIntInt(0x0019, 0x19);
			_unicode_to_glyph_index.setIntInt(0x001a, 0x1a);
			_unicode_to_glyph_index.setIntInt(0x001b, 0x1b);
			_unicode_to_glyph_index.setIntInt(0x001c, 0x1c);
			_unicode_to_glyph_index.setIntInt(0x001d, 0x1d);
			_unicode_to_glyph_index.setIntInt(0x001e, 0x1e);
			_unicode_to_glyph_index.setIntInt(0x001f, 0x1f);
			_unicode_to_glyph_index.setIntInt(0x0020, 0x20);
			_unicode_to_glyph_index.setIntInt(0x0021, 0x21);
			_unicode_to_glyph_index.setIntInt(0x0022, 0x22);
			_unicode_to_glyph_index.setIntInt(0x0023, 0x23);
			_unicode_to_glyph_index.setIntInt(0x0024, 0x24);
			_unicode_to_glyph_index.setIntInt(0x0025, 0x25);
			_unicode_to_glyph_index.setIntInt(0x0026, 0x26);
			_unicode_to_glyph_index.setIntInt(0x0027, 0x27);
			_unicode_to_glyph_index.setIntInt(0x0028, 0x28);
			_unicode_to_glyph_index.setIntInt(0x0029, 0x29);
			_unicode_to_glyph_index.setIntInt(0x002a, 0x2a);
			_unicode_to_glyph_index.setIntInt(0x002b, 0x2b);
			_unicode_to_glyph_index.setIntInt(0x002c, 0x2c);
			_unicode_to_glyph_index.setIntInt(0x002d, 0x2d);
			_unicode_to_glyph_index.setIntInt(0x002e, 0x2e);
			_unicode_to_glyph_index.setIntInt(0x002f, 0x2f);
			_unicode_to_glyph_index.setIntInt(0x0030, 0x30);
			_unicode_to_glyph_index.setIntInt(0x0031, 0x31);
			_unicode_to_glyph_index.setIntInt(0x0032, 0x32);
			_unicode_to_glyph_index.setIntInt(0x0033, 0x33);
			_unicode_to_glyph_index.setIntInt(0x0034, 0x34);
			_unicode_to_glyph_index.setIntInt(0x0035, 0x35);
			_unicode_to_glyph_index.setIntInt(0x0036, 0x36);
			_unicode_to_glyph_index.setIntInt(0x0037, 0x37);
			_unicode_to_glyph_index.setIntInt(0x0038, 0x38);
			_unicode_to_glyph_index.setIntInt(0x0039, 0x39);
			_unicode_to_glyph_index.setIntInt(0x003a, 0x3a);
			_unicode_to_glyph_index.setIntInt(0x003b, 0x3b);
			_unicode_to_glyph_index.setIntInt(0x003c, 0x3c);
			_unicode_to_glyph_index.setIntInt(0x003d, 0x3d);
			_unicode_to_glyph_index.setIntInt(0x003e, 0x3e);
			_unicode_to_glyph_index.setIntInt(0x003f, 0x3f);
			_unicode_to_glyph_index.setIntInt(0x0040, 0x40);
			_unicode_to_glyph_index.setIntInt(0x0041, 0x41);
			_unicode_to_glyph_index.setIntInt(0x0042, 0x42);
			_unicode_to_glyph_index.setIntInt(0x0043, 0x43);
			_unicode_to_glyph_index.setIntInt(0x0044, 0x44);
			_unicode_to_glyph_index.setIntInt(0x0045, 0x45);
			_unicode_to_glyph_index.setIntInt(0x0046, 0x46);
			_unicode_to_glyph_index.setIntInt(0x0047, 0x47);
			_unicode_to_glyph_index.setIntInt(0x0048, 0x48);
			_unicode_to_glyph_index.setIntInt(0x0049, 0x49);
			_unicode_to_glyph_index.setIntInt(0x004a, 0x4a);
			_unicode_to_glyph_index.setIntInt(0x004b, 0x4b);
			_unicode_to_glyph_index.setIntInt(0x004c, 0x4c);
			_unicode_to_glyph_index.setIntInt(0x004d, 0x4d);
			_unicode_to_glyph_index.setIntInt(0x004e, 0x4e);
			_unicode_to_glyph_index.setIntInt(0x004f, 0x4f);
			_unicode_to_glyph_index.setIntInt(0x0050, 0x50);
			_unicode_to_glyph_index.setIntInt(0x0051, 0x51);
			_unicode_to_glyph_index.setIntInt(0x0052, 0x52);
			_unicode_to_glyph_index.setIntInt(0x0053, 0x53);
			_unicode_to_glyph_index.setIntInt(0x0054, 0x54);
			_unicode_to_glyph_index.setIntInt(0x0055, 0x55);
			_unicode_to_glyph_index.setIntInt(0x0056, 0x56);
			_unicode_to_glyph_index.setIntInt(0x0057, 0x57);
			_unicode_to_glyph_index.setIntInt(0x0058, 0x58);
			_unicode_to_glyph_index.setIntInt(0x0059, 0x59);
			_unicode_to_glyph_index.setIntInt(0x005a, 0x5a);
			_unicode_to_glyph_index.setIntInt(0x005b, 0x5b);
			_unicode_to_glyph_index.setIntInt(0x005c, 0x5c);
			_unicode_to_glyph_index.setIntInt(0x005d, 0x5d);
			_unicode_to_glyph_index.setIntInt(0x005e, 0x5e);
			_unicode_to_glyph_index.setIntInt(0x005f, 0x5f);
			_unicode_to_glyph_index.setIntInt(0x0060, 0x60);
			_unicode_to_glyph_index.setIntInt(0x0061, 0x61);
			_unicode_to_glyph_index.setIntInt(0x0062, 0x62);
			_unicode_to_glyph_index.setIntInt(0x0063, 0x63);
			_unicode_to_glyph_index.setIntInt(0x0064, 0x64);
			_unicode_to_glyph_index.setIntInt(0x0065, 0x65);
			_unicode_to_glyph_index.setIntInt(0x0066, 0x66);
			_unicode_to_glyph_index.setIntInt(0x0067, 0x67);
			_unicode_to_glyph_index.setIntInt(0x0068, 0x68);
			_unicode_to_glyph_index.setIntInt(0x0069, 0x69);
			_unicode_to_glyph_index.setIntInt(0x006a, 0x6a);
			_unicode_to_glyph_index.setIntInt(0x006b, 0x6b);
			_unicode_to_glyph_index.setIntInt(0x006c, 0x6c);
			_unicode_to_glyph_index.setIntInt(0x006d, 0x6d);
			_unicode_to_glyph_index.setIntInt(0x006e, 0x6e);
			_unicode_to_glyph_index.setIntInt(0x006f, 0x6f);
			_unicode_to_glyph_index.setIntInt(0x0070, 0x70);
			_unicode_to_glyph_index.setIntInt(0x0071, 0x71);
			_unicode_to_glyph_index.setIntInt(0x0072, 0x72);
			_unicode_to_glyph_index.setIntInt(0x0073, 0x73);
			_unicode_to_glyph_index.setIntInt(0x0074, 0x74);
			_unicode_to_glyph_index.setIntInt(0x0075, 0x75);
			_unicode_to_glyph_index.setIntInt(0x0076, 0x76);
			_unicode_to_glyph_index.setIntInt(0x0077, 0x77);
			_unicode_to_glyph_index.setIntInt(0x0078, 0x78);
			_unicode_to_glyph_index.setIntInt(0x0079, 0x79);
			_unicode_to_glyph_index.setIntInt(0x007a, 0x7a);
			_unicode_to_glyph_index.setIntInt(0x007b, 0x7b);
			_unicode_to_glyph_index.setIntInt(0x007c, 0x7c);
			_unicode_to_glyph_index.setIntInt(0x007d, 0x7d);
			_unicode_to_glyph_index.setIntInt(0x007e, 0x7e);
			_unicode_to_glyph_index.setIntInt(0x007f, 0x7f);

			// Sparse block for outputs 0x80–0x9F. The keys lie well outside that range; for
			// example, key 0x20AC gives 0x80. Outputs 0x81, 0x8D–0x90, 0x9D and 0x9E are assigned
			// to no key, so no input can produce them.
			_unicode_to_glyph_index.setIntInt(0x20AC, 0x80);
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
			// Output jumps from 0x8C to 0x91 here; 0x8D through 0x90 are skipped.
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
			// Last entry of the sparse block. Output 0x9F is reached only from key 0x0178, after
			// 0x9D and 0x9E are skipped.
			_unicode_to_glyph_index.setIntInt(0x0178, 0x9F);

			// Block for outputs 0xA0–0xFF. All 96 values are covered, and most keys equal their
			// output. Six outputs (0xD0, 0xDD, 0xDE, 0xF0, 0xFD, 0xFE) take a different key
			// instead. The matching keys 0x00D0, 0x00DD, 0x00DE, 0x00F0, 0x00FD and 0x00FE
			// therefore have no entry, and looking them up returns 0.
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
			// Substituted key: 0x011E gives 0xD0, while 0x00D0 is never added.
			_unicode_to_glyph_index.setIntInt(0x011E, 0xD0);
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
			// Two substitutions in a row: 0x0130 gives 0xDD and 0x015E gives 0xDE. Identity then
			// resumes at 0x00DF.
			_unicode_to_glyph_index.setIntInt(0x0130, 0xDD);
			_unicode_to_glyph_index.setIntInt(0x015E, 0xDE);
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
			// Substituted key: 0x011F gives 0xF0, mirroring the 0x011E to 0xD0 entry above.
			_unicode_to_glyph_index.setIntInt(0x011F, 0xF0);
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
			// Substitutions 0x0131 to 0xFD and 0x015F to 0xFE. The final entry, 0x00FF, is
			// identity again.
			_unicode_to_glyph_index.setIntInt(0x0131, 0xFD);
			_unicode_to_glyph_index.setIntInt(0x015F, 0xFE);
			_unicode_to_glyph_index.setIntInt(0x00FF, 0xFF);
		}

		/// <summary>
		/// Returns the mapped value for code_point, or 0 when the table has no such key. Because
		/// key 0x0000 also maps to 0, a result of 0 comes both from input 0 and from any unmapped
		/// input, such as 0x00D0 or 0x20AA. Every nonzero result lies between 0x01 and 0xFF.
		/// </summary>
		public static int getGlyphIndex(int code_point){
			// The key is checked for presence before getInt is called, so a missing key never
			// reaches getInt and falls through to the default instead.
			if(_unicode_to_glyph_index.containsKeyInt(code_point)){
				return _unicode_to_glyph_index.getInt(code_point);
			}else{
				// Fallback for every key not added in the static constructor. For example, 0x00DD
				// returns 0 here, while 0x0130 returns 0xDD from the branch above.
				return 0;
			}
		}
	}
}
