/*
 * Builds a fixed table from integer code points to glyph indexes 0 to 251, and answers single
 * lookups against it. The static constructor fills one GenericMap the first time the class is
 * used; getGlyphIndex only reads it afterwards. Code points 0 to 127 and 160 map to themselves. A
 * few keys above 8000 fill scattered slots from 128 to 151. One long run from 3585 to 3675 maps
 * onto slots 161 to 251 at a fixed offset. Anything without an entry yields 0.
 */
using ibex4.collections;

namespace ibex4.fonts
{
	/// <summary>
	/// Abstract with only static members, so it is never instantiated; callers use
	/// CodePage874.getGlyphIndex directly.
	/// </summary>
	public abstract class CodePage874
	{
		/// <summary>
		/// Key is the code point, value is the glyph index. It is shared by every caller and
		/// written only in the static constructor.
		/// </summary>
		static GenericMap _unicode_to_glyph_index;
		/// <summary>
		/// Runs once, before the first access to getGlyphIndex. Every key below is set exactly
		/// once, so row order does not affect the result.
		/// </summary>
		static CodePage874()
		{
			_unicode_to_glyph_index = new GenericMap();
			// Identity run from 0 through 127: each of these code points returns its own number.
			// Because key 0 maps to 0, a result of 0 cannot tell a caller whether code point 0 was
			// looked up or the code point was missing.
			_unicode_to_glyph_index.setIntInt(0, 0);
			_unicode_to_glyph_index.setIntInt(1, 1);
			_unicode_to_glyph_index.setIntInt(2, 2);
			_unicode_to_glyph_index.setIntInt(3, 3);
			_unicode_to_glyph_index.setIntInt(4, 4);
			_unicode_to_glyph_index.setIntInt(5, 5);
			_unicode_to_glyph_index.setIntInt(6, 6);
			_unicode_to_glyph_index.setIntInt(7, 7);
			_unicode_to_glyph_index.setIntInt(8, 8);
			_unicode_to_glyph_index.setIntInt(9, 9);
			_unicode_to_glyph_index.setIntInt(10, 10);
			_unicode_to_glyph_index.setIntInt(11, 11);
			_unicode_to_glyph_index.setIntInt(12, 12);
			_unicode_to_glyph_index.setIntInt(13, 13);
			_unicode_to_glyph_index.setIntInt(14, 14);
			_unicode_to_glyph_index.setIntInt(15, 15);
			_unicode_to_glyph_index.setIntInt(16, 16);
			_unicode_to_glyph_index.setIntInt(17, 17);
			_unicode_to_glyph_index.setIntInt(18, 18);
			_unicode_to_glyph_index.setIntInt(19, 19);
			_unicode_to_glyph_index.setIntInt(20, 20);
			_unicode_to_glyph_index.setIntInt(21, 21);
			_unicode_to_glyph_index.setIntInt(22, 22);
			_unicode_to_glyph_index.setIntInt(23, 23);
			_unicode_to_glyph_index.setIntInt(24, 24);
			_unicode_to_glyph_index.setIntInt(25, 25);
			_unicode_to_glyph_index.setIntInt(26, 26);
			_unicode_to_glyph_index.setIntInt(27, 27);
			_unicode_to_glyph_index.setIntInt(28, 28);
			_unicode_to_glyph_index.setIntInt(29, 29);
			_unicode_to_glyph_index.setIntInt(30, 30);
			_unicode_to_glyph_index.setIntInt(31, 31);
			_unicode_to_glyph_index.setIntInt(32, 32);
			_unicode_to_glyph_index.setIntInt(33, 33);
			_unicode_to_glyph_index.setIntInt(34, 34);
			_unicode_to_glyph_index.setIntInt(35, 35);
			_unicode_to_glyph_index.setIntInt(36, 36);
			_unicode_to_glyph_index.setIntInt(37, 37);
			_unicode_to_glyph_index.setIntInt(38, 38);
			_unicode_to_glyph_index.setIntInt(39, 39);
			_unicode_to_glyph_index.setIntInt(40, 40);
			_unicode_to_glyph_index.setIntInt(41, 41);
			_unicode_to_glyph_index.setIntInt(42, 42);
			_unicode_to_glyph_index.setIntInt(43, 43);
			_unicode_to_glyph_index.setIntInt(44, 44);
			_unicode_to_glyph_index.setIntInt(45, 45);
			_unicode_to_glyph_index.setIntInt(46, 46);
			_unicode_to_glyph_index.setIntInt(47, 47);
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
			// The identity run continues unbroken; no code point from 128 to 159 is a key.
			_unicode_to_glyph_index.setIntInt(64, 64);
			_unicode_to_glyph_index.setIntInt(65, 65);
			_unicode_to_glyph_index.setIntInt(66, 66);
			_unicode_to_glyph_index.setIntInt(67, 67);
			_unicode_to_glyph_index.setIntInt(68, 68);
			_unicode_to_glyph_index.setIntInt(69, 69);
			_unicode_to_glyph_index.setIntInt(70, 70);
			_unicode_to_glyph_index.setIntInt(71, 71);
			_unicode_to_glyph_index.setIntInt(72, 72);
			_unicode_to_glyph_index.setIntInt(73, 73);
			_unicode_to_glyph_index.setIntInt(74, 74);
			_unicode_to_glyph_index.setIntInt(75, 75);
			_unicode_to_glyph_index.setIntInt(76, 76);
			_unicode_to_glyph_index.setIntInt(77, 77);
			_unicode_to_glyph_index.setIntInt(78, 78);
			_unicode_to_glyph_index.setIntInt(79, 79);
			_unicode_to_glyph_index.setIntInt(80, 80);
			_unicode_to_glyph_index.setIntInt(81, 81);
			_unicode_to_glyph_index.setIntInt(82, 82);
			_unicode_to_glyph_index.setIntInt(83, 83);
			_unicode_to_glyph_index.setIntInt(84, 84);
			_unicode_to_glyph_index.setIntInt(85, 85);
			_unicode_to_glyph_index.setIntInt(86, 86);
			_unicode_to_glyph_index.setIntInt(87, 87);
			_unicode_to_glyph_index.setIntInt(88, 88);
			_unicode_to_glyph_index.setIntInt(89, 89);
			_unicode_to_glyph_index.setIntInt(90, 90);
			_unicode_to_glyph_index.setIntInt(91, 91);
			_unicode_to_glyph_index.setIntInt(92, 92);
			_unicode_to_glyph_index.setIntInt(93, 93);
			_unicode_to_glyph_index.setIntInt(94, 94);
			_unicode_to_glyph_index.setIntInt(95, 95);
			_unicode_to_glyph_index.setIntInt(96, 96);
			_unicode_to_glyph_index.setIntInt(97, 97);
			_unicode_to_glyph_index.setIntInt(98, 98);
			_unicode_to_glyph_index.setIntInt(99, 99);
			_unicode_to_glyph_index.setIntInt(100, 100);
			_unicode_to_glyph_index.setIntInt(101, 101);
			_unicode_to_glyph_index.setIntInt(102, 102);
			_unicode_to_glyph_index.setIntInt(103, 103);
			_unicode_to_glyph_index.setIntInt(104, 104);
			_unicode_to_glyph_index.setIntInt(105, 105);
			_unicode_to_glyph_index.setIntInt(106, 106);
			_unicode_to_glyph_index.setIntInt(107, 107);
			_unicode_to_glyph_index.setIntInt(108, 108);
			_unicode_to_glyph_index.setIntInt(109, 109);
			_unicode_to_glyph_index.setIntInt(110, 110);
			_unicode_to_glyph_index.setIntInt(111, 111);
			_unicode_to_glyph_index.setIntInt(112, 112);
			_unicode_to_glyph_index.setIntInt(113, 113);
			_unicode_to_glyph_index.setIntInt(114, 114);
			_unicode_to_glyph_index.setIntInt(115, 115);
			_unicode_to_glyph_index.setIntInt(116, 116);
			_unicode_to_glyph_index.setIntInt(117, 117);
			_unicode_to_glyph_index.setIntInt(118, 118);
			_unicode_to_glyph_index.setIntInt(119, 119);
			_unicode_to_glyph_index.setIntInt(120, 120);
			_unicode_to_glyph_index.setIntInt(121, 121);
			_unicode_to_glyph_index.setIntInt(122, 122);
			_unicode_to_glyph_index.setIntInt(123, 123);
			_unicode_to_glyph_index.setIntInt(124, 124);
			_unicode_to_glyph_index.setIntInt(125, 125);
			_unicode_to_glyph_index.setIntInt(126, 126);
			// Last identity entry before the scattered rows; the next key jumps to 8364.
			_unicode_to_glyph_index.setIntInt(127, 127);
			// 8364 fills slot 128. Slots 129 to 132 have no key, so no lookup returns them.
			_unicode_to_glyph_index.setIntInt(8364, 128);
			// 8230 fills slot 133; slots 134 to 144 are left empty.
			_unicode_to_glyph_index.setIntInt(8230, 133);
			// 8216 and 8217 fill 145 and 146, and 8220 and 8221 fill 147 and 148. 8226 takes 149
			// before the lower keys 8211 and 8212 take 150 and 151, so slot order does not follow
			// key order here. Slots 152 to 159 stay empty.
			_unicode_to_glyph_index.setIntInt(8216, 145);
			_unicode_to_glyph_index.setIntInt(8217, 146);
			_unicode_to_glyph_index.setIntInt(8220, 147);
			_unicode_to_glyph_index.setIntInt(8221, 148);
			_unicode_to_glyph_index.setIntInt(8226, 149);
			_unicode_to_glyph_index.setIntInt(8211, 150);
			_unicode_to_glyph_index.setIntInt(8212, 151);
			// 160 is the only identity entry above 127.
			_unicode_to_glyph_index.setIntInt(160, 160);
			// From here to 3642, each key maps to key minus 3424. 3585 gives 161, and 3600 gives
			// 3600 − 3424 = 176, which matches the row for 3600.
			_unicode_to_glyph_index.setIntInt(3585, 161);
			_unicode_to_glyph_index.setIntInt(3586, 162);
			_unicode_to_glyph_index.setIntInt(3587, 163);
			_unicode_to_glyph_index.setIntInt(3588, 164);
			_unicode_to_glyph_index.setIntInt(3589, 165);
			_unicode_to_glyph_index.setIntInt(3590, 166);
			_unicode_to_glyph_index.setIntInt(3591, 167);
			_unicode_to_glyph_index.setIntInt(3592, 168);
			_unicode_to_glyph_index.setIntInt(3593, 169);
			_unicode_to_glyph_index.setIntInt(3594, 170);
			_unicode_to_glyph_index.setIntInt(3595, 171);
			_unicode_to_glyph_index.setIntInt(3596, 172);
			_unicode_to_glyph_index.setIntInt(3597, 173);
			_unicode_to_glyph_index.setIntInt(3598, 174);
			_unicode_to_glyph_index.setIntInt(3599, 175);
			_unicode_to_glyph_index.setIntInt(3600, 176);
			_unicode_to_glyph_index.setIntInt(3601, 177);
			_unicode_to_glyph_index.setIntInt(3602, 178);
			_unicode_to_glyph_index.setIntInt(3603, 179);
			_unicode_to_glyph_index.setIntInt(3604, 180);
			_unicode_to_glyph_index.setIntInt(3605, 181);
			_unicode_to_glyph_index.setIntInt(3606, 182);
			_unicode_to_glyph_index.setIntInt(3607, 183);
			_unicode_to_glyph_index.setIntInt(3608, 184);
			_unicode_to_glyph_index.setIntInt(3609, 185);
			_unicode_to_glyph_index.setIntInt(3610, 186);
			_unicode_to_glyph_index.setIntInt(3611, 187);
			_unicode_to_glyph_index.setIntInt(3612, 188);
			_unicode_to_glyph_index.setIntInt(3613, 189);
			_unicode_to_glyph_index.setIntInt(3614, 190);
			_unicode_to_glyph_index.setIntInt(3615, 191);
			_unicode_to_glyph_index.setIntInt(3616, 192);
			_unicode_to_glyph_index.setIntInt(3617, 193);
			_unicode_to_glyph_index.setIntInt(3618, 194);
			_unicode_to_glyph_index.setIntInt(3619, 195);
			_unicode_to_glyph_index.setIntInt(3620, 196);
			_unicode_to_glyph_index.setIntInt(3621, 197);
			_unicode_to_glyph_index.setIntInt(3622, 198);
			_unicode_to_glyph_index.setIntInt(3623, 199);
			_unicode_to_glyph_index.setIntInt(3624, 200);
			_unicode_to_glyph_index.setIntInt(3625, 201);
			_unicode_to_glyph_index.setIntInt(3626, 202);
			_unicode_to_glyph_index.setIntInt(3627, 203);
			_unicode_to_glyph_index.setIntInt(3628, 204);
			_unicode_to_glyph_index.setIntInt(3629, 205);
			_unicode_to_glyph_index.setIntInt(3630, 206);
			_unicode_to_glyph_index.setIntInt(3631, 207);
			_unicode_to_glyph_index.setIntInt(3632, 208);
			_unicode_to_glyph_index.setIntInt(3633, 209);
			_unicode_to_glyph_index.setIntInt(3634, 210);
			// Still on the same offset: 3635 − 3424 = 211.
			_unicode_to_glyph_index.setIntInt(3635, 211);
			_unicode_to_glyph_index.setIntInt(3636, 212);
			_unicode_to_glyph_index.setIntInt(3637, 213);
			_unicode_to_glyph_index.setIntInt(3638, 214);
			_unicode_to_glyph_index.setIntInt(3639, 215);
			_unicode_to_glyph_index.setIntInt(3640, 216);
			_unicode_to_glyph_index.setIntInt(3641, 217);
			_unicode_to_glyph_index.setIntInt(3642, 218);
			// Keys 3643 to 3646 are absent, so slots 219 to 222 are never returned and those code
			// points yield 0. The same offset of 3424 resumes here: 3647 − 3424 = 223.
			_unicode_to_glyph_index.setIntInt(3647, 223);
			_unicode_to_glyph_index.setIntInt(3648, 224);
			_unicode_to_glyph_index.setIntInt(3649, 225);
			_unicode_to_glyph_index.setIntInt(3650, 226);
			_unicode_to_glyph_index.setIntInt(3651, 227);
			_unicode_to_glyph_index.setIntInt(3652, 228);
			_unicode_to_glyph_index.setIntInt(3653, 229);
			_unicode_to_glyph_index.setIntInt(3654, 230);
			_unicode_to_glyph_index.setIntInt(3655, 231);
			_unicode_to_glyph_index.setIntInt(3656, 232);
			_unicode_to_glyph_index.setIntInt(3657, 233);
			_unicode_to_glyph_index.setIntInt(3658, 234);
			_unicode_to_glyph_index.setIntInt(3659, 235);
			_unicode_to_glyph_index.setIntInt(3660, 236);
			_unicode_to_glyph_index.setIntInt(3661, 237);
			_unicode_to_glyph_index.setIntInt(3662, 238);
			_unicode_to_glyph_index.setIntInt(3663, 239);
			// 3664 − 3424 = 240; the offset holds through the end of the table.
			_unicode_to_glyph_index.setIntInt(3664, 240);
			_unicode_to_glyph_index.setIntInt(3665, 241);
			_unicode_to_glyph_index.setIntInt(3666, 242);
			_unicode_to_glyph_index.setIntInt(3667, 243);
			_unicode_to_glyph_index.setIntInt(3668, 244);
			_unicode_to_glyph_index.setIntInt(3669, 245);
			_unicode_to_glyph_index.setIntInt(3670, 246);
			_unicode_to_glyph_index.setIntInt(3671, 247);
			_unicode_to_glyph_index.setIntInt(3672, 248);
			_unicode_to_glyph_index.setIntInt(3673, 249);
			_unicode_to_glyph_index.setIntInt(3674, 250);
			// Final row: 3675 − 3424 = 251. Slots 252 to 255 have no key, and any code point above
			// 3675 yields 0.
			_unicode_to_glyph_index.setIntInt(3675, 251);
		}
		/// <summary>
		/// Tests containsKeyInt before calling getInt, and returns 0 when the key is absent. Trace:
		/// 3600 is a key, so the result is 176; 3645 is not a key, so the result is 0; 65 is a key,
		/// so the result is 65.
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
