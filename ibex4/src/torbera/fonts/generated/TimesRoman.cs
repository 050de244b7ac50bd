// FontMetricsClassPrinter of Ibex
//
// This class was machine generated. Use appropriate
// method to regenerate.  Do not modify it.

using System.Runtime.CompilerServices;

namespace torbera.fonts.generated
{
    using ArrayHelper = xslfo.utils.helpers.ArrayHelper;

    internal class TimesRoman : LogicalType1Font
    {
        /// <summary>
        /// Lowest code that has a width; getWidthOf returns 0 for anything below it, so slots 0 to
        /// 31 of the widths array are never read.
        /// </summary>
        private static int mincharCode = 32;
        /// <summary>
        /// Highest code looked up; it is the last index of the 256-slot widths array, so every code
        /// that passes the range check is a valid index.
        /// </summary>
        private static int maxcharCode = 255;
        /// <summary>
        /// Returned by getAscender; these metrics are public mutable statics, so an assignment
        /// anywhere changes them for every instance at once.
        /// </summary>
        public static int ASCENDER = 683;
        /// <summary>
        /// Returned as is, sign included, by getDescender.
        /// </summary>
        public static int DESCENDER = -217;
        /// <summary>
        /// XHEIGHT and CAPHEIGHT are not read by any method in this class.
        /// </summary>
        public static int XHEIGHT = 450;
        public static int CAPHEIGHT = 662;

        /// <summary>
        /// One table shared by all instances and filled once by the static constructor; codes in
        /// range that are never assigned there, such as 127, keep the default 0, so their width
        /// comes out as 0.
        /// </summary>
        private static int[] widths = new int[256];

        /// <summary>
        /// Runs once, before the type is first used. Entries are not assigned in code order, and a
        /// later assignment to the same index replaces an earlier one.
        /// </summary>
        static TimesRoman()
        {
            // Code 32 gets 250, so getWidthOf at size 12 returns 3000.
            widths[32] = 250;
            widths[33] = 333;
            widths[34] = 408;
            widths[35] = 500;
            widths[36] = 500;
            widths[37] = 833;
            widths[38] = 778;
            widths[146] = 333;
            widths[40] = 333;
            widths[41] = 333;
            widths[42] = 500;
            widths[43] = 564;
            widths[44] = 250;
            widths[45] = 333;
            widths[46] = 250;
            widths[47] = 278;
            widths[48] = 500;
            widths[49] = 500;
            widths[50] = 500;
            widths[51] = 500;
            widths[52] = 500;
            widths[53] = 500;
            widths[54] = 500;
            widths[55] = 500;
            widths[56] = 500;
            widths[57] = 500;
            widths[58] = 278;
            widths[59] = 278;
            widths[60] = 564;
            widths[61] = 564;
            widths[62] = 564;
            widths[63] = 444;
            widths[64] = 921;
            widths[65] = 722;
            widths[66] = 667;
            widths[67] = 667;
            widths[68] = 722;
            widths[69] = 611;
            widths[70] = 556;
            widths[71] = 722;
            widths[72] = 722;
            widths[73] = 333;
            widths[74] = 389;
            widths[75] = 722;
            widths[76] = 611;
            widths[77] = 889;
            widths[78] = 722;
            widths[79] = 722;
            widths[80] = 556;
            widths[81] = 722;
            widths[82] = 667;
            widths[83] = 556;
            widths[84] = 611;
            widths[85] = 722;
            widths[86] = 722;
            widths[87] = 944;
            widths[88] = 722;
            widths[89] = 722;
            widths[90] = 611;
            widths[91] = 333;
            widths[92] = 278;
            widths[93] = 333;
            widths[94] = 469;
            widths[95] = 500;
            widths[145] = 333;
            widths[97] = 444;
            widths[98] = 500;
            widths[99] = 444;
            widths[100] = 500;
            widths[101] = 444;
            widths[102] = 333;
            widths[103] = 500;
            widths[104] = 500;
            widths[105] = 278;
            widths[106] = 278;
            widths[107] = 500;
            widths[108] = 278;
            widths[109] = 778;
            widths[110] = 500;
            widths[111] = 500;
            widths[112] = 500;
            widths[113] = 500;
            widths[114] = 333;
            widths[115] = 389;
            widths[116] = 278;
            widths[117] = 500;
            widths[118] = 500;
            widths[119] = 722;
            widths[120] = 500;
            widths[121] = 500;
            widths[122] = 444;
            widths[123] = 480;
            widths[124] = 200;
            widths[125] = 480;
            widths[126] = 541;
            widths[161] = 333;
            widths[162] = 500;
            widths[163] = 500;
            widths[165] = 500;
            widths[131] = 500;
            widths[167] = 500;
            widths[164] = 500;
            widths[39] = 180;
            widths[147] = 444;
            widths[171] = 500;
            widths[139] = 333;
            widths[155] = 333;
            widths[150] = 500;
            widths[134] = 500;
            widths[135] = 500;
            widths[183] = 250;
            widths[182] = 453;
            widths[149] = 350;
            widths[130] = 333;
            widths[132] = 444;
            widths[148] = 444;
            widths[187] = 500;
            // 1000, also given to codes 137 and 151, is the largest value in the table.
            widths[133] = 1000;
            widths[137] = 1000;
            widths[191] = 444;
            widths[96] = 333;
            widths[180] = 333;
            widths[136] = 333;
            widths[152] = 333;
            widths[175] = 333;
            widths[168] = 333;
            widths[176] = 333;
            widths[184] = 333;
            widths[151] = 1000;
            widths[198] = 889;
            widths[170] = 276;
            widths[216] = 722;
            widths[140] = 889;
            widths[186] = 310;
            widths[230] = 667;
            widths[248] = 500;
            widths[156] = 722;
            widths[223] = 500;
            widths[142] = 611;
            widths[231] = 444;
            widths[255] = 500;
            widths[227] = 444;
            widths[238] = 278;
            widths[179] = 300;
            widths[234] = 444;
            widths[254] = 500;
            widths[232] = 444;
            widths[178] = 300;
            widths[233] = 444;
            widths[245] = 500;
            widths[193] = 722;
            widths[244] = 500;
            widths[253] = 500;
            widths[252] = 500;
            widths[190] = 750;
            widths[226] = 444;
            widths[208] = 722;
            widths[235] = 444;
            widths[249] = 500;
            widths[153] = 980;
            widths[242] = 500;
            widths[154] = 389;
            widths[207] = 333;
            widths[250] = 500;
            widths[224] = 444;
            widths[241] = 500;
            widths[229] = 444;
            widths[158] = 444;
            widths[206] = 333;
            widths[209] = 722;
            widths[251] = 500;
            widths[202] = 611;
            widths[205] = 333;
            widths[199] = 667;
            widths[214] = 722;
            widths[138] = 556;
            widths[203] = 611;
            widths[204] = 333;
            widths[228] = 444;
            widths[210] = 722;
            widths[200] = 611;
            widths[159] = 722;
            widths[174] = 760;
            widths[213] = 722;
            widths[188] = 750;
            widths[217] = 722;
            widths[219] = 722;
            widths[222] = 556;
            widths[247] = 564;
            widths[195] = 722;
            widths[218] = 722;
            widths[212] = 722;
            widths[172] = 564;
            widths[197] = 722;
            widths[239] = 278;
            widths[237] = 278;
            widths[225] = 444;
            widths[177] = 564;
            widths[215] = 564;
            widths[220] = 722;
            widths[185] = 300;
            widths[201] = 611;
            widths[194] = 722;
            widths[169] = 760;
            widths[192] = 722;
            widths[246] = 500;
            widths[243] = 500;
            widths[176] = 400;
            widths[236] = 278;
            widths[181] = 500;
            widths[211] = 722;
            widths[240] = 500;
            widths[196] = 722;
            widths[221] = 722;
            widths[166] = 200;
            // After this last entry every slot from 32 to 255 holds either an assigned width or 0.
            widths[189] = 750;
        }

        /// <summary>
        /// Reads the static field on each call, so it reflects any later assignment to ASCENDER.
        /// </summary>
        public override int getAscender()
        {
            return ASCENDER;
        }

        public override int getDescender()
        {
            return DESCENDER;
        }

        /// <summary>
        /// The result is the stored value times size, truncated toward zero by the int cast.
        /// Example: code 65 has 722, and size 12 gives 8664; code 40 has 333, and size 10.5 gives
        /// 3496.5, returned as 3496. A code outside 32 to 255, or an unassigned one in range,
        /// yields 0.
        /// </summary>
        public override int getWidthOf(char ch, float size)
        {
            // Checked before indexing, since a char can be as large as 65535 and would otherwise
            // run past the 256-entry array.
            if (ch < mincharCode || ch > maxcharCode) return 0;
            return (int) (widths[(int) ch]*size);
        }

        /// <summary>
        /// Unlike the widths, the kerning pairs are registered per instance, so every new
        /// TimesRoman repeats all of these calls.
        /// </summary>
        public TimesRoman()
        {
            setUniqueName("TiRo");
            // Each call passes the first character of a pair, the character that follows it, and
            // an integer amount.
            setKerningX('A', 'y', -92);
            setKerningX('A', 'w', -92);
            setKerningX('A', 'v', -74);
            // Pairs with amount 0 are still passed to setKerningX, like the non-zero ones.
            setKerningX('A', 'u', 0);
            setKerningX('A', '\u0092', -111);
            setKerningX('A', '\u0094', 0);
            setKerningX('A', 'p', 0);
            setKerningX('A', 'Y', -105);
            setKerningX('A', 'W', -90);
            // At -135, ('A','V') has the largest magnitude in the table, matched by ('V','A')
            // further down.
            setKerningX('A', 'V', -135);
            setKerningX('A', 'U', -55);
            setKerningX('A', 'T', -111);
            setKerningX('A', 'Q', -55);
            setKerningX('A', 'O', -55);
            setKerningX('A', 'G', -40);
            setKerningX('A', 'C', -40);
            setKerningX('B', '.', 0);
            setKerningX('B', ',', 0);
            setKerningX('B', 'U', -10);
            setKerningX('B', 'A', -35);
            setKerningX('D', '.', 0);
            setKerningX('D', ',', 0);
            setKerningX('D', 'Y', -55);
            setKerningX('D', 'W', -30);
            setKerningX('D', 'V', -40);
            setKerningX('D', 'A', -40);
            setKerningX('F', 'r', 0);
            setKerningX('F', '.', -80);
            setKerningX('F', 'o', -15);
            setKerningX('F', 'i', 0);
            setKerningX('F', 'e', 0);
            setKerningX('F', ',', -80);
            setKerningX('F', 'a', -15);
            setKerningX('F', 'A', -74);
            setKerningX('G', '.', 0);
            setKerningX('G', ',', 0);
            setKerningX('J', 'u', 0);
            setKerningX('J', '.', 0);
            setKerningX('J', 'o', 0);
            setKerningX('J', 'e', 0);
            setKerningX('J', ',', 0);
            setKerningX('J', 'a', 0);
            setKerningX('J', 'A', -60);
            setKerningX('K', 'y', -25);
            setKerningX('K', 'u', -15);
            setKerningX('K', 'o', -35);
            setKerningX('K', 'e', -25);
            setKerningX('K', 'O', -30);
            setKerningX('L', 'y', -55);
            setKerningX('L', '\u0092', -92);
            setKerningX('L', '\u0094', 0);
            setKerningX('L', 'Y', -100);
            setKerningX('L', 'W', -74);
            setKerningX('L', 'V', -100);
            setKerningX('L', 'T', -92);
            setKerningX('N', '.', 0);
            setKerningX('N', ',', 0);
            setKerningX('N', 'A', -35);
            setKerningX('O', '.', 0);
            setKerningX('O', ',', 0);
            setKerningX('O', 'Y', -50);
            setKerningX('O', 'X', -40);
            setKerningX('O', 'W', -35);
            setKerningX('O', 'V', -50);
            setKerningX('O', 'T', -40);
            setKerningX('O', 'A', -35);
            setKerningX('P', '.', -111);
            setKerningX('P', 'o', 0);
            setKerningX('P', 'e', 0);
            setKerningX('P', ',', -111);
            setKerningX('P', 'a', -15);
            setKerningX('P', 'A', -92);
            setKerningX('Q', '.', 0);
            setKerningX('Q', ',', 0);
            setKerningX('Q', 'U', -10);
            setKerningX('R', 'Y', -65);
            setKerningX('R', 'W', -55);
            setKerningX('R', 'V', -80);
            setKerningX('R', 'U', -40);
            setKerningX('R', 'T', -60);
            setKerningX('R', 'O', -40);
            setKerningX('S', '.', 0);
            setKerningX('S', ',', 0);
            // The 'T' group has sixteen pairs, including punctuation such as ';', '.', '-', ','
            // and ':' as the following character.
            setKerningX('T', 'y', -80);
            setKerningX('T', 'w', -80);
            setKerningX('T', 'u', -45);
            setKerningX('T', ';', -55);
            setKerningX('T', 'r', -35);
            setKerningX('T', '.', -74);
            setKerningX('T', 'o', -80);
            setKerningX('T', 'i', -35);
            setKerningX('T', '-', -92);
            setKerningX('T', 'h', 0);
            setKerningX('T', 'e', -70);
            setKerningX('T', ',', -74);
            setKerningX('T', ':', -50);
            setKerningX('T', 'a', -80);
            setKerningX('T', 'O', -18);
            // Compare ('A','T') at -111: the same two letters in the other order get a different
            // amount, so the order of the arguments matters.
            setKerningX('T', 'A', -93);
            setKerningX('U', '.', 0);
            setKerningX('U', ',', 0);
            setKerningX('U', 'A', -40);
            setKerningX('V', 'u', -75);
            setKerningX('V', ';', -74);
            // ('V','.'), ('V','o') and ('V',',') all share -129, the same value used for 'Y'
            // before '.' and ','.
            setKerningX('V', '.', -129);
            setKerningX('V', 'o', -129);
            setKerningX('V', 'i', -60);
            setKerningX('V', '-', -100);
            setKerningX('V', 'e', -111);
            setKerningX('V', ',', -129);
            setKerningX('V', ':', -74);
            setKerningX('V', 'a', -111);
            setKerningX('V', 'O', -40);
            setKerningX('V', 'G', -15);
            setKerningX('V', 'A', -135);
            setKerningX('W', 'y', -73);
            setKerningX('W', 'u', -50);
            setKerningX('W', ';', -37);
            setKerningX('W', '.', -92);
            setKerningX('W', 'o', -80);
            setKerningX('W', 'i', -40);
            setKerningX('W', '-', -65);
            setKerningX('W', 'h', 0);
            setKerningX('W', 'e', -80);
            setKerningX('W', ',', -92);
            setKerningX('W', ':', -37);
            setKerningX('W', 'a', -80);
            setKerningX('W', 'O', -10);
            setKerningX('W', 'A', -120);
            setKerningX('Y', 'u', -111);
            setKerningX('Y', ';', -92);
            setKerningX('Y', '.', -129);
            setKerningX('Y', 'o', -110);
            setKerningX('Y', 'i', -55);
            setKerningX('Y', '-', -111);
            setKerningX('Y', 'e', -100);
            setKerningX('Y', ',', -129);
            setKerningX('Y', ':', -92);
            setKerningX('Y', 'a', -100);
            setKerningX('Y', 'O', -30);
            setKerningX('Y', 'A', -120);
            setKerningX('a', 'y', 0);
            setKerningX('a', 'w', -15);
            setKerningX('a', 'v', -20);
            setKerningX('a', 't', 0);
            setKerningX('a', 'p', 0);
            setKerningX('a', 'g', 0);
            setKerningX('a', 'b', 0);
            setKerningX('b', 'y', 0);
            setKerningX('b', 'v', -15);
            setKerningX('b', 'u', -20);
            setKerningX('b', '.', -40);
            setKerningX('b', 'l', 0);
            setKerningX('b', ',', 0);
            setKerningX('b', 'b', 0);
            setKerningX('c', 'y', -15);
            setKerningX('c', '.', 0);
            setKerningX('c', 'l', 0);
            setKerningX('c', 'k', 0);
            setKerningX('c', 'h', 0);
            setKerningX('c', ',', 0);
            // Here and in the next three calls the first character is punctuation, so pairs are
            // not limited to letters.
            setKerningX(':', ' ', 0);
            setKerningX(',', ' ', 0);
            setKerningX(',', '\u0092', -70);
            setKerningX(',', '\u0094', -70);
            setKerningX('d', 'y', 0);
            setKerningX('d', 'w', 0);
            setKerningX('d', 'v', 0);
            setKerningX('d', '.', 0);
            setKerningX('d', 'd', 0);
            setKerningX('d', ',', 0);
            setKerningX('e', 'y', -15);
            setKerningX('e', 'x', -15);
            setKerningX('e', 'w', -25);
            setKerningX('e', 'v', -25);
            setKerningX('e', '.', 0);
            setKerningX('e', 'p', 0);
            setKerningX('e', 'g', -15);
            setKerningX('e', ',', 0);
            setKerningX('e', 'b', 0);
            // 55 is the only positive amount passed anywhere in this constructor; every other pair
            // gets 0 or a negative value.
            setKerningX('f', '\u0092', 55);
            setKerningX('f', '\u0094', 0);
            setKerningX('f', '.', 0);
            setKerningX('f', 'o', 0);
            setKerningX('f', 'l', 0);
            setKerningX('f', 'i', -20);
            setKerningX('f', 'f', -25);
            setKerningX('f', 'e', 0);
            setKerningX('f', '\0', -50);
            setKerningX('f', ',', 0);
            setKerningX('f', 'a', -10);
            setKerningX('g', 'y', 0);
            setKerningX('g', 'r', 0);
            setKerningX('g', '.', 0);
            setKerningX('g', 'o', 0);
            setKerningX('g', 'i', 0);
            setKerningX('g', 'g', 0);
            setKerningX('g', 'e', 0);
            setKerningX('g', ',', 0);
            setKerningX('g', 'a', -5);
            setKerningX('h', 'y', -5);
            setKerningX('i', 'v', -25);
            setKerningX('k', 'y', -15);
            setKerningX('k', 'o', -10);
            setKerningX('k', 'e', -10);
            setKerningX('l', 'y', 0);
            setKerningX('l', 'w', -10);
            setKerningX('m', 'y', 0);
            setKerningX('m', 'u', 0);
            setKerningX('n', 'y', -15);
            setKerningX('n', 'v', -40);
            setKerningX('n', 'u', 0);
            setKerningX('o', 'y', -10);
            setKerningX('o', 'x', 0);
            setKerningX('o', 'w', -25);
            setKerningX('o', 'v', -15);
            setKerningX('o', 'g', 0);
            setKerningX('p', 'y', -10);
            setKerningX('.', '\u0092', -70);
            setKerningX('.', '\u0094', -70);
            setKerningX('\u0093', '\u0091', 0);
            setKerningX('\u0093', 'A', -80);
            setKerningX('\u0094', ' ', 0);
            setKerningX('\u0091', '\u0091', -74);
            setKerningX('\u0091', 'A', -80);
            setKerningX('\u0092', 'v', -50);
            setKerningX('\u0092', 't', -18);
            setKerningX('\u0092', ' ', -74);
            setKerningX('\u0092', 's', -55);
            setKerningX('\u0092', 'r', -50);
            setKerningX('\u0092', '\u0092', -74);
            setKerningX('\u0092', '\u0094', 0);
            setKerningX('\u0092', 'l', -10);
            setKerningX('\u0092', 'd', -50);
            setKerningX('r', 'y', 0);
            setKerningX('r', 'v', 0);
            setKerningX('r', 'u', 0);
            setKerningX('r', 't', 0);
            setKerningX('r', 's', 0);
            setKerningX('r', 'r', 0);
            setKerningX('r', 'q', 0);
            // Of the twenty-two 'r' pairs only four are non-zero: those before '.', '-', 'g' and
            // ','.
            setKerningX('r', '.', -55);
            setKerningX('r', 'p', 0);
            setKerningX('r', 'o', 0);
            setKerningX('r', 'n', 0);
            setKerningX('r', 'm', 0);
            setKerningX('r', 'l', 0);
            setKerningX('r', 'k', 0);
            setKerningX('r', 'i', 0);
            setKerningX('r', '-', -20);
            setKerningX('r', 'g', -18);
            setKerningX('r', 'e', 0);
            setKerningX('r', 'd', 0);
            setKerningX('r', ',', -40);
            setKerningX('r', 'c', 0);
            setKerningX('r', 'a', 0);
            setKerningX('s', 'w', 0);
            // Pairs can also start with a space, code 32, whose width in the static table is 250.
            setKerningX(' ', '\u0091', 0);
            setKerningX(' ', '\u0093', 0);
            setKerningX(' ', 'Y', -90);
            setKerningX(' ', 'W', -30);
            setKerningX(' ', 'V', -50);
            setKerningX(' ', 'T', -18);
            setKerningX(' ', 'A', -55);
            setKerningX('v', '.', -65);
            setKerningX('v', 'o', -20);
            setKerningX('v', 'e', -15);
            setKerningX('v', ',', -65);
            setKerningX('v', 'a', -25);
            setKerningX('w', '.', -65);
            setKerningX('w', 'o', -10);
            setKerningX('w', 'h', 0);
            setKerningX('w', 'e', 0);
            setKerningX('w', ',', -65);
            setKerningX('w', 'a', -10);
            setKerningX('x', 'e', -15);
            setKerningX('y', '.', -65);
            setKerningX('y', 'o', 0);
            setKerningX('y', 'e', 0);
            setKerningX('y', ',', -65);
            setKerningX('y', 'a', 0);
            // The last pairs registered; the constructor does nothing after them.
            setKerningX('z', 'o', 0);
            setKerningX('z', 'e', 0);
        }

        /// <summary>
        /// A fixed lowercase name, independent of the base font name returned below.
        /// </summary>
        public override string getWindowsName()
        {
            return "times";
        }

        /// <summary>
        /// A fixed string, the same for every instance regardless of setUniqueName.
        /// </summary>
        public override string getBaseFont()
        {
            return "Times-Roman";
        }
    }
}
