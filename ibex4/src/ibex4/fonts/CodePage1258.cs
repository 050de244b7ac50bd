/*
 * Translates a Unicode code point into a one-byte glyph index from 0 to 255 for code page 1258,
 * using a lookup table built once. A static constructor fills one shared GenericMap before
 * getGlyphIndex first runs, and the method only reads it, so callers need no setup call. Codes 0
 * to 127 map to themselves. Most of 160 to 255 also map to themselves. The remaining slots are
 * taken by chosen code points above 255, including several in the 768 to 803 range. Anything
 * missing from the table returns 0.
 */
namespace ibex4.fonts
{
    /// <summary>
    /// Abstract with only static members, so it serves as a holder for the table and its lookup and
    /// is never instantiated.
    /// </summary>
    public abstract class CodePage1258
    {
        /// <summary>
        /// Returns the stored glyph index for code_point, or 0 if there is none. Because 0 also
        /// maps to 0, a result of 0 does not by itself show that the code point was missing.
        /// Traced: 65 gives 65, 8364 gives 128, 258 gives 195 and 8363 gives 254. Code point 195
        /// has no row of its own and gives 0.
        /// </summary>
        public static int getGlyphIndex(int code_point)
        {
            // containsKeyInt is checked first so that getInt is only used for keys the map holds.
            // This costs two lookups into the same map for each hit.
            if (_unicode_to_glyph_index.containsKeyInt(code_point))
            {
                return _unicode_to_glyph_index.getInt(code_point);
            }
            // Reached for any code point the constructor never added. This includes negatives,
            // large values, and the code points 195, 204, 208, 210, 213, 221, 222, 227, 236, 240,
            // 242, 245, 253 and 254, whose slots were given to other code points.
            return 0;
        }

        /// <summary>
        /// Lookup from code point to glyph index shared by every call. It is assigned and filled
        /// only in the static constructor, which runs before getGlyphIndex can read it.
        /// </summary>
        static ibex4.collections.GenericMap _unicode_to_glyph_index;
        /// <summary>
        /// Executed once by the runtime before the class is first used, so the table is complete
        /// before any lookup runs.
        /// </summary>
        static CodePage1258()
        {
            // Starts from an empty map. Each following setIntInt call adds one pair, with the code
            // point as the key and the glyph index as the value.
            _unicode_to_glyph_index = new ibex4.collections.GenericMap();
            // Rows for 0 to 127 are identity pairs, so ASCII bytes are unchanged. For example, 48
            // yields 48.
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
            // The remaining rows use keys above 127 and strictly rising values from 128 to 255, so
            // no two code points share a glyph index. The values 129, 138, 141, 142, 143, 144,
            // 154, 157 and 158 are never produced by any code point.
            _unicode_to_glyph_index.setIntInt(8364, 128);
            _unicode_to_glyph_index.setIntInt(8218, 130);
            // A code point above 255 can fill a slot between 128 and 159: 402 gives 131.
            // Similarly, 338 gives 140 and 376 gives 159.
            _unicode_to_glyph_index.setIntInt(402, 131);
            _unicode_to_glyph_index.setIntInt(8222, 132);
            _unicode_to_glyph_index.setIntInt(8230, 133);
            _unicode_to_glyph_index.setIntInt(8224, 134);
            _unicode_to_glyph_index.setIntInt(8225, 135);
            _unicode_to_glyph_index.setIntInt(710, 136);
            _unicode_to_glyph_index.setIntInt(8240, 137);
            _unicode_to_glyph_index.setIntInt(8249, 139);
            _unicode_to_glyph_index.setIntInt(338, 140);
            _unicode_to_glyph_index.setIntInt(8216, 145);
            _unicode_to_glyph_index.setIntInt(8217, 146);
            _unicode_to_glyph_index.setIntInt(8220, 147);
            _unicode_to_glyph_index.setIntInt(8221, 148);
            _unicode_to_glyph_index.setIntInt(8226, 149);
            _unicode_to_glyph_index.setIntInt(8211, 150);
            _unicode_to_glyph_index.setIntInt(8212, 151);
            _unicode_to_glyph_index.setIntInt(732, 152);
            _unicode_to_glyph_index.setIntInt(8482, 153);
            _unicode_to_glyph_index.setIntInt(8250, 155);
            _unicode_to_glyph_index.setIntInt(339, 156);
            _unicode_to_glyph_index.setIntInt(376, 159);
            // From 160 to 194 every code point maps to itself, a run of 35 pairs. This run
            // includes 161 and 165, which the 1257 table leaves unmapped.
            _unicode_to_glyph_index.setIntInt(160, 160);
            _unicode_to_glyph_index.setIntInt(161, 161);
            _unicode_to_glyph_index.setIntInt(162, 162);
            _unicode_to_glyph_index.setIntInt(163, 163);
            _unicode_to_glyph_index.setIntInt(164, 164);
            _unicode_to_glyph_index.setIntInt(165, 165);
            _unicode_to_glyph_index.setIntInt(166, 166);
            _unicode_to_glyph_index.setIntInt(167, 167);
            _unicode_to_glyph_index.setIntInt(168, 168);
            _unicode_to_glyph_index.setIntInt(169, 169);
            _unicode_to_glyph_index.setIntInt(170, 170);
            _unicode_to_glyph_index.setIntInt(171, 171);
            _unicode_to_glyph_index.setIntInt(172, 172);
            _unicode_to_glyph_index.setIntInt(173, 173);
            _unicode_to_glyph_index.setIntInt(174, 174);
            _unicode_to_glyph_index.setIntInt(175, 175);
            _unicode_to_glyph_index.setIntInt(176, 176);
            _unicode_to_glyph_index.setIntInt(177, 177);
            _unicode_to_glyph_index.setIntInt(178, 178);
            _unicode_to_glyph_index.setIntInt(179, 179);
            _unicode_to_glyph_index.setIntInt(180, 180);
            _unicode_to_glyph_index.setIntInt(181, 181);
            _unicode_to_glyph_index.setIntInt(182, 182);
            _unicode_to_glyph_index.setIntInt(183, 183);
            _unicode_to_glyph_index.setIntInt(184, 184);
            _unicode_to_glyph_index.setIntInt(185, 185);
            _unicode_to_glyph_index.setIntInt(186, 186);
            _unicode_to_glyph_index.setIntInt(187, 187);
            _unicode_to_glyph_index.setIntInt(188, 188);
            _unicode_to_glyph_index.setIntInt(189, 189);
            _unicode_to_glyph_index.setIntInt(190, 190);
            _unicode_to_glyph_index.setIntInt(191, 191);
            _unicode_to_glyph_index.setIntInt(192, 192);
            _unicode_to_glyph_index.setIntInt(193, 193);
            _unicode_to_glyph_index.setIntInt(194, 194);
            // 258 takes slot 195, and 195 has no row, so getGlyphIndex(195) returns 0. The same
            // swap happens at 227, which 259 takes.
            _unicode_to_glyph_index.setIntInt(258, 195);
            _unicode_to_glyph_index.setIntInt(196, 196);
            _unicode_to_glyph_index.setIntInt(197, 197);
            _unicode_to_glyph_index.setIntInt(198, 198);
            _unicode_to_glyph_index.setIntInt(199, 199);
            _unicode_to_glyph_index.setIntInt(200, 200);
            _unicode_to_glyph_index.setIntInt(201, 201);
            _unicode_to_glyph_index.setIntInt(202, 202);
            _unicode_to_glyph_index.setIntInt(203, 203);
            // Code points in the 768 to 803 range take slots inside 192 to 255. Here 768 gives
            // 204, and later 777 gives 210, 771 gives 222, 769 gives 236 and 803 gives 242.
            _unicode_to_glyph_index.setIntInt(768, 204);
            _unicode_to_glyph_index.setIntInt(205, 205);
            _unicode_to_glyph_index.setIntInt(206, 206);
            _unicode_to_glyph_index.setIntInt(207, 207);
            // 272 gives 208. Its neighbour 273 gives 240 further down, 32 slots higher.
            _unicode_to_glyph_index.setIntInt(272, 208);
            _unicode_to_glyph_index.setIntInt(209, 209);
            _unicode_to_glyph_index.setIntInt(777, 210);
            _unicode_to_glyph_index.setIntInt(211, 211);
            _unicode_to_glyph_index.setIntInt(212, 212);
            // 416 gives 213 and 417 gives 245, another pair 32 slots apart. Likewise, 431 gives
            // 221 and 432 gives 253.
            _unicode_to_glyph_index.setIntInt(416, 213);
            _unicode_to_glyph_index.setIntInt(214, 214);
            _unicode_to_glyph_index.setIntInt(215, 215);
            _unicode_to_glyph_index.setIntInt(216, 216);
            _unicode_to_glyph_index.setIntInt(217, 217);
            _unicode_to_glyph_index.setIntInt(218, 218);
            _unicode_to_glyph_index.setIntInt(219, 219);
            _unicode_to_glyph_index.setIntInt(220, 220);
            _unicode_to_glyph_index.setIntInt(431, 221);
            _unicode_to_glyph_index.setIntInt(771, 222);
            _unicode_to_glyph_index.setIntInt(223, 223);
            _unicode_to_glyph_index.setIntInt(224, 224);
            _unicode_to_glyph_index.setIntInt(225, 225);
            _unicode_to_glyph_index.setIntInt(226, 226);
            _unicode_to_glyph_index.setIntInt(259, 227);
            _unicode_to_glyph_index.setIntInt(228, 228);
            _unicode_to_glyph_index.setIntInt(229, 229);
            _unicode_to_glyph_index.setIntInt(230, 230);
            _unicode_to_glyph_index.setIntInt(231, 231);
            _unicode_to_glyph_index.setIntInt(232, 232);
            _unicode_to_glyph_index.setIntInt(233, 233);
            _unicode_to_glyph_index.setIntInt(234, 234);
            _unicode_to_glyph_index.setIntInt(235, 235);
            _unicode_to_glyph_index.setIntInt(769, 236);
            _unicode_to_glyph_index.setIntInt(237, 237);
            _unicode_to_glyph_index.setIntInt(238, 238);
            _unicode_to_glyph_index.setIntInt(239, 239);
            _unicode_to_glyph_index.setIntInt(273, 240);
            _unicode_to_glyph_index.setIntInt(241, 241);
            _unicode_to_glyph_index.setIntInt(803, 242);
            _unicode_to_glyph_index.setIntInt(243, 243);
            _unicode_to_glyph_index.setIntInt(244, 244);
            _unicode_to_glyph_index.setIntInt(417, 245);
            _unicode_to_glyph_index.setIntInt(246, 246);
            _unicode_to_glyph_index.setIntInt(247, 247);
            _unicode_to_glyph_index.setIntInt(248, 248);
            _unicode_to_glyph_index.setIntInt(249, 249);
            _unicode_to_glyph_index.setIntInt(250, 250);
            _unicode_to_glyph_index.setIntInt(251, 251);
            _unicode_to_glyph_index.setIntInt(252, 252);
            _unicode_to_glyph_index.setIntInt(432, 253);
            // A code point far above 255 takes the second-to-last slot: 8363 gives 254. In the
            // 1257 table, 254 comes from 382.
            _unicode_to_glyph_index.setIntInt(8363, 254);
            // Last entry, so the finished map holds 247 pairs: 128 identity pairs for 0 to 127 and
            // 119 pairs with values from 128 to 255. It is not modified afterwards, since
            // getGlyphIndex only reads it.
            _unicode_to_glyph_index.setIntInt(255, 255);
        }
    }
}
