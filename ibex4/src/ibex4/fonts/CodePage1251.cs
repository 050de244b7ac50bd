/*
 * Translates integer code points into glyph indices from 0 to 255 through one fixed lookup table.
 * A static constructor fills a private map once, before the first call to the lookup method, and
 * nothing in the class changes the map afterwards. Callers pass a code point to getGlyphIndex,
 * which returns the stored index when the code point is a key and 0 otherwise. Code points 0 to
 * 127 keep their own values, while a scattered set of larger code points is packed into the range
 * 128 to 255.
 */
namespace ibex4.fonts {
  /// <summary>
  /// The class is abstract and has only static members, so it is never instantiated and there is no
  /// per-instance state to set up; all use goes through the static lookup.
  /// </summary>
  public abstract class CodePage1251 {
    /// <summary>
    /// Keys are input code points and values are glyph indices. After construction it holds 255
    /// entries, one for each result from 0 to 255 except 152, so each index other than 152 is
    /// reached from exactly one key.
    /// </summary>
    private static ibex4.collections.GenericMap _unicode_to_glyph_index;
    /// <summary>
    /// The runtime runs this constructor once, before the first access to getGlyphIndex, so the
    /// table is complete before any lookup and the lookup needs no lazy-initialisation check.
    /// Entries are written in increasing order of glyph index rather than of code point, so a
    /// missing or repeated index shows up as a break in the right-hand column.
    /// </summary>
    static CodePage1251() {
      _unicode_to_glyph_index = new ibex4.collections.GenericMap();
      // Code points 0 to 127 map to themselves, so, for example, code point 65 yields glyph 65.
      // Any edit in this block changes the output for plain 7-bit input.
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
      // From glyph 128 upward the keys no longer equal the values. Each slot from 128 to 191 takes
      // a code point chosen case by case, such as 1026 giving 128 and 8218 giving 130, so this
      // block cannot be replaced by an arithmetic offset.
      _unicode_to_glyph_index.setIntInt(1026, 128);
      _unicode_to_glyph_index.setIntInt(1027, 129);
      _unicode_to_glyph_index.setIntInt(8218, 130);
      _unicode_to_glyph_index.setIntInt(1107, 131);
      _unicode_to_glyph_index.setIntInt(8222, 132);
      _unicode_to_glyph_index.setIntInt(8230, 133);
      _unicode_to_glyph_index.setIntInt(8224, 134);
      _unicode_to_glyph_index.setIntInt(8225, 135);
      _unicode_to_glyph_index.setIntInt(8364, 136);
      _unicode_to_glyph_index.setIntInt(8240, 137);
      _unicode_to_glyph_index.setIntInt(1033, 138);
      _unicode_to_glyph_index.setIntInt(8249, 139);
      _unicode_to_glyph_index.setIntInt(1034, 140);
      _unicode_to_glyph_index.setIntInt(1036, 141);
      _unicode_to_glyph_index.setIntInt(1035, 142);
      _unicode_to_glyph_index.setIntInt(1039, 143);
      // The keys in this block are not in increasing order: 1039 gives 143 while the smaller glyph
      // slots around it take keys above 8000. Only the pairing of each key with its value matters
      // to the lookup.
      _unicode_to_glyph_index.setIntInt(1106, 144);
      _unicode_to_glyph_index.setIntInt(8216, 145);
      _unicode_to_glyph_index.setIntInt(8217, 146);
      _unicode_to_glyph_index.setIntInt(8220, 147);
      _unicode_to_glyph_index.setIntInt(8221, 148);
      _unicode_to_glyph_index.setIntInt(8226, 149);
      _unicode_to_glyph_index.setIntInt(8211, 150);
      _unicode_to_glyph_index.setIntInt(8212, 151);
      // Glyph 152 is skipped here. After 8212 gives 151, the next entry gives 153, so no code
      // point produces 152.
      _unicode_to_glyph_index.setIntInt(8482, 153);
      _unicode_to_glyph_index.setIntInt(1113, 154);
      _unicode_to_glyph_index.setIntInt(8250, 155);
      _unicode_to_glyph_index.setIntInt(1114, 156);
      _unicode_to_glyph_index.setIntInt(1116, 157);
      _unicode_to_glyph_index.setIntInt(1115, 158);
      _unicode_to_glyph_index.setIntInt(1119, 159);
      // A few code points between 160 and 187 map to themselves: 160, 164, 166, 167, 169, 171 to
      // 174, 176, 177, 181 to 183 and 187. The other slots in this range take larger code points.
      // The small code points left without an entry, such as 161 or 175, are not keys and fall
      // back to 0.
      _unicode_to_glyph_index.setIntInt(160, 160);
      _unicode_to_glyph_index.setIntInt(1038, 161);
      _unicode_to_glyph_index.setIntInt(1118, 162);
      _unicode_to_glyph_index.setIntInt(1032, 163);
      _unicode_to_glyph_index.setIntInt(164, 164);
      _unicode_to_glyph_index.setIntInt(1168, 165);
      _unicode_to_glyph_index.setIntInt(166, 166);
      _unicode_to_glyph_index.setIntInt(167, 167);
      _unicode_to_glyph_index.setIntInt(1025, 168);
      _unicode_to_glyph_index.setIntInt(169, 169);
      _unicode_to_glyph_index.setIntInt(1028, 170);
      _unicode_to_glyph_index.setIntInt(171, 171);
      _unicode_to_glyph_index.setIntInt(172, 172);
      _unicode_to_glyph_index.setIntInt(173, 173);
      _unicode_to_glyph_index.setIntInt(174, 174);
      _unicode_to_glyph_index.setIntInt(1031, 175);
      _unicode_to_glyph_index.setIntInt(176, 176);
      _unicode_to_glyph_index.setIntInt(177, 177);
      _unicode_to_glyph_index.setIntInt(1030, 178);
      _unicode_to_glyph_index.setIntInt(1110, 179);
      _unicode_to_glyph_index.setIntInt(1169, 180);
      _unicode_to_glyph_index.setIntInt(181, 181);
      _unicode_to_glyph_index.setIntInt(182, 182);
      _unicode_to_glyph_index.setIntInt(183, 183);
      _unicode_to_glyph_index.setIntInt(1105, 184);
      _unicode_to_glyph_index.setIntInt(8470, 185);
      _unicode_to_glyph_index.setIntInt(1108, 186);
      _unicode_to_glyph_index.setIntInt(187, 187);
      _unicode_to_glyph_index.setIntInt(1112, 188);
      _unicode_to_glyph_index.setIntInt(1029, 189);
      _unicode_to_glyph_index.setIntInt(1109, 190);
      _unicode_to_glyph_index.setIntInt(1111, 191);
      // From here to the end, the keys 1040 to 1103 run consecutively onto glyphs 192 to 255, a
      // fixed offset of 152. For example, code point 1050 gives 1050 - 152 = 202, and 1103 gives
      // 255, the last slot.
      _unicode_to_glyph_index.setIntInt(1040, 192);
      _unicode_to_glyph_index.setIntInt(1041, 193);
      _unicode_to_glyph_index.setIntInt(1042, 194);
      _unicode_to_glyph_index.setIntInt(1043, 195);
      _unicode_to_glyph_index.setIntInt(1044, 196);
      _unicode_to_glyph_index.setIntInt(1045, 197);
      _unicode_to_glyph_index.setIntInt(1046, 198);
      _unicode_to_glyph_index.setIntInt(1047, 199);
      _unicode_to_glyph_index.setIntInt(1048, 200);
      _unicode_to_glyph_index.setIntInt(1049, 201);
      _unicode_to_glyph_index.setIntInt(1050, 202);
      _unicode_to_glyph_index.setIntInt(1051, 203);
      _unicode_to_glyph_index.setIntInt(1052, 204);
      _unicode_to_glyph_index.setIntInt(1053, 205);
      _unicode_to_glyph_index.setIntInt(1054, 206);
      _unicode_to_glyph_index.setIntInt(1055, 207);
      _unicode_to_glyph_index.setIntInt(1056, 208);
      _unicode_to_glyph_index.setIntInt(1057, 209);
      _unicode_to_glyph_index.setIntInt(1058, 210);
      _unicode_to_glyph_index.setIntInt(1059, 211);
      _unicode_to_glyph_index.setIntInt(1060, 212);
      _unicode_to_glyph_index.setIntInt(1061, 213);
      _unicode_to_glyph_index.setIntInt(1062, 214);
      _unicode_to_glyph_index.setIntInt(1063, 215);
      _unicode_to_glyph_index.setIntInt(1064, 216);
      _unicode_to_glyph_index.setIntInt(1065, 217);
      _unicode_to_glyph_index.setIntInt(1066, 218);
      _unicode_to_glyph_index.setIntInt(1067, 219);
      _unicode_to_glyph_index.setIntInt(1068, 220);
      _unicode_to_glyph_index.setIntInt(1069, 221);
      _unicode_to_glyph_index.setIntInt(1070, 222);
      _unicode_to_glyph_index.setIntInt(1071, 223);
      _unicode_to_glyph_index.setIntInt(1072, 224);
      _unicode_to_glyph_index.setIntInt(1073, 225);
      _unicode_to_glyph_index.setIntInt(1074, 226);
      _unicode_to_glyph_index.setIntInt(1075, 227);
      _unicode_to_glyph_index.setIntInt(1076, 228);
      _unicode_to_glyph_index.setIntInt(1077, 229);
      _unicode_to_glyph_index.setIntInt(1078, 230);
      _unicode_to_glyph_index.setIntInt(1079, 231);
      _unicode_to_glyph_index.setIntInt(1080, 232);
      _unicode_to_glyph_index.setIntInt(1081, 233);
      _unicode_to_glyph_index.setIntInt(1082, 234);
      _unicode_to_glyph_index.setIntInt(1083, 235);
      _unicode_to_glyph_index.setIntInt(1084, 236);
      _unicode_to_glyph_index.setIntInt(1085, 237);
      _unicode_to_glyph_index.setIntInt(1086, 238);
      _unicode_to_glyph_index.setIntInt(1087, 239);
      _unicode_to_glyph_index.setIntInt(1088, 240);
      _unicode_to_glyph_index.setIntInt(1089, 241);
      _unicode_to_glyph_index.setIntInt(1090, 242);
      _unicode_to_glyph_index.setIntInt(1091, 243);
      _unicode_to_glyph_index.setIntInt(1092, 244);
      _unicode_to_glyph_index.setIntInt(1093, 245);
      _unicode_to_glyph_index.setIntInt(1094, 246);
      _unicode_to_glyph_index.setIntInt(1095, 247);
      _unicode_to_glyph_index.setIntInt(1096, 248);
      _unicode_to_glyph_index.setIntInt(1097, 249);
      _unicode_to_glyph_index.setIntInt(1098, 250);
      _unicode_to_glyph_index.setIntInt(1099, 251);
      _unicode_to_glyph_index.setIntInt(1100, 252);
      _unicode_to_glyph_index.setIntInt(1101, 253);
      _unicode_to_glyph_index.setIntInt(1102, 254);
      _unicode_to_glyph_index.setIntInt(1103, 255);
    }
    /// <summary>
    /// Returns the glyph index for code_point, or 0 when the table has no entry. Negative values
    /// and code points with no entry, such as -1, 128 or 1200, all land on 0. The cost is one key
    /// check and one read on the prebuilt map, with no search through the entries in this class.
    /// </summary>
    public static int getGlyphIndex(int code_point) {
      // Checking for the key before reading means getInt is only ever called for a code point that
      // is present. The result therefore never depends on what the map would return for a missing
      // key.
      if (_unicode_to_glyph_index.containsKeyInt(code_point)) {
        return _unicode_to_glyph_index.getInt(code_point);
      }
      // This fallback 0 is also the index stored for code point 0, so an output of 0 does not show
      // whether the input was mapped. Callers that must tell the two apart need to test the code
      // point themselves. Every path returns a value from 0 to 255, so the result always fits in
      // one byte.
      return 0;
    }
  }
}
