/*
 * Translates Unicode code points into single indexes in the range 0 to 255 through one static
 * lookup table. A static constructor fills that table once, before the first use of the class. The
 * table then serves every later call to getGlyphIndex. Callers pass a code point and get back
 * either its mapped index or 0 when the table has no entry for it. Nothing changes the table after
 * construction, so lookups only read shared state.
 */
namespace ibex4.fonts {

   /// <summary>
   /// The class is abstract and has only static members, so callers never create an instance. They
   /// use it only through the static getGlyphIndex call, which reads the shared table.
   /// </summary>
   public abstract class CodePage1250 {
   
      /// <summary>
      /// The table maps code points (keys) to indexes 0 to 255 (values), and getGlyphIndex reads
      /// it. The static constructor is the only code that writes to it. Every key added is
      /// distinct, so no later entry overwrites an earlier one. It holds 251 entries in total: 128
      /// for the lower half, 27 for indexes 128 to 159, and 96 for indexes 160 to 255.
      /// </summary>
      private static ibex4.collections.GenericMap _unicode_to_glyph_index;
      
      /// <summary>
      /// C# runs a static constructor once, before the first access to a static member. So
      /// getGlyphIndex never sees a null or partly filled table from normal calls. Adding, removing
      /// or changing an entry here changes every later lookup. An edit must keep each key unique,
      /// because a repeated key would silently replace the earlier mapping.
      /// </summary>
      static CodePage1250() {
         // The map is created before any entries are added. Every following call adds one
         // key/value pair.
         _unicode_to_glyph_index = new ibex4.collections.GenericMap();   
         // Code points 0 through 127 map to themselves. For example, 65 yields 65. This keeps the
         // lower half of the index range the same as the code point values.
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
         // From here the entries fill indexes 128 to 159 with code points that are mostly far
         // above 255. For example, 8364 yields 128. Indexes 129, 131, 136, 144 and 152 get no
         // entry at all, so no code point ever produces them. A code point from 128 to 159 is also
         // never a key here, so looking one up returns 0.
         _unicode_to_glyph_index.setIntInt(8364, 128);
         _unicode_to_glyph_index.setIntInt(8218, 130);
         _unicode_to_glyph_index.setIntInt(8222, 132);
         _unicode_to_glyph_index.setIntInt(8230, 133);
         _unicode_to_glyph_index.setIntInt(8224, 134);
         _unicode_to_glyph_index.setIntInt(8225, 135);
         _unicode_to_glyph_index.setIntInt(8240, 137);
         _unicode_to_glyph_index.setIntInt(352, 138);
         _unicode_to_glyph_index.setIntInt(8249, 139);
         _unicode_to_glyph_index.setIntInt(346, 140);
         _unicode_to_glyph_index.setIntInt(356, 141);
         _unicode_to_glyph_index.setIntInt(381, 142);
         _unicode_to_glyph_index.setIntInt(377, 143);
         _unicode_to_glyph_index.setIntInt(8216, 145);
         _unicode_to_glyph_index.setIntInt(8217, 146);
         _unicode_to_glyph_index.setIntInt(8220, 147);
         _unicode_to_glyph_index.setIntInt(8221, 148);
         _unicode_to_glyph_index.setIntInt(8226, 149);
         _unicode_to_glyph_index.setIntInt(8211, 150);
         _unicode_to_glyph_index.setIntInt(8212, 151);
         _unicode_to_glyph_index.setIntInt(8482, 153);
         _unicode_to_glyph_index.setIntInt(353, 154);
         _unicode_to_glyph_index.setIntInt(8250, 155);
         _unicode_to_glyph_index.setIntInt(347, 156);
         _unicode_to_glyph_index.setIntInt(357, 157);
         _unicode_to_glyph_index.setIntInt(382, 158);
         _unicode_to_glyph_index.setIntInt(378, 159);
         // Indexes 160 to 255 each get exactly one code point. Some are the same number, such as
         // 160 to 160 or 164 to 164. Others are remapped, such as 711 to 161. Code points in 160
         // to 255 whose own index went to a remapped entry have no key, for example 161 or 165.
         // Looking one of these up falls through to 0.
         _unicode_to_glyph_index.setIntInt(160, 160);
         _unicode_to_glyph_index.setIntInt(711, 161);
         _unicode_to_glyph_index.setIntInt(728, 162);
         _unicode_to_glyph_index.setIntInt(321, 163);
         _unicode_to_glyph_index.setIntInt(164, 164);
         _unicode_to_glyph_index.setIntInt(260, 165);
         _unicode_to_glyph_index.setIntInt(166, 166);
         _unicode_to_glyph_index.setIntInt(167, 167);
         _unicode_to_glyph_index.setIntInt(168, 168);
         _unicode_to_glyph_index.setIntInt(169, 169);
         _unicode_to_glyph_index.setIntInt(350, 170);
         _unicode_to_glyph_index.setIntInt(171, 171);
         _unicode_to_glyph_index.setIntInt(172, 172);
         _unicode_to_glyph_index.setIntInt(173, 173);
         _unicode_to_glyph_index.setIntInt(174, 174);
         _unicode_to_glyph_index.setIntInt(379, 175);
         _unicode_to_glyph_index.setIntInt(176, 176);
         _unicode_to_glyph_index.setIntInt(177, 177);
         _unicode_to_glyph_index.setIntInt(731, 178);
         _unicode_to_glyph_index.setIntInt(322, 179);
         _unicode_to_glyph_index.setIntInt(180, 180);
         _unicode_to_glyph_index.setIntInt(181, 181);
         _unicode_to_glyph_index.setIntInt(182, 182);
         _unicode_to_glyph_index.setIntInt(183, 183);
         _unicode_to_glyph_index.setIntInt(184, 184);
         _unicode_to_glyph_index.setIntInt(261, 185);
         _unicode_to_glyph_index.setIntInt(351, 186);
         _unicode_to_glyph_index.setIntInt(187, 187);
         _unicode_to_glyph_index.setIntInt(317, 188);
         _unicode_to_glyph_index.setIntInt(733, 189);
         _unicode_to_glyph_index.setIntInt(318, 190);
         _unicode_to_glyph_index.setIntInt(380, 191);
         _unicode_to_glyph_index.setIntInt(340, 192);
         _unicode_to_glyph_index.setIntInt(193, 193);
         _unicode_to_glyph_index.setIntInt(194, 194);
         _unicode_to_glyph_index.setIntInt(258, 195);
         _unicode_to_glyph_index.setIntInt(196, 196);
         _unicode_to_glyph_index.setIntInt(313, 197);
         _unicode_to_glyph_index.setIntInt(262, 198);
         _unicode_to_glyph_index.setIntInt(199, 199);
         _unicode_to_glyph_index.setIntInt(268, 200);
         _unicode_to_glyph_index.setIntInt(201, 201);
         _unicode_to_glyph_index.setIntInt(280, 202);
         _unicode_to_glyph_index.setIntInt(203, 203);
         _unicode_to_glyph_index.setIntInt(282, 204);
         _unicode_to_glyph_index.setIntInt(205, 205);
         _unicode_to_glyph_index.setIntInt(206, 206);
         _unicode_to_glyph_index.setIntInt(270, 207);
         _unicode_to_glyph_index.setIntInt(272, 208);
         _unicode_to_glyph_index.setIntInt(323, 209);
         _unicode_to_glyph_index.setIntInt(327, 210);
         _unicode_to_glyph_index.setIntInt(211, 211);
         _unicode_to_glyph_index.setIntInt(212, 212);
         _unicode_to_glyph_index.setIntInt(336, 213);
         _unicode_to_glyph_index.setIntInt(214, 214);
         _unicode_to_glyph_index.setIntInt(215, 215);
         _unicode_to_glyph_index.setIntInt(344, 216);
         _unicode_to_glyph_index.setIntInt(366, 217);
         _unicode_to_glyph_index.setIntInt(218, 218);
         _unicode_to_glyph_index.setIntInt(368, 219);
         _unicode_to_glyph_index.setIntInt(220, 220);
         _unicode_to_glyph_index.setIntInt(221, 221);
         _unicode_to_glyph_index.setIntInt(354, 222);
         _unicode_to_glyph_index.setIntInt(223, 223);
         _unicode_to_glyph_index.setIntInt(341, 224);
         _unicode_to_glyph_index.setIntInt(225, 225);
         _unicode_to_glyph_index.setIntInt(226, 226);
         _unicode_to_glyph_index.setIntInt(259, 227);
         _unicode_to_glyph_index.setIntInt(228, 228);
         _unicode_to_glyph_index.setIntInt(314, 229);
         _unicode_to_glyph_index.setIntInt(263, 230);
         _unicode_to_glyph_index.setIntInt(231, 231);
         _unicode_to_glyph_index.setIntInt(269, 232);
         _unicode_to_glyph_index.setIntInt(233, 233);
         _unicode_to_glyph_index.setIntInt(281, 234);
         _unicode_to_glyph_index.setIntInt(235, 235);
         _unicode_to_glyph_index.setIntInt(283, 236);
         _unicode_to_glyph_index.setIntInt(237, 237);
         _unicode_to_glyph_index.setIntInt(238, 238);
         _unicode_to_glyph_index.setIntInt(271, 239);
         _unicode_to_glyph_index.setIntInt(273, 240);
         _unicode_to_glyph_index.setIntInt(324, 241);
         _unicode_to_glyph_index.setIntInt(328, 242);
         _unicode_to_glyph_index.setIntInt(243, 243);
         _unicode_to_glyph_index.setIntInt(244, 244);
         _unicode_to_glyph_index.setIntInt(337, 245);
         _unicode_to_glyph_index.setIntInt(246, 246);
         _unicode_to_glyph_index.setIntInt(247, 247);
         _unicode_to_glyph_index.setIntInt(345, 248);
         _unicode_to_glyph_index.setIntInt(367, 249);
         _unicode_to_glyph_index.setIntInt(250, 250);
         _unicode_to_glyph_index.setIntInt(369, 251);
         _unicode_to_glyph_index.setIntInt(252, 252);
         _unicode_to_glyph_index.setIntInt(253, 253);
         _unicode_to_glyph_index.setIntInt(355, 254);
         // This last entry completes index 255. After the constructor finishes, each index from
         // 128 to 255 except the five gaps is reachable from exactly one code point.
         _unicode_to_glyph_index.setIntInt(729, 255);      
      }
               
      /// <summary>
      /// Looks up one code point in the shared table. Negative values, values above any key, and
      /// code points without an entry all give 0. Code point 0 also maps to 0, so a result of 0
      /// cannot show whether the input had a real mapping. A caller that needs to tell them apart
      /// must test for code point 0 itself.
      /// </summary>
      public static int getGlyphIndex(int code_point) {
         // The lookup checks that the key is present before reading the value. Only keys added in
         // the static constructor can pass this test. For example, 8364 passes and returns 128,
         // while 129 fails and falls through.
         if (_unicode_to_glyph_index.containsKeyInt(code_point)) {
            return _unicode_to_glyph_index.getInt(code_point);
         }
         // Any code point not in the table ends here with 0. This is the same value the table
         // gives for code point 0.
         return 0;
      }      
   }
}
