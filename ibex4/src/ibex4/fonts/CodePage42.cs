/*
 * Builds a fixed table from integer code points to glyph indexes between 32 and 254, and answers
 * single lookups against it. The static constructor fills one GenericMap the first time the class
 * is used, and getGlyphIndex only reads that map, so the table stays the same after setup. A code
 * point with no entry yields 0. Many glyph slots below 128 are keyed by a larger code point rather
 * than their own number, so for those slots the plain number is not a key and also yields 0.
 */
using ibex4.collections;

namespace ibex4.fonts
{
	/// <summary>
	/// Abstract and holding only static members, so it is never instantiated; callers go straight
	/// to CodePage42.getGlyphIndex.
	/// </summary>
	public abstract class CodePage42
	{
		/// <summary>
		/// Key is the code point, value is the glyph index. One instance is shared by every caller,
		/// and it is written only in the static constructor below.
		/// </summary>
		static GenericMap _unicode_to_glyph_index;
		/// <summary>
		/// The runtime runs this once, before the first access to getGlyphIndex. Rows are applied
		/// top to bottom, so when a key appears twice, the later row is the one that decides what a
		/// lookup returns.
		/// </summary>
		static CodePage42()
		{
			_unicode_to_glyph_index = new GenericMap();
			// Rows whose two numbers match are identity entries; 32 and 33 return themselves.
			_unicode_to_glyph_index.setIntInt(32, 32);
			_unicode_to_glyph_index.setIntInt(33, 33);
			// Slot 34 is given to 8704, so getGlyphIndex(34) finds no key and returns 0. Slots 36,
			// 39, 42 and 45 work the same way, taking 8707, 8717, 8727 and 8722.
			_unicode_to_glyph_index.setIntInt(8704, 34);
			_unicode_to_glyph_index.setIntInt(35, 35);
			_unicode_to_glyph_index.setIntInt(8707, 36);
			_unicode_to_glyph_index.setIntInt(37, 37);
			_unicode_to_glyph_index.setIntInt(38, 38);
			_unicode_to_glyph_index.setIntInt(8717, 39);
			_unicode_to_glyph_index.setIntInt(40, 40);
			_unicode_to_glyph_index.setIntInt(41, 41);
			_unicode_to_glyph_index.setIntInt(8727, 42);
			_unicode_to_glyph_index.setIntInt(43, 43);
			_unicode_to_glyph_index.setIntInt(44, 44);
			_unicode_to_glyph_index.setIntInt(8722, 45);
			_unicode_to_glyph_index.setIntInt(46, 46);
			_unicode_to_glyph_index.setIntInt(47, 47);
			// 48 through 63 form an unbroken identity run.
			_unicode_to_glyph_index.setIntInt(48, 48);
			_unicode_to_glyph_index.setIntInt(49, 49);
			_unicode_to_glyph_index.setIntInt(50, 50);
			_unicode_to_glyph_index.setIntInt(51, 51);
			_unicode_to_glyph_index.setIntInt(52, 52);
			_unicode_to_glyph_index.setIntInt(53, 53);
			_unicode_to_glyph_index.setIntInt(54, 54);
			_unicode_to_glyph_index.setIntInt(55, 55);
			_unicode_to_glyph_index.setIntInt(56, 56);
			_unicode_to_glyph_index.setIntInt(57, 57);
			_unicode_to_glyph_index.setIntInt(58, 58);
			_unicode_to_glyph_index.setIntInt(59, 59);
			_unicode_to_glyph_index.setIntInt(60, 60);
			_unicode_to_glyph_index.setIntInt(61, 61);
			_unicode_to_glyph_index.setIntInt(62, 62);
			_unicode_to_glyph_index.setIntInt(63, 63);
			// 8773 takes slot 64. Slots 65 to 90 are then filled from keys between 913 and 977
			// that are not in ascending order (935 gives 67, 977 gives 74), so no slot can be
			// computed from its key by arithmetic.
			_unicode_to_glyph_index.setIntInt(8773, 64);
			_unicode_to_glyph_index.setIntInt(913, 65);
			_unicode_to_glyph_index.setIntInt(914, 66);
			_unicode_to_glyph_index.setIntInt(935, 67);
			_unicode_to_glyph_index.setIntInt(916, 68);
			_unicode_to_glyph_index.setIntInt(917, 69);
			_unicode_to_glyph_index.setIntInt(934, 70);
			_unicode_to_glyph_index.setIntInt(915, 71);
			_unicode_to_glyph_index.setIntInt(919, 72);
			_unicode_to_glyph_index.setIntInt(921, 73);
			_unicode_to_glyph_index.setIntInt(977, 74);
			_unicode_to_glyph_index.setIntInt(922, 75);
			_unicode_to_glyph_index.setIntInt(923, 76);
			_unicode_to_glyph_index.setIntInt(924, 77);
			_unicode_to_glyph_index.setIntInt(925, 78);
			_unicode_to_glyph_index.setIntInt(927, 79);
			_unicode_to_glyph_index.setIntInt(928, 80);
			_unicode_to_glyph_index.setIntInt(920, 81);
			_unicode_to_glyph_index.setIntInt(929, 82);
			_unicode_to_glyph_index.setIntInt(931, 83);
			_unicode_to_glyph_index.setIntInt(932, 84);
			_unicode_to_glyph_index.setIntInt(933, 85);
			_unicode_to_glyph_index.setIntInt(962, 86);
			_unicode_to_glyph_index.setIntInt(937, 87);
			_unicode_to_glyph_index.setIntInt(926, 88);
			_unicode_to_glyph_index.setIntInt(936, 89);
			_unicode_to_glyph_index.setIntInt(918, 90);
			_unicode_to_glyph_index.setIntInt(91, 91);
			// 8756 takes slot 92 and 8869 takes slot 94; only 91, 93 and 95 stay as identity
			// entries in this stretch.
			_unicode_to_glyph_index.setIntInt(8756, 92);
			_unicode_to_glyph_index.setIntInt(93, 93);
			_unicode_to_glyph_index.setIntInt(8869, 94);
			_unicode_to_glyph_index.setIntInt(95, 95);
			// 63717 lies far above its neighbouring keys and fills slot 96.
			_unicode_to_glyph_index.setIntInt(63717, 96);
			// In slots 97 to 122, most keys are 32 above the key of the slot 32 lower: 945 gives
			// 97 where 913 gives 65. The exceptions are slot 106 (981 against 977) and slot 118
			// (982 against 962).
			_unicode_to_glyph_index.setIntInt(945, 97);
			_unicode_to_glyph_index.setIntInt(946, 98);
			_unicode_to_glyph_index.setIntInt(967, 99);
			_unicode_to_glyph_index.setIntInt(948, 100);
			_unicode_to_glyph_index.setIntInt(949, 101);
			_unicode_to_glyph_index.setIntInt(966, 102);
			_unicode_to_glyph_index.setIntInt(947, 103);
			_unicode_to_glyph_index.setIntInt(951, 104);
			_unicode_to_glyph_index.setIntInt(953, 105);
			_unicode_to_glyph_index.setIntInt(981, 106);
			_unicode_to_glyph_index.setIntInt(954, 107);
			_unicode_to_glyph_index.setIntInt(955, 108);
			_unicode_to_glyph_index.setIntInt(956, 109);
			_unicode_to_glyph_index.setIntInt(957, 110);
			_unicode_to_glyph_index.setIntInt(959, 111);
			_unicode_to_glyph_index.setIntInt(960, 112);
			_unicode_to_glyph_index.setIntInt(952, 113);
			_unicode_to_glyph_index.setIntInt(961, 114);
			_unicode_to_glyph_index.setIntInt(963, 115);
			_unicode_to_glyph_index.setIntInt(964, 116);
			_unicode_to_glyph_index.setIntInt(965, 117);
			_unicode_to_glyph_index.setIntInt(982, 118);
			_unicode_to_glyph_index.setIntInt(969, 119);
			_unicode_to_glyph_index.setIntInt(958, 120);
			_unicode_to_glyph_index.setIntInt(968, 121);
			_unicode_to_glyph_index.setIntInt(950, 122);
			_unicode_to_glyph_index.setIntInt(123, 123);
			_unicode_to_glyph_index.setIntInt(124, 124);
			_unicode_to_glyph_index.setIntInt(125, 125);
			// 8764 takes slot 126. No key maps to 127 through 159, so the next glyph filled is
			// 160.
			_unicode_to_glyph_index.setIntInt(8764, 126);
			_unicode_to_glyph_index.setIntInt(8364, 160);
			_unicode_to_glyph_index.setIntInt(978, 161);
			_unicode_to_glyph_index.setIntInt(8242, 162);
			_unicode_to_glyph_index.setIntInt(8804, 163);
			_unicode_to_glyph_index.setIntInt(8260, 164);
			_unicode_to_glyph_index.setIntInt(8734, 165);
			_unicode_to_glyph_index.setIntInt(402, 166);
			_unicode_to_glyph_index.setIntInt(9827, 167);
			_unicode_to_glyph_index.setIntInt(9830, 168);
			_unicode_to_glyph_index.setIntInt(9829, 169);
			_unicode_to_glyph_index.setIntInt(9824, 170);
			_unicode_to_glyph_index.setIntInt(8596, 171);
			_unicode_to_glyph_index.setIntInt(8592, 172);
			_unicode_to_glyph_index.setIntInt(8593, 173);
			_unicode_to_glyph_index.setIntInt(8594, 174);
			_unicode_to_glyph_index.setIntInt(8595, 175);
			_unicode_to_glyph_index.setIntInt(176, 176);
			_unicode_to_glyph_index.setIntInt(177, 177);
			_unicode_to_glyph_index.setIntInt(8243, 178);
			_unicode_to_glyph_index.setIntInt(8805, 179);
			_unicode_to_glyph_index.setIntInt(215, 180);
			_unicode_to_glyph_index.setIntInt(8733, 181);
			_unicode_to_glyph_index.setIntInt(8706, 182);
			_unicode_to_glyph_index.setIntInt(8226, 183);
			_unicode_to_glyph_index.setIntInt(247, 184);
			_unicode_to_glyph_index.setIntInt(8800, 185);
			_unicode_to_glyph_index.setIntInt(8801, 186);
			_unicode_to_glyph_index.setIntInt(8776, 187);
			_unicode_to_glyph_index.setIntInt(8230, 188);
			_unicode_to_glyph_index.setIntInt(9168, 189);
			_unicode_to_glyph_index.setIntInt(9135, 190);
			_unicode_to_glyph_index.setIntInt(8629, 191);
			_unicode_to_glyph_index.setIntInt(8501, 192);
			_unicode_to_glyph_index.setIntInt(8465, 193);
			_unicode_to_glyph_index.setIntInt(8476, 194);
			_unicode_to_glyph_index.setIntInt(8472, 195);
			_unicode_to_glyph_index.setIntInt(8855, 196);
			_unicode_to_glyph_index.setIntInt(8853, 197);
			_unicode_to_glyph_index.setIntInt(8709, 198);
			_unicode_to_glyph_index.setIntInt(8745, 199);
			_unicode_to_glyph_index.setIntInt(8746, 200);
			_unicode_to_glyph_index.setIntInt(8835, 201);
			_unicode_to_glyph_index.setIntInt(8839, 202);
			_unicode_to_glyph_index.setIntInt(8836, 203);
			_unicode_to_glyph_index.setIntInt(8834, 204);
			_unicode_to_glyph_index.setIntInt(8838, 205);
			_unicode_to_glyph_index.setIntInt(8712, 206);
			_unicode_to_glyph_index.setIntInt(8713, 207);
			_unicode_to_glyph_index.setIntInt(8736, 208);
			_unicode_to_glyph_index.setIntInt(8711, 209);
			_unicode_to_glyph_index.setIntInt(174, 210);
			_unicode_to_glyph_index.setIntInt(169, 211);
			_unicode_to_glyph_index.setIntInt(8482, 212);
			_unicode_to_glyph_index.setIntInt(8719, 213);
			_unicode_to_glyph_index.setIntInt(8730, 214);
			_unicode_to_glyph_index.setIntInt(8901, 215);
			_unicode_to_glyph_index.setIntInt(172, 216);
			_unicode_to_glyph_index.setIntInt(8743, 217);
			_unicode_to_glyph_index.setIntInt(8744, 218);
			_unicode_to_glyph_index.setIntInt(8660, 219);
			_unicode_to_glyph_index.setIntInt(8656, 220);
			_unicode_to_glyph_index.setIntInt(8657, 221);
			_unicode_to_glyph_index.setIntInt(8658, 222);
			_unicode_to_glyph_index.setIntInt(8659, 223);
			_unicode_to_glyph_index.setIntInt(9674, 224);
			// 12296 fills 225; the key next to it, 12297, fills 241 further down.
			_unicode_to_glyph_index.setIntInt(12296, 225);
			// 174, 169 and 8482 were already given 210, 211 and 212, and 63615 is set three times
			// in a row. The final value depends on how GenericMap.setIntInt treats an existing
			// key. If it replaces the value, 174 reads back as 226 and 63615 reads back as 228.
			_unicode_to_glyph_index.setIntInt(174, 226);
			_unicode_to_glyph_index.setIntInt(63615, 226);
			_unicode_to_glyph_index.setIntInt(169, 227);
			_unicode_to_glyph_index.setIntInt(63615, 227);
			_unicode_to_glyph_index.setIntInt(8482, 228);
			_unicode_to_glyph_index.setIntInt(63615, 228);
			_unicode_to_glyph_index.setIntInt(8721, 229);
			// 9115 to 9117 fill 230 to 232, 9121 to 9123 fill 233 to 235, and 9127 to 9130 fill
			// 236 to 239. The keys skipped between those runs (9118 to 9120, 9124 to 9126, 9131 to
			// 9133) fill 246 to 254 further down.
			_unicode_to_glyph_index.setIntInt(9115, 230);
			_unicode_to_glyph_index.setIntInt(9116, 231);
			_unicode_to_glyph_index.setIntInt(9117, 232);
			_unicode_to_glyph_index.setIntInt(9121, 233);
			_unicode_to_glyph_index.setIntInt(9122, 234);
			_unicode_to_glyph_index.setIntInt(9123, 235);
			_unicode_to_glyph_index.setIntInt(9127, 236);
			_unicode_to_glyph_index.setIntInt(9128, 237);
			_unicode_to_glyph_index.setIntInt(9129, 238);
			_unicode_to_glyph_index.setIntInt(9130, 239);
			// 63743 fills slot 240, between the two groups of 91xx keys.
			_unicode_to_glyph_index.setIntInt(63743, 240);
			_unicode_to_glyph_index.setIntInt(12297, 241);
			_unicode_to_glyph_index.setIntInt(8747, 242);
			_unicode_to_glyph_index.setIntInt(8992, 243);
			_unicode_to_glyph_index.setIntInt(9134, 244);
			_unicode_to_glyph_index.setIntInt(8993, 245);
			_unicode_to_glyph_index.setIntInt(9118, 246);
			_unicode_to_glyph_index.setIntInt(9119, 247);
			_unicode_to_glyph_index.setIntInt(9120, 248);
			_unicode_to_glyph_index.setIntInt(9124, 249);
			_unicode_to_glyph_index.setIntInt(9125, 250);
			_unicode_to_glyph_index.setIntInt(9126, 251);
			_unicode_to_glyph_index.setIntInt(9131, 252);
			_unicode_to_glyph_index.setIntInt(9132, 253);
			// Last row; 254 is the highest glyph set, so no lookup returns 255.
			_unicode_to_glyph_index.setIntInt(9133, 254);
		}
		/// <summary>
		/// Checks containsKeyInt first and only then calls getInt. Any key not set above, including
		/// negative or very large values, returns 0. Because no row assigns glyph 0, a 0 here
		/// always means the code point is missing. Trace: 913 is a key, so the result is 65; 34 is
		/// not a key, so the result is 0.
		/// </summary>
		public static int getGlyphIndex(int code_point)
		{
			if (_unicode_to_glyph_index.containsKeyInt(code_point))
			{
				return _unicode_to_glyph_index.getInt(code_point);
			}
			else
			{
				return 0;
			}
		}
	}
}
