/*
 * Maps Unicode code points to single-byte positions 0 to 255 using the Code Page 1256 layout, for
 * use as glyph indices. A private static map is filled once by the static constructor and after
 * that is only read, by getGlyphIndex. The map has one entry for each byte position, so a code
 * point either resolves to exactly one index or is treated as absent. Any code point without an
 * entry yields 0, so a caller sees the same result for an unmapped code point as for code point 0.
 * The class has no instance members and is used only through its static method.
 */
using ibex4.collections;

namespace ibex4.fonts
{
    /// <summary>
    /// Declared abstract, so it cannot be instantiated; it serves only as a holder for the static
    /// table and lookup. Nothing in it depends on instance state, so a subclass would gain only
    /// access to getGlyphIndex.
    /// </summary>
    public abstract class CodePage1256
    {
        ///<summary>
        ///Converts a unicode index into a glyph index using the Code Page 1256 mapping.
        ///</summary>
        private static readonly GenericMap _unicode_to_glyph_index;

        /// <summary>
        /// The runtime runs this static constructor once, before the first call to getGlyphIndex,
        /// so the map is fully populated before any lookup. Because C# guarantees that type
        /// initialization happens once even under concurrent first access, callers need no locking
        /// of their own. The map field is private and is only read after this point. Every byte
        /// position from 0 to 255 is assigned in ascending order, one setIntInt call each, so the
        /// map holds 256 entries and the result of a lookup is always within 0 to 255. If an entry
        /// is added or changed here, the ascending layout makes it easy to check that no byte
        /// position is assigned twice or skipped.
        /// </summary>
        static CodePage1256()
        {
            // The map is created here rather than at the field declaration, so the field is never
            // null once the static constructor has finished.
            _unicode_to_glyph_index = new GenericMap();
            // Code points 0 to 127 map to the same value. For example, getGlyphIndex(65) returns
            // 65, and getGlyphIndex(0) returns 0 through this entry.
            _unicode_to_glyph_index.setIntInt(0,0);
            _unicode_to_glyph_index.setIntInt(1,1);
            _unicode_to_glyph_index.setIntInt(2,2);
            _unicode_to_glyph_index.setIntInt(3,3);
            _unicode_to_glyph_index.setIntInt(4,4);
            _unicode_to_glyph_index.setIntInt(5,5);
            _unicode_to_glyph_index.setIntInt(6,6);
            _unicode_to_glyph_index.setIntInt(7,7);
            _unicode_to_glyph_index.setIntInt(8,8);
            _unicode_to_glyph_index.setIntInt(9,9);
            _unicode_to_glyph_index.setIntInt(10,10);
            _unicode_to_glyph_index.setIntInt(11,11);
            _unicode_to_glyph_index.setIntInt(12,12);
            _unicode_to_glyph_index.setIntInt(13,13);
            _unicode_to_glyph_index.setIntInt(14,14);
            _unicode_to_glyph_index.setIntInt(15,15);
            _unicode_to_glyph_index.setIntInt(16,16);
            _unicode_to_glyph_index.setIntInt(17,17);
            _unicode_to_glyph_index.setIntInt(18,18);
            _unicode_to_glyph_index.setIntInt(19,19);
            _unicode_to_glyph_index.setIntInt(20,20);
            _unicode_to_glyph_index.setIntInt(21,21);
            _unicode_to_glyph_index.setIntInt(22,22);
            _unicode_to_glyph_index.setIntInt(23,23);
            _unicode_to_glyph_index.setIntInt(24,24);
            _unicode_to_glyph_index.setIntInt(25,25);
            _unicode_to_glyph_index.setIntInt(26,26);
            _unicode_to_glyph_index.setIntInt(27,27);
            _unicode_to_glyph_index.setIntInt(28,28);
            _unicode_to_glyph_index.setIntInt(29,29);
            _unicode_to_glyph_index.setIntInt(30,30);
            _unicode_to_glyph_index.setIntInt(31,31);
            _unicode_to_glyph_index.setIntInt(32,32);
            _unicode_to_glyph_index.setIntInt(33,33);
            _unicode_to_glyph_index.setIntInt(34,34);
            _unicode_to_glyph_index.setIntInt(35,35);
            _unicode_to_glyph_index.setIntInt(36,36);
            _unicode_to_glyph_index.setIntInt(37,37);
            _unicode_to_glyph_index.setIntInt(38,38);
            _unicode_to_glyph_index.setIntInt(39,39);
            _unicode_to_glyph_index.setIntInt(40,40);
            _unicode_to_glyph_index.setIntInt(41,41);
            _unicode_to_glyph_index.setIntInt(42,42);
            _unicode_to_glyph_index.setIntInt(43,43);
            _unicode_to_glyph_index.setIntInt(44,44);
            _unicode_to_glyph_index.setIntInt(45,45);
            _unicode_to_glyph_index.setIntInt(46,46);
            _unicode_to_glyph_index.setIntInt(47,47);
            _unicode_to_glyph_index.setIntInt(48,48);
            _unicode_to_glyph_index.setIntInt(49,49);
            _unicode_to_glyph_index.setIntInt(50,50);
            _unicode_to_glyph_index.setIntInt(51,51);
            _unicode_to_glyph_index.setIntInt(52,52);
            _unicode_to_glyph_index.setIntInt(53,53);
            _unicode_to_glyph_index.setIntInt(54,54);
            _unicode_to_glyph_index.setIntInt(55,55);
            _unicode_to_glyph_index.setIntInt(56,56);
            _unicode_to_glyph_index.setIntInt(57,57);
            _unicode_to_glyph_index.setIntInt(58,58);
            _unicode_to_glyph_index.setIntInt(59,59);
            _unicode_to_glyph_index.setIntInt(60,60);
            _unicode_to_glyph_index.setIntInt(61,61);
            _unicode_to_glyph_index.setIntInt(62,62);
            _unicode_to_glyph_index.setIntInt(63,63);
            _unicode_to_glyph_index.setIntInt(64,64);
            _unicode_to_glyph_index.setIntInt(65,65);
            _unicode_to_glyph_index.setIntInt(66,66);
            _unicode_to_glyph_index.setIntInt(67,67);
            _unicode_to_glyph_index.setIntInt(68,68);
            _unicode_to_glyph_index.setIntInt(69,69);
            _unicode_to_glyph_index.setIntInt(70,70);
            _unicode_to_glyph_index.setIntInt(71,71);
            _unicode_to_glyph_index.setIntInt(72,72);
            _unicode_to_glyph_index.setIntInt(73,73);
            _unicode_to_glyph_index.setIntInt(74,74);
            _unicode_to_glyph_index.setIntInt(75,75);
            _unicode_to_glyph_index.setIntInt(76,76);
            _unicode_to_glyph_index.setIntInt(77,77);
            _unicode_to_glyph_index.setIntInt(78,78);
            _unicode_to_glyph_index.setIntInt(79,79);
            _unicode_to_glyph_index.setIntInt(80,80);
            _unicode_to_glyph_index.setIntInt(81,81);
            _unicode_to_glyph_index.setIntInt(82,82);
            _unicode_to_glyph_index.setIntInt(83,83);
            _unicode_to_glyph_index.setIntInt(84,84);
            _unicode_to_glyph_index.setIntInt(85,85);
            _unicode_to_glyph_index.setIntInt(86,86);
            _unicode_to_glyph_index.setIntInt(87,87);
            _unicode_to_glyph_index.setIntInt(88,88);
            _unicode_to_glyph_index.setIntInt(89,89);
            _unicode_to_glyph_index.setIntInt(90,90);
            _unicode_to_glyph_index.setIntInt(91,91);
            _unicode_to_glyph_index.setIntInt(92,92);
            _unicode_to_glyph_index.setIntInt(93,93);
            _unicode_to_glyph_index.setIntInt(94,94);
            _unicode_to_glyph_index.setIntInt(95,95);
            _unicode_to_glyph_index.setIntInt(96,96);
            _unicode_to_glyph_index.setIntInt(97,97);
            _unicode_to_glyph_index.setIntInt(98,98);
            _unicode_to_glyph_index.setIntInt(99,99);
            _unicode_to_glyph_index.setIntInt(100,100);
            _unicode_to_glyph_index.setIntInt(101,101);
            _unicode_to_glyph_index.setIntInt(102,102);
            _unicode_to_glyph_index.setIntInt(103,103);
            _unicode_to_glyph_index.setIntInt(104,104);
            _unicode_to_glyph_index.setIntInt(105,105);
            _unicode_to_glyph_index.setIntInt(106,106);
            _unicode_to_glyph_index.setIntInt(107,107);
            _unicode_to_glyph_index.setIntInt(108,108);
            _unicode_to_glyph_index.setIntInt(109,109);
            _unicode_to_glyph_index.setIntInt(110,110);
            _unicode_to_glyph_index.setIntInt(111,111);
            _unicode_to_glyph_index.setIntInt(112,112);
            _unicode_to_glyph_index.setIntInt(113,113);
            _unicode_to_glyph_index.setIntInt(114,114);
            _unicode_to_glyph_index.setIntInt(115,115);
            _unicode_to_glyph_index.setIntInt(116,116);
            _unicode_to_glyph_index.setIntInt(117,117);
            _unicode_to_glyph_index.setIntInt(118,118);
            _unicode_to_glyph_index.setIntInt(119,119);
            _unicode_to_glyph_index.setIntInt(120,120);
            _unicode_to_glyph_index.setIntInt(121,121);
            _unicode_to_glyph_index.setIntInt(122,122);
            _unicode_to_glyph_index.setIntInt(123,123);
            _unicode_to_glyph_index.setIntInt(124,124);
            _unicode_to_glyph_index.setIntInt(125,125);
            _unicode_to_glyph_index.setIntInt(126,126);
            _unicode_to_glyph_index.setIntInt(127,127);
            // From byte position 128 onward, many entries no longer map to themselves. Here the
            // key is a large code point and the value is the byte slot it occupies, so
            // getGlyphIndex(8364) returns 128. Byte positions 128 to 159 are all filled from code
            // points well above 255.
            _unicode_to_glyph_index.setIntInt(8364,128);
            _unicode_to_glyph_index.setIntInt(1662,129);
            _unicode_to_glyph_index.setIntInt(8218,130);
            _unicode_to_glyph_index.setIntInt(402,131);
            _unicode_to_glyph_index.setIntInt(8222,132);
            _unicode_to_glyph_index.setIntInt(8230,133);
            _unicode_to_glyph_index.setIntInt(8224,134);
            _unicode_to_glyph_index.setIntInt(8225,135);
            _unicode_to_glyph_index.setIntInt(710,136);
            _unicode_to_glyph_index.setIntInt(8240,137);
            _unicode_to_glyph_index.setIntInt(1657,138);
            _unicode_to_glyph_index.setIntInt(8249,139);
            _unicode_to_glyph_index.setIntInt(338,140);
            _unicode_to_glyph_index.setIntInt(1670,141);
            _unicode_to_glyph_index.setIntInt(1688,142);
            _unicode_to_glyph_index.setIntInt(1672,143);
            _unicode_to_glyph_index.setIntInt(1711,144);
            _unicode_to_glyph_index.setIntInt(8216,145);
            _unicode_to_glyph_index.setIntInt(8217,146);
            _unicode_to_glyph_index.setIntInt(8220,147);
            _unicode_to_glyph_index.setIntInt(8221,148);
            _unicode_to_glyph_index.setIntInt(8226,149);
            _unicode_to_glyph_index.setIntInt(8211,150);
            _unicode_to_glyph_index.setIntInt(8212,151);
            _unicode_to_glyph_index.setIntInt(1705,152);
            _unicode_to_glyph_index.setIntInt(8482,153);
            _unicode_to_glyph_index.setIntInt(1681,154);
            _unicode_to_glyph_index.setIntInt(8250,155);
            _unicode_to_glyph_index.setIntInt(339,156);
            _unicode_to_glyph_index.setIntInt(8204,157);
            _unicode_to_glyph_index.setIntInt(8205,158);
            _unicode_to_glyph_index.setIntInt(1722,159);
            // From byte position 160 onward, identity entries and remapped entries alternate.
            // Because byte position 161 is taken by code point 1548, no entry has key 161, so
            // getGlyphIndex(161) falls through to the default and returns 0.
            _unicode_to_glyph_index.setIntInt(160,160);
            _unicode_to_glyph_index.setIntInt(1548,161);
            _unicode_to_glyph_index.setIntInt(162,162);
            _unicode_to_glyph_index.setIntInt(163,163);
            _unicode_to_glyph_index.setIntInt(164,164);
            _unicode_to_glyph_index.setIntInt(165,165);
            _unicode_to_glyph_index.setIntInt(166,166);
            _unicode_to_glyph_index.setIntInt(167,167);
            _unicode_to_glyph_index.setIntInt(168,168);
            _unicode_to_glyph_index.setIntInt(169,169);
            _unicode_to_glyph_index.setIntInt(1726,170);
            _unicode_to_glyph_index.setIntInt(171,171);
            _unicode_to_glyph_index.setIntInt(172,172);
            _unicode_to_glyph_index.setIntInt(173,173);
            _unicode_to_glyph_index.setIntInt(174,174);
            _unicode_to_glyph_index.setIntInt(175,175);
            _unicode_to_glyph_index.setIntInt(176,176);
            _unicode_to_glyph_index.setIntInt(177,177);
            _unicode_to_glyph_index.setIntInt(178,178);
            _unicode_to_glyph_index.setIntInt(179,179);
            _unicode_to_glyph_index.setIntInt(180,180);
            _unicode_to_glyph_index.setIntInt(181,181);
            _unicode_to_glyph_index.setIntInt(182,182);
            _unicode_to_glyph_index.setIntInt(183,183);
            _unicode_to_glyph_index.setIntInt(184,184);
            _unicode_to_glyph_index.setIntInt(185,185);
            _unicode_to_glyph_index.setIntInt(1563,186);
            _unicode_to_glyph_index.setIntInt(187,187);
            _unicode_to_glyph_index.setIntInt(188,188);
            _unicode_to_glyph_index.setIntInt(189,189);
            _unicode_to_glyph_index.setIntInt(190,190);
            _unicode_to_glyph_index.setIntInt(1567,191);
            _unicode_to_glyph_index.setIntInt(1729,192);
            _unicode_to_glyph_index.setIntInt(1569,193);
            _unicode_to_glyph_index.setIntInt(1570,194);
            _unicode_to_glyph_index.setIntInt(1571,195);
            _unicode_to_glyph_index.setIntInt(1572,196);
            _unicode_to_glyph_index.setIntInt(1573,197);
            _unicode_to_glyph_index.setIntInt(1574,198);
            // Between the identity entries, the keys continue as a mostly contiguous run of code
            // points from 1569 upward, placed on consecutive byte positions 193 to 214. Code
            // points with no call here, such as 1595 to 1599 between this line and the next key of
            // 1600, are unmapped and resolve to 0.
            _unicode_to_glyph_index.setIntInt(1575,199);
            _unicode_to_glyph_index.setIntInt(1576,200);
            _unicode_to_glyph_index.setIntInt(1577,201);
            _unicode_to_glyph_index.setIntInt(1578,202);
            _unicode_to_glyph_index.setIntInt(1579,203);
            _unicode_to_glyph_index.setIntInt(1580,204);
            _unicode_to_glyph_index.setIntInt(1581,205);
            _unicode_to_glyph_index.setIntInt(1582,206);
            _unicode_to_glyph_index.setIntInt(1583,207);
            _unicode_to_glyph_index.setIntInt(1584,208);
            _unicode_to_glyph_index.setIntInt(1585,209);
            _unicode_to_glyph_index.setIntInt(1586,210);
            _unicode_to_glyph_index.setIntInt(1587,211);
            _unicode_to_glyph_index.setIntInt(1588,212);
            _unicode_to_glyph_index.setIntInt(1589,213);
            _unicode_to_glyph_index.setIntInt(1590,214);
            // A lone identity entry sits inside the remapped run: code point 215 keeps byte
            // position 215, and the run resumes on the next line at 1591 for position 216.
            _unicode_to_glyph_index.setIntInt(215,215);
            _unicode_to_glyph_index.setIntInt(1591,216);
            _unicode_to_glyph_index.setIntInt(1592,217);
            _unicode_to_glyph_index.setIntInt(1593,218);
            _unicode_to_glyph_index.setIntInt(1594,219);
            _unicode_to_glyph_index.setIntInt(1600,220);
            _unicode_to_glyph_index.setIntInt(1601,221);
            _unicode_to_glyph_index.setIntInt(1602,222);
            _unicode_to_glyph_index.setIntInt(1603,223);
            _unicode_to_glyph_index.setIntInt(224,224);
            _unicode_to_glyph_index.setIntInt(1604,225);
            _unicode_to_glyph_index.setIntInt(226,226);
            _unicode_to_glyph_index.setIntInt(1605,227);
            _unicode_to_glyph_index.setIntInt(1606,228);
            _unicode_to_glyph_index.setIntInt(1607,229);
            _unicode_to_glyph_index.setIntInt(1608,230);
            _unicode_to_glyph_index.setIntInt(231,231);
            _unicode_to_glyph_index.setIntInt(232,232);
            _unicode_to_glyph_index.setIntInt(233,233);
            _unicode_to_glyph_index.setIntInt(234,234);
            _unicode_to_glyph_index.setIntInt(235,235);
            _unicode_to_glyph_index.setIntInt(1609,236);
            _unicode_to_glyph_index.setIntInt(1610,237);
            _unicode_to_glyph_index.setIntInt(238,238);
            _unicode_to_glyph_index.setIntInt(239,239);
            _unicode_to_glyph_index.setIntInt(1611,240);
            _unicode_to_glyph_index.setIntInt(1612,241);
            _unicode_to_glyph_index.setIntInt(1613,242);
            _unicode_to_glyph_index.setIntInt(1614,243);
            _unicode_to_glyph_index.setIntInt(244,244);
            _unicode_to_glyph_index.setIntInt(1615,245);
            _unicode_to_glyph_index.setIntInt(1616,246);
            _unicode_to_glyph_index.setIntInt(247,247);
            _unicode_to_glyph_index.setIntInt(1617,248);
            _unicode_to_glyph_index.setIntInt(249,249);
            _unicode_to_glyph_index.setIntInt(1618,250);
            _unicode_to_glyph_index.setIntInt(251,251);
            _unicode_to_glyph_index.setIntInt(252,252);
            // The last three entries fill positions 253 to 255 with code points outside the
            // contiguous block, which completes the 256-entry table.
            _unicode_to_glyph_index.setIntInt(8206,253);
            _unicode_to_glyph_index.setIntInt(8207,254);
            _unicode_to_glyph_index.setIntInt(1746,255);
        }

        /// <summary>
        /// Returns the byte position for code_point. Code points listed in the static constructor
        /// return their assigned value, for example 1662 gives 129 and 1746 gives 255. Any other
        /// code point gives 0, including negative values and values between or beyond the listed
        /// keys. Because 0 is also the genuine result for code point 0, a caller that must tell
        /// "missing" apart from code point 0 has to compare the input against 0 itself.
        /// </summary>
        public static int getGlyphIndex(int code_point)
        {
            // Presence is tested before the value is fetched, so getInt is only ever called for a
            // key the map holds. The result of getInt on a missing key therefore never affects
            // this method.
            if (_unicode_to_glyph_index.containsKeyInt(code_point))
            {
                return _unicode_to_glyph_index.getInt(code_point);
            }
            // Default for every code point the table does not list. For example,
            // getGlyphIndex(1000) finds no entry and returns 0, the same index that code point 0
            // maps to.
            return 0;
        }
    }
}
