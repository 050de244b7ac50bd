/*
 * Translates a Unicode code point into a one-byte glyph index from 0 to 255 for code page 1257,
 * using a lookup table built once. The static constructor fills one shared GenericMap before
 * getGlyphIndex can first run. After that, getGlyphIndex only reads the map, so callers need no
 * particular call order. Code points 0 to 127 pass through unchanged, and the rest of the table
 * sends chosen higher code points, some above 8000, into the 128 to 255 range. Any code point the
 * table lacks comes back as 0.
 */
namespace ibex4.fonts
{
    /// <summary>
    /// Declared abstract and holding only static members, so it is used through the class name and
    /// never instantiated.
    /// </summary>
    public abstract class CodePage1257
    {
        /// <summary>
        /// Returns the table entry for code_point, or 0 when there is none. Code point 0 also maps
        /// to 0, so the result alone cannot tell an unmapped code point from a real 0. Traced: 65
        /// gives 65, 8364 gives 128 and 342 gives 170. Code point 170 itself is not a key and gives
        /// 0, as do 9999 and any negative value.
        /// </summary>
        public static int getGlyphIndex(int code_point)
        {
            // The key is tested before getInt is called, so getInt is only asked for keys the map
            // holds. The test and the read are two separate lookups into the same map.
            if (_unicode_to_glyph_index.containsKeyInt(code_point))
            {
                return _unicode_to_glyph_index.getInt(code_point);
            }
            // Fallback for every code point outside the table. This includes several values from
            // 128 to 255 whose slots went to other code points, such as 170, 186 or 192.
            return 0;
        }

        /// <summary>
        /// Shared lookup from code point to glyph index. It has no initializer of its own and is
        /// filled only by the static constructor, which the runtime runs before getGlyphIndex first
        /// executes.
        /// </summary>
        static ibex4.collections.GenericMap _unicode_to_glyph_index;
        /// <summary>
        /// Runs once, before the first use of the class, so every call to getGlyphIndex sees the
        /// finished table rather than a partly filled one.
        /// </summary>
        static CodePage1257()
        {
            // A fresh empty map. Every entry below is added with setIntInt, with the code point as
            // the key first and the glyph index as the value second.
            _unicode_to_glyph_index = new ibex4.collections.GenericMap();
            // Entries for 0 through 127 are identity pairs, so ASCII text keeps its byte values.
            // For example, a key of 97 yields 97.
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
            _unicode_to_glyph_index.setIntInt(127, 127);
            // From here every key is above 127 and the values climb from 128 to 255 without
            // repeating, so no two code points share a glyph index. The values 129, 131, 136, 138,
            // 140, 144, 152, 154, 156, 159, 161 and 165 never appear, so no code point can produce
            // those bytes.
            _unicode_to_glyph_index.setIntInt(8364, 128);
            _unicode_to_glyph_index.setIntInt(8218, 130);
            _unicode_to_glyph_index.setIntInt(8222, 132);
            _unicode_to_glyph_index.setIntInt(8230, 133);
            _unicode_to_glyph_index.setIntInt(8224, 134);
            _unicode_to_glyph_index.setIntInt(8225, 135);
            _unicode_to_glyph_index.setIntInt(8240, 137);
            _unicode_to_glyph_index.setIntInt(8249, 139);
            // A code point below 256 does not always keep its own value. Here 168 is sent to 141,
            // and 141 is not a key, so looking up 141 returns 0.
            _unicode_to_glyph_index.setIntInt(168, 141);
            _unicode_to_glyph_index.setIntInt(711, 142);
            _unicode_to_glyph_index.setIntInt(184, 143);
            _unicode_to_glyph_index.setIntInt(8216, 145);
            _unicode_to_glyph_index.setIntInt(8217, 146);
            _unicode_to_glyph_index.setIntInt(8220, 147);
            _unicode_to_glyph_index.setIntInt(8221, 148);
            _unicode_to_glyph_index.setIntInt(8226, 149);
            _unicode_to_glyph_index.setIntInt(8211, 150);
            _unicode_to_glyph_index.setIntInt(8212, 151);
            _unicode_to_glyph_index.setIntInt(8482, 153);
            _unicode_to_glyph_index.setIntInt(8250, 155);
            _unicode_to_glyph_index.setIntInt(175, 157);
            _unicode_to_glyph_index.setIntInt(731, 158);
            // Where the identity mapping does hold above 127, it is listed explicitly, as with 160
            // to 160. Code points in that range with no row, such as 161 and 165, fall through to
            // 0.
            _unicode_to_glyph_index.setIntInt(160, 160);
            _unicode_to_glyph_index.setIntInt(162, 162);
            _unicode_to_glyph_index.setIntInt(163, 163);
            _unicode_to_glyph_index.setIntInt(164, 164);
            _unicode_to_glyph_index.setIntInt(166, 166);
            _unicode_to_glyph_index.setIntInt(167, 167);
            // Another small code point moved to a different slot: 216 gives 168. Further down, 248
            // gives 184, 198 gives 175 and 230 gives 191.
            _unicode_to_glyph_index.setIntInt(216, 168);
            _unicode_to_glyph_index.setIntInt(169, 169);
            // A code point above 255 takes a slot in the upper byte range: 342 gives 170. Later,
            // 343 gives 186, filling a slot whose own code point has no row.
            _unicode_to_glyph_index.setIntInt(342, 170);
            _unicode_to_glyph_index.setIntInt(171, 171);
            _unicode_to_glyph_index.setIntInt(172, 172);
            _unicode_to_glyph_index.setIntInt(173, 173);
            _unicode_to_glyph_index.setIntInt(174, 174);
            _unicode_to_glyph_index.setIntInt(198, 175);
            _unicode_to_glyph_index.setIntInt(176, 176);
            _unicode_to_glyph_index.setIntInt(177, 177);
            _unicode_to_glyph_index.setIntInt(178, 178);
            _unicode_to_glyph_index.setIntInt(179, 179);
            _unicode_to_glyph_index.setIntInt(180, 180);
            _unicode_to_glyph_index.setIntInt(181, 181);
            _unicode_to_glyph_index.setIntInt(182, 182);
            _unicode_to_glyph_index.setIntInt(183, 183);
            _unicode_to_glyph_index.setIntInt(248, 184);
            _unicode_to_glyph_index.setIntInt(185, 185);
            _unicode_to_glyph_index.setIntInt(343, 186);
            _unicode_to_glyph_index.setIntInt(187, 187);
            _unicode_to_glyph_index.setIntInt(188, 188);
            _unicode_to_glyph_index.setIntInt(189, 189);
            _unicode_to_glyph_index.setIntInt(190, 190);
            _unicode_to_glyph_index.setIntInt(230, 191);
            // The rows for 192 to 255 mostly pair a code point above 255 with a byte value. For
            // example, 260 gives 192, and 261, thirty-two rows later, gives 224.
            _unicode_to_glyph_index.setIntInt(260, 192);
            _unicode_to_glyph_index.setIntInt(302, 193);
            _unicode_to_glyph_index.setIntInt(256, 194);
            _unicode_to_glyph_index.setIntInt(262, 195);
            _unicode_to_glyph_index.setIntInt(196, 196);
            _unicode_to_glyph_index.setIntInt(197, 197);
            _unicode_to_glyph_index.setIntInt(280, 198);
            _unicode_to_glyph_index.setIntInt(274, 199);
            _unicode_to_glyph_index.setIntInt(268, 200);
            _unicode_to_glyph_index.setIntInt(201, 201);
            _unicode_to_glyph_index.setIntInt(377, 202);
            _unicode_to_glyph_index.setIntInt(278, 203);
            _unicode_to_glyph_index.setIntInt(290, 204);
            _unicode_to_glyph_index.setIntInt(310, 205);
            _unicode_to_glyph_index.setIntInt(298, 206);
            _unicode_to_glyph_index.setIntInt(315, 207);
            _unicode_to_glyph_index.setIntInt(352, 208);
            _unicode_to_glyph_index.setIntInt(323, 209);
            _unicode_to_glyph_index.setIntInt(325, 210);
            _unicode_to_glyph_index.setIntInt(211, 211);
            _unicode_to_glyph_index.setIntInt(332, 212);
            _unicode_to_glyph_index.setIntInt(213, 213);
            _unicode_to_glyph_index.setIntInt(214, 214);
            _unicode_to_glyph_index.setIntInt(215, 215);
            _unicode_to_glyph_index.setIntInt(370, 216);
            _unicode_to_glyph_index.setIntInt(321, 217);
            _unicode_to_glyph_index.setIntInt(346, 218);
            _unicode_to_glyph_index.setIntInt(362, 219);
            _unicode_to_glyph_index.setIntInt(220, 220);
            _unicode_to_glyph_index.setIntInt(379, 221);
            _unicode_to_glyph_index.setIntInt(381, 222);
            _unicode_to_glyph_index.setIntInt(223, 223);
            _unicode_to_glyph_index.setIntInt(261, 224);
            _unicode_to_glyph_index.setIntInt(303, 225);
            _unicode_to_glyph_index.setIntInt(257, 226);
            _unicode_to_glyph_index.setIntInt(263, 227);
            _unicode_to_glyph_index.setIntInt(228, 228);
            _unicode_to_glyph_index.setIntInt(229, 229);
            _unicode_to_glyph_index.setIntInt(281, 230);
            _unicode_to_glyph_index.setIntInt(275, 231);
            _unicode_to_glyph_index.setIntInt(269, 232);
            _unicode_to_glyph_index.setIntInt(233, 233);
            _unicode_to_glyph_index.setIntInt(378, 234);
            _unicode_to_glyph_index.setIntInt(279, 235);
            _unicode_to_glyph_index.setIntInt(291, 236);
            _unicode_to_glyph_index.setIntInt(311, 237);
            _unicode_to_glyph_index.setIntInt(299, 238);
            _unicode_to_glyph_index.setIntInt(316, 239);
            _unicode_to_glyph_index.setIntInt(353, 240);
            _unicode_to_glyph_index.setIntInt(324, 241);
            _unicode_to_glyph_index.setIntInt(326, 242);
            _unicode_to_glyph_index.setIntInt(243, 243);
            _unicode_to_glyph_index.setIntInt(333, 244);
            _unicode_to_glyph_index.setIntInt(245, 245);
            _unicode_to_glyph_index.setIntInt(246, 246);
            _unicode_to_glyph_index.setIntInt(247, 247);
            _unicode_to_glyph_index.setIntInt(371, 248);
            _unicode_to_glyph_index.setIntInt(322, 249);
            _unicode_to_glyph_index.setIntInt(347, 250);
            _unicode_to_glyph_index.setIntInt(363, 251);
            _unicode_to_glyph_index.setIntInt(252, 252);
            _unicode_to_glyph_index.setIntInt(380, 253);
            _unicode_to_glyph_index.setIntInt(382, 254);
            // Last entry, so the finished map holds 244 pairs: 128 identity pairs for 0 to 127 and
            // 116 pairs with values from 128 to 255. The map is not written again after this,
            // since getGlyphIndex only reads it.
            _unicode_to_glyph_index.setIntInt(729, 255);
        }
    }
}
