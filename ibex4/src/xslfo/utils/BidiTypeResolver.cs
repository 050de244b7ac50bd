/*
 * Builds a lookup table that gives a BidiType for every 16-bit character code, and separately
 * tests whether a character falls in a fixed list of code ranges treated as Chinese. The
 * constructor fills all 65536 entries of _values with BidiType.L, then runs a long fixed sequence
 * of single-code and range assignments through typed helpers that all funnel into the two set
 * overloads; any code no call names stays L. After construction the table is only read, by
 * getType, which indexes it directly with the character's numeric value. isChinese uses range
 * comparisons alone and never consults the table.
 */
namespace xslfo.utils
{
    using torbera.constants;

    /// <summary>
    /// This class supports bidirectional text by assigning UCD bidirectional
    /// types for all 65536 characters in the BMP of Unicode.
    /// In principle, if needed for efficiency or neatness, ranges of characters
    /// can be assigned in bulk.
    /// </summary>
    internal class BidiTypeResolver
    {
        /// <summary>
        /// Highest index of _values, whose length is 65536, and also the largest value a char can
        /// hold. The range setter clips its loop to this value and the single-code setter checks
        /// against it.
        /// </summary>
        private const int MAX_INDEX = 65535;
        /// <summary>
        /// Assigns a single type value to a character at a specified code.
        /// </summary>
        private void set(int code, BidiType type)
        {
            // Codes outside the bound are dropped without error. So a call such as setON(65793)
            // further down leaves the table unchanged instead of throwing.
            if (code >= 0 && code < BidiTypeResolver.MAX_INDEX)
            {
                this._values[code] = type;
            }
        }
        /// <summary>
        /// Assigns one type to every code from code1 through code2 inclusive. The loop stops at
        /// code2 or at MAX_INDEX, whichever comes first. A range starting above MAX_INDEX, such as
        /// 67584 to 67589, runs zero iterations, and a range with code1 greater than code2 does
        /// nothing. code1 is not checked against zero, so it must not be negative or the array
        /// index fails.
        /// </summary>
        private void set(int code1, int code2, BidiType type)
        {
            for (int i = code1; i <= code2 && i <= MAX_INDEX; i++)
            {
                this._values[i] = type;
            }
        }
        /// <summary>
        /// Each setX pair forwards to the matching set overload with one fixed BidiType, so the
        /// bounds behaviour of set applies unchanged; the pairs differ only in the type they write.
        /// </summary>
        private void setR(int code)
        {
            this.set(code, BidiType.R);
        }
        private void setR(int code1, int code2)
        {
            this.set(code1, code2, BidiType.R);
        }
        private void setEN(int code)
        {
            this.set(code, BidiType.EN);
        }
        private void setEN(int code1, int code2)
        {
            this.set(code1, code2, BidiType.EN);
        }
        private void setES(int code)
        {
            this.set(code, BidiType.ES);
        }
        private void setES(int code1, int code2)
        {
            this.set(code1, code2, BidiType.ES);
        }
        private void setET(int code)
        {
            this.set(code, BidiType.ET);
        }
        private void setET(int code1, int code2)
        {
            this.set(code1, code2, BidiType.ET);
        }
        private void setON(int code)
        {
            this.set(code, BidiType.ON);
        }
        private void setON(int code1, int code2)
        {
            this.set(code1, code2, BidiType.ON);
        }
        private void setAN(int code)
        {
            this.set(code, BidiType.AN);
        }
        private void setAN(int code1, int code2)
        {
            this.set(code1, code2, BidiType.AN);
        }
        private void setCS(int code)
        {
            this.set(code, BidiType.CS);
        }
        private void setCS(int code1, int code2)
        {
            this.set(code1, code2, BidiType.CS);
        }
        private void setB(int code)
        {
            this.set(code, BidiType.B);
        }
        private void setB(int code1, int code2)
        {
            this.set(code1, code2, BidiType.B);
        }
        private void setS(int code)
        {
            this.set(code, BidiType.S);
        }
        private void setS(int code1, int code2)
        {
            this.set(code1, code2, BidiType.S);
        }
        private void setWS(int code)
        {
            this.set(code, BidiType.WS);
        }
        private void setWS(int code1, int code2)
        {
            this.set(code1, code2, BidiType.WS);
        }
        private void setBN(int code)
        {
            this.set(code, BidiType.BN);
        }
        private void setBN(int code1, int code2)
        {
            this.set(code1, code2, BidiType.BN);
        }
        private void setNSM(int code)
        {
            this.set(code, BidiType.NSM);
        }
        private void setNSM(int code1, int code2)
        {
            this.set(code1, code2, BidiType.NSM);
        }
        private void setAL(int code)
        {
            this.set(code, BidiType.AL);
        }
        private void setAL(int code1, int code2)
        {
            this.set(code1, code2, BidiType.AL);
        }
        /// <summary>
        /// LRO, LRE, RLO, RLE and PDF have only single-code helpers; the constructor calls each of
        /// them exactly once, at its very end.
        /// </summary>
        private void setLRO(int code)
        {
            this.set(code, BidiType.LRO);
        }

        private void setLRE(int code)
        {
            this.set(code, BidiType.LRE);
        }

        private void setRLO(int code)
        {
            this.set(code, BidiType.RLO);
        }

        private void setRLE(int code)
        {
            this.set(code, BidiType.RLE);
        }

        private void setPDF(int code)
        {
            this.set(code, BidiType.PDF);
        }
        /// <summary>
        /// The config values for each character
        /// </summary>
        private BidiType[] _values = new BidiType[65536];
        /// <summary>
        /// Fills the table in two phases: every entry is first set to L, then the groups below
        /// overwrite specific codes with plain array writes. A later call replaces any earlier one
        /// for the same code, so group order decides the result wherever calls name the same code.
        /// Example: code 65 ('A') is named by no call and keeps L.
        /// </summary>
        public BidiTypeResolver()
        {
            // This default pass covers 0 through MAX_INDEX inclusive, all 65536 entries. Without
            // it, unnamed codes would keep the array's zero-initialised enum value instead of L.
            for (int i = 0; i <= MAX_INDEX; i++)
            {
                this._values[i] = BidiType.L;
            }

            // R assignments mix single codes and ranges. Adjacent ranges such as 1477..1487 and
            // 1488..1514 together cover 1477 through 1514 with no gap. Codes skipped between
            // calls, such as 1425..1441, are set by the NSM group further down.
            this.setR((int)1424);
            this.setR((int)1442);
            this.setR((int)1466);
            this.setR((int)1470);
            this.setR((int)1472);
            this.setR((int)1475);
            this.setR((int)1477, (int)1487);
            this.setR((int)1488, (int)1514);
            this.setR((int)1515, (int)1519);
            this.setR((int)1520, (int)1522);
            this.setR((int)1523, (int)1524);
            this.setR((int)1525, (int)1535);
            // One wide range, 1984 to 2303 inclusive, sets 320 codes in a single call.
            this.setR((int)1984, (int)2303);
            this.setR((int)8207);
            // 64285 and the range 64287..64296 leave 64286 unset here; it becomes NSM later, and
            // 64297 becomes ET.
            this.setR((int)64285);
            this.setR((int)64287, (int)64296);
            this.setR((int)64298, (int)64310);
            this.setR((int)64311);
            this.setR((int)64312, (int)64316);
            this.setR((int)64317);
            this.setR((int)64318);
            this.setR((int)64319);
            this.setR((int)64320, (int)64321);
            this.setR((int)64322);
            this.setR((int)64323, (int)64324);
            this.setR((int)64325);
            this.setR((int)64326, (int)64335);
            // Every R call from here to the end of the group targets codes above MAX_INDEX. The
            // range calls loop zero times and the single-code calls fail the bound check, so none
            // of them changes the table.
            this.setR((int)67584, (int)67589);
            this.setR((int)67590, (int)67591);
            this.setR((int)67592);
            this.setR((int)67593);
            this.setR((int)67594, (int)67637);
            this.setR((int)67638);
            this.setR((int)67639, (int)67640);
            this.setR((int)67641, (int)67643);
            this.setR((int)67644);
            this.setR((int)67645, (int)67646);
            this.setR((int)67647);
            this.setR((int)67648, (int)69631);
            // EN starts with the ASCII digits '0' to '9', codes 48 to 57. Traced: getType('7')
            // reads _values[55], which this call set to EN.
            this.setEN((int)48, (int)57);
            this.setEN((int)178, (int)179);
            this.setEN((int)185);
            this.setEN((int)1776, (int)1785);
            this.setEN((int)8304);
            this.setEN((int)8308, (int)8313);
            this.setEN((int)8320, (int)8329);
            this.setEN((int)9312, (int)9371);
            this.setEN((int)9450);
            this.setEN((int)65296, (int)65305);
            // 120782..120831 lies entirely above MAX_INDEX, so this range call has no effect.
            this.setEN((int)120782, (int)120831);
            // ES gets two single codes, 47 and 65295, both inside the bound.
            this.setES((int)47);
            this.setES((int)65295);
            // ET mixes singles and ranges; for example 8352..8369 sets 18 codes in one call.
            this.setET((int)35);
            this.setET((int)36);
            this.setET((int)37);
            this.setET((int)43);
            this.setET((int)45);
            this.setET((int)162, (int)165);
            this.setET((int)176);
            this.setET((int)177);
            // 1642 is set to ET here and lies between the two AN ranges below, which skip it. As a
            // result 1641 and 1643 resolve to AN while 1642 stays ET.
            this.setET((int)1642);
            this.setET((int)2546, (int)2547);
            this.setET((int)2801);
            this.setET((int)3065);
            this.setET((int)3647);
            this.setET((int)6107);
            this.setET((int)8240, (int)8244);
            this.setET((int)8314, (int)8315);
            this.setET((int)8330, (int)8331);
            this.setET((int)8352, (int)8369);
            this.setET((int)8494);
            // 8722..8723 sits exactly between the ON ranges 8692..8721 and 8724..8959 set later,
            // so the ET and ON calls meet without overlapping.
            this.setET((int)8722, (int)8723);
            this.setET((int)64297);
            this.setET((int)65119);
            this.setET((int)65122);
            this.setET((int)65123);
            this.setET((int)65129);
            this.setET((int)65130);
            this.setET((int)65283);
            this.setET((int)65284);
            this.setET((int)65285);
            this.setET((int)65291);
            this.setET((int)65293);
            this.setET((int)65504, (int)65505);
            this.setET((int)65509, (int)65510);
            // AN covers 1632..1641 and 1643..1644 only. The neighbouring 1645 becomes AL in the AL
            // group.
            this.setAN((int)1632, (int)1641);
            this.setAN((int)1643, (int)1644);
            // CS is eleven single-code calls with no ranges. Every code is inside the bound, so
            // all of them take effect.
            this.setCS((int)44);
            this.setCS((int)46);
            this.setCS((int)58);
            this.setCS((int)160);
            this.setCS((int)1548);
            this.setCS((int)65104);
            this.setCS((int)65106);
            this.setCS((int)65109);
            this.setCS((int)65292);
            this.setCS((int)65294);
            this.setCS((int)65306);
            // B sets 10 and 13 (line feed and carriage return), the three codes 28..30, and the
            // singles 133 and 8233.
            this.setB((int)10);
            this.setB((int)13);
            this.setB((int)28, (int)30);
            this.setB((int)133);
            this.setB((int)8233);
            // S sets 9 (tab), 11 and 31.
            this.setS((int)9);
            this.setS((int)11);
            this.setS((int)31);
            // WS includes 12, 32 (space) and the range 8192..8202, which is 11 codes.
            this.setWS((int)12);
            this.setWS((int)32);
            this.setWS((int)5760);
            this.setWS((int)6158);
            this.setWS((int)8192, (int)8202);
            this.setWS((int)8232);
            this.setWS((int)8239);
            this.setWS((int)8287);
            this.setWS((int)12288);
            // ON is the longest group, mostly single codes interleaved with ranges that abut. For
            // example, 8968..8971 followed by 8972..8991 covers 8968 through 8991 without a gap.
            // Codes between calls keep what another group sets or the L default.
            this.setON((int)33, (int)34);
            this.setON((int)38, (int)39);
            this.setON((int)40);
            this.setON((int)41);
            this.setON((int)42);
            this.setON((int)59);
            this.setON((int)60, (int)62);
            this.setON((int)63, (int)64);
            this.setON((int)91);
            this.setON((int)92);
            this.setON((int)93);
            this.setON((int)94);
            this.setON((int)95);
            this.setON((int)96);
            this.setON((int)123);
            this.setON((int)124);
            this.setON((int)125);
            this.setON((int)126);
            this.setON((int)161);
            this.setON((int)166, (int)167);
            this.setON((int)168);
            this.setON((int)169);
            this.setON((int)171);
            this.setON((int)172);
            this.setON((int)173);
            this.setON((int)174);
            this.setON((int)175);
            this.setON((int)180);
            this.setON((int)182);
            this.setON((int)183);
            this.setON((int)184);
            this.setON((int)187);
            this.setON((int)188, (int)190);
            this.setON((int)191);
            this.setON((int)215);
            this.setON((int)247);
            this.setON((int)697, (int)698);
            this.setON((int)706, (int)709);
            this.setON((int)710, (int)719);
            this.setON((int)722, (int)735);
            this.setON((int)741, (int)749);
            this.setON((int)751, (int)767);
            this.setON((int)884, (int)885);
            this.setON((int)894);
            this.setON((int)900, (int)901);
            this.setON((int)903);
            this.setON((int)1014);
            this.setON((int)1418);
            this.setON((int)1550, (int)1551);
            this.setON((int)1769);
            this.setON((int)3059, (int)3064);
            this.setON((int)3066);
            this.setON((int)3898);
            this.setON((int)3899);
            this.setON((int)3900);
            this.setON((int)3901);
            this.setON((int)5787);
            this.setON((int)5788);
            this.setON((int)6128, (int)6137);
            this.setON((int)6144, (int)6149);
            this.setON((int)6150);
            this.setON((int)6151, (int)6154);
            this.setON((int)6464);
            this.setON((int)6468, (int)6469);
            this.setON((int)6624, (int)6655);
            this.setON((int)8125);
            this.setON((int)8127, (int)8129);
            this.setON((int)8141, (int)8143);
            this.setON((int)8157, (int)8159);
            this.setON((int)8173, (int)8175);
            this.setON((int)8189, (int)8190);
            this.setON((int)8208, (int)8213);
            this.setON((int)8214, (int)8215);
            this.setON((int)8216);
            this.setON((int)8217);
            this.setON((int)8218);
            this.setON((int)8219, (int)8220);
            this.setON((int)8221);
            this.setON((int)8222);
            this.setON((int)8223);
            this.setON((int)8224, (int)8231);
            this.setON((int)8245, (int)8248);
            this.setON((int)8249);
            this.setON((int)8250);
            this.setON((int)8251, (int)8254);
            this.setON((int)8255, (int)8256);
            this.setON((int)8257, (int)8259);
            this.setON((int)8260);
            this.setON((int)8261);
            this.setON((int)8262);
            this.setON((int)8263, (int)8273);
            this.setON((int)8274);
            this.setON((int)8275);
            this.setON((int)8276);
            this.setON((int)8279);
            this.setON((int)8316);
            this.setON((int)8317);
            this.setON((int)8318);
            this.setON((int)8332);
            this.setON((int)8333);
            this.setON((int)8334);
            this.setON((int)8448, (int)8449);
            this.setON((int)8451, (int)8454);
            this.setON((int)8456, (int)8457);
            this.setON((int)8468);
            this.setON((int)8470, (int)8472);
            this.setON((int)8478, (int)8483);
            this.setON((int)8485);
            this.setON((int)8487);
            this.setON((int)8489);
            this.setON((int)8498);
            this.setON((int)8506, (int)8507);
            this.setON((int)8512, (int)8516);
            this.setON((int)8522);
            this.setON((int)8523);
            this.setON((int)8531, (int)8543);
            this.setON((int)8592, (int)8596);
            this.setON((int)8597, (int)8601);
            this.setON((int)8602, (int)8603);
            this.setON((int)8604, (int)8607);
            this.setON((int)8608);
            this.setON((int)8609, (int)8610);
            this.setON((int)8611);
            this.setON((int)8612, (int)8613);
            this.setON((int)8614);
            this.setON((int)8615, (int)8621);
            this.setON((int)8622);
            this.setON((int)8623, (int)8653);
            this.setON((int)8654, (int)8655);
            this.setON((int)8656, (int)8657);
            this.setON((int)8658);
            this.setON((int)8659);
            this.setON((int)8660);
            this.setON((int)8661, (int)8691);
            this.setON((int)8692, (int)8721);
            this.setON((int)8724, (int)8959);
            this.setON((int)8960, (int)8967);
            this.setON((int)8968, (int)8971);
            this.setON((int)8972, (int)8991);
            this.setON((int)8992, (int)8993);
            this.setON((int)8994, (int)9000);
            this.setON((int)9001);
            this.setON((int)9002);
            this.setON((int)9003, (int)9013);
            this.setON((int)9083);
            this.setON((int)9084);
            this.setON((int)9085, (int)9108);
            this.setON((int)9110, (int)9114);
            this.setON((int)9115, (int)9139);
            this.setON((int)9140);
            this.setON((int)9141);
            this.setON((int)9142);
            this.setON((int)9143, (int)9168);
            this.setON((int)9216, (int)9254);
            this.setON((int)9280, (int)9290);
            this.setON((int)9451, (int)9471);
            this.setON((int)9472, (int)9654);
            this.setON((int)9655);
            this.setON((int)9656, (int)9664);
            this.setON((int)9665);
            this.setON((int)9666, (int)9719);
            this.setON((int)9720, (int)9727);
            this.setON((int)9728, (int)9751);
            this.setON((int)9753, (int)9838);
            this.setON((int)9839);
            this.setON((int)9840, (int)9853);
            this.setON((int)9856, (int)9873);
            this.setON((int)9888, (int)9889);
            this.setON((int)9985, (int)9988);
            this.setON((int)9990, (int)9993);
            this.setON((int)9996, (int)10023);
            this.setON((int)10025, (int)10059);
            this.setON((int)10061);
            this.setON((int)10063, (int)10066);
            this.setON((int)10070);
            this.setON((int)10072, (int)10078);
            this.setON((int)10081, (int)10087);
            this.setON((int)10088);
            this.setON((int)10089);
            this.setON((int)10090);
            this.setON((int)10091);
            this.setON((int)10092);
            this.setON((int)10093);
            this.setON((int)10094);
            this.setON((int)10095);
            this.setON((int)10096);
            this.setON((int)10097);
            this.setON((int)10098);
            this.setON((int)10099);
            this.setON((int)10100);
            this.setON((int)10101);
            this.setON((int)10102, (int)10131);
            this.setON((int)10132);
            this.setON((int)10136, (int)10159);
            this.setON((int)10161, (int)10174);
            this.setON((int)10192, (int)10213);
            this.setON((int)10214);
            this.setON((int)10215);
            this.setON((int)10216);
            this.setON((int)10217);
            this.setON((int)10218);
            this.setON((int)10219);
            this.setON((int)10224, (int)10239);
            // 10240..10495 sets 256 codes, and the next call starts at 10496, so the two calls run
            // on without a gap.
            this.setON((int)10240, (int)10495);
            this.setON((int)10496, (int)10626);
            this.setON((int)10627);
            this.setON((int)10628);
            this.setON((int)10629);
            this.setON((int)10630);
            this.setON((int)10631);
            this.setON((int)10632);
            this.setON((int)10633);
            this.setON((int)10634);
            this.setON((int)10635);
            this.setON((int)10636);
            this.setON((int)10637);
            this.setON((int)10638);
            this.setON((int)10639);
            this.setON((int)10640);
            this.setON((int)10641);
            this.setON((int)10642);
            this.setON((int)10643);
            this.setON((int)10644);
            this.setON((int)10645);
            this.setON((int)10646);
            this.setON((int)10647);
            this.setON((int)10648);
            this.setON((int)10649, (int)10711);
            this.setON((int)10712);
            this.setON((int)10713);
            this.setON((int)10714);
            this.setON((int)10715);
            this.setON((int)10716, (int)10747);
            this.setON((int)10748);
            this.setON((int)10749);
            this.setON((int)10750, (int)11007);
            this.setON((int)11008, (int)11021);
            this.setON((int)11904, (int)11929);
            this.setON((int)11931, (int)12019);
            this.setON((int)12032, (int)12245);
            this.setON((int)12272, (int)12283);
            this.setON((int)12289, (int)12291);
            this.setON((int)12292);
            this.setON((int)12296);
            this.setON((int)12297);
            this.setON((int)12298);
            this.setON((int)12299);
            this.setON((int)12300);
            this.setON((int)12301);
            this.setON((int)12302);
            this.setON((int)12303);
            this.setON((int)12304);
            this.setON((int)12305);
            this.setON((int)12306, (int)12307);
            this.setON((int)12308);
            this.setON((int)12309);
            this.setON((int)12310);
            this.setON((int)12311);
            this.setON((int)12312);
            this.setON((int)12313);
            this.setON((int)12314);
            this.setON((int)12315);
            this.setON((int)12316);
            this.setON((int)12317);
            this.setON((int)12318, (int)12319);
            this.setON((int)12320);
            this.setON((int)12336);
            this.setON((int)12342, (int)12343);
            this.setON((int)12349);
            this.setON((int)12350, (int)12351);
            this.setON((int)12443, (int)12444);
            this.setON((int)12448);
            this.setON((int)12539);
            this.setON((int)12829, (int)12830);
            this.setON((int)12880);
            this.setON((int)12881, (int)12895);
            this.setON((int)12924, (int)12925);
            this.setON((int)12977, (int)12991);
            this.setON((int)13004, (int)13007);
            this.setON((int)13175, (int)13178);
            this.setON((int)13278, (int)13279);
            this.setON((int)13311);
            // 19904..19967 begins one past the top of the 0x3400..0x4DBF range in isChinese. These
            // codes are ON here and also return false from isChinese.
            this.setON((int)19904, (int)19967);
            this.setON((int)42128, (int)42182);
            // 64830 and 64831 sit in the gap between the AL ranges 64467..64829 and 64832..64847
            // set later; since AL never names them, they stay ON.
            this.setON((int)64830);
            this.setON((int)64831);
            this.setON((int)65021);
            this.setON((int)65072);
            this.setON((int)65073, (int)65074);
            this.setON((int)65075, (int)65076);
            this.setON((int)65077);
            this.setON((int)65078);
            this.setON((int)65079);
            this.setON((int)65080);
            this.setON((int)65081);
            this.setON((int)65082);
            this.setON((int)65083);
            this.setON((int)65084);
            this.setON((int)65085);
            this.setON((int)65086);
            this.setON((int)65087);
            this.setON((int)65088);
            this.setON((int)65089);
            this.setON((int)65090);
            this.setON((int)65091);
            this.setON((int)65092);
            this.setON((int)65093, (int)65094);
            this.setON((int)65095);
            this.setON((int)65096);
            this.setON((int)65097, (int)65100);
            this.setON((int)65101, (int)65103);
            this.setON((int)65105);
            this.setON((int)65108);
            this.setON((int)65110, (int)65111);
            this.setON((int)65112);
            this.setON((int)65113);
            this.setON((int)65114);
            this.setON((int)65115);
            this.setON((int)65116);
            this.setON((int)65117);
            this.setON((int)65118);
            this.setON((int)65120, (int)65121);
            this.setON((int)65124, (int)65126);
            this.setON((int)65128);
            this.setON((int)65131);
            this.setON((int)65281, (int)65282);
            this.setON((int)65286, (int)65287);
            this.setON((int)65288);
            this.setON((int)65289);
            this.setON((int)65290);
            this.setON((int)65307);
            this.setON((int)65308, (int)65310);
            this.setON((int)65311, (int)65312);
            this.setON((int)65339);
            this.setON((int)65340);
            this.setON((int)65341);
            this.setON((int)65342);
            this.setON((int)65343);
            this.setON((int)65344);
            this.setON((int)65371);
            this.setON((int)65372);
            this.setON((int)65373);
            this.setON((int)65374);
            this.setON((int)65375);
            this.setON((int)65376);
            this.setON((int)65377);
            this.setON((int)65378);
            this.setON((int)65379);
            this.setON((int)65380);
            this.setON((int)65381);
            this.setON((int)65506);
            this.setON((int)65507);
            this.setON((int)65508);
            this.setON((int)65512);
            this.setON((int)65513, (int)65516);
            this.setON((int)65517, (int)65518);
            this.setON((int)65532, (int)65533);
            // 65793 and the range 119552..119638 exceed MAX_INDEX. The single-code call fails the
            // bound check and the range call loops zero times, so neither changes the table.
            this.setON((int)65793);
            this.setON((int)119552, (int)119638);
            // BN covers code 0 onward. Together with the S, B and WS groups above, every code from
            // 0 to 31 ends up with a non-L type: 0..8 BN, 9 S, 10 B, 11 S, 12 WS, 13 B, 14..27 BN,
            // 28..30 B, 31 S.
            this.setBN((int)0, (int)8);
            this.setBN((int)14, (int)27);
            this.setBN((int)127, (int)132);
            this.setBN((int)134, (int)159);
            this.setBN((int)1807);
            this.setBN((int)8203);
            this.setBN((int)8204, (int)8205);
            this.setBN((int)8288, (int)8291);
            this.setBN((int)8298, (int)8303);
            this.setBN((int)65279);
            this.setBN((int)65529, (int)65531);
            // 119155..119162, 917505 and 917536..917631 all lie above MAX_INDEX and leave the
            // table unchanged.
            this.setBN((int)119155, (int)119162);
            this.setBN((int)917505);
            this.setBN((int)917536, (int)917631);
            // Many NSM ranges fill around R codes set earlier. For example, 1425..1441 and
            // 1443..1465 surround the single R code 1442, giving NSM at 1441, R at 1442 and NSM at
            // 1443.
            this.setNSM((int)768, (int)855);
            this.setNSM((int)861, (int)879);
            this.setNSM((int)1155, (int)1158);
            this.setNSM((int)1160, (int)1161);
            this.setNSM((int)1425, (int)1441);
            this.setNSM((int)1443, (int)1465);
            this.setNSM((int)1467, (int)1469);
            this.setNSM((int)1471);
            this.setNSM((int)1473, (int)1474);
            this.setNSM((int)1476);
            this.setNSM((int)1552, (int)1557);
            this.setNSM((int)1611, (int)1624);
            this.setNSM((int)1648);
            this.setNSM((int)1750, (int)1756);
            this.setNSM((int)1758);
            this.setNSM((int)1759, (int)1764);
            this.setNSM((int)1767, (int)1768);
            this.setNSM((int)1770, (int)1773);
            this.setNSM((int)1809);
            this.setNSM((int)1840, (int)1866);
            this.setNSM((int)1958, (int)1968);
            this.setNSM((int)2305, (int)2306);
            this.setNSM((int)2364);
            this.setNSM((int)2369, (int)2376);
            this.setNSM((int)2381);
            this.setNSM((int)2385, (int)2388);
            this.setNSM((int)2402, (int)2403);
            this.setNSM((int)2433);
            this.setNSM((int)2492);
            this.setNSM((int)2497, (int)2500);
            this.setNSM((int)2509);
            this.setNSM((int)2530, (int)2531);
            this.setNSM((int)2561, (int)2562);
            this.setNSM((int)2620);
            this.setNSM((int)2625, (int)2626);
            this.setNSM((int)2631, (int)2632);
            this.setNSM((int)2635, (int)2637);
            this.setNSM((int)2672, (int)2673);
            this.setNSM((int)2689, (int)2690);
            this.setNSM((int)2748);
            this.setNSM((int)2753, (int)2757);
            this.setNSM((int)2759, (int)2760);
            this.setNSM((int)2765);
            this.setNSM((int)2786, (int)2787);
            this.setNSM((int)2817);
            this.setNSM((int)2876);
            this.setNSM((int)2879);
            this.setNSM((int)2881, (int)2883);
            this.setNSM((int)2893);
            this.setNSM((int)2902);
            this.setNSM((int)2946);
            this.setNSM((int)3008);
            this.setNSM((int)3021);
            this.setNSM((int)3134, (int)3136);
            this.setNSM((int)3142, (int)3144);
            this.setNSM((int)3146, (int)3149);
            this.setNSM((int)3157, (int)3158);
            this.setNSM((int)3260);
            this.setNSM((int)3276, (int)3277);
            this.setNSM((int)3393, (int)3395);
            this.setNSM((int)3405);
            this.setNSM((int)3530);
            this.setNSM((int)3538, (int)3540);
            this.setNSM((int)3542);
            this.setNSM((int)3633);
            this.setNSM((int)3636, (int)3642);
            this.setNSM((int)3655, (int)3662);
            this.setNSM((int)3761);
            this.setNSM((int)3764, (int)3769);
            this.setNSM((int)3771, (int)3772);
            this.setNSM((int)3784, (int)3789);
            this.setNSM((int)3864, (int)3865);
            this.setNSM((int)3893);
            this.setNSM((int)3895);
            this.setNSM((int)3897);
            this.setNSM((int)3953, (int)3966);
            this.setNSM((int)3968, (int)3972);
            this.setNSM((int)3974, (int)3975);
            this.setNSM((int)3984, (int)3991);
            this.setNSM((int)3993, (int)4028);
            this.setNSM((int)4038);
            this.setNSM((int)4141, (int)4144);
            this.setNSM((int)4146);
            this.setNSM((int)4150, (int)4151);
            this.setNSM((int)4153);
            this.setNSM((int)4184, (int)4185);
            this.setNSM((int)5906, (int)5908);
            this.setNSM((int)5938, (int)5940);
            this.setNSM((int)5970, (int)5971);
            this.setNSM((int)6002, (int)6003);
            this.setNSM((int)6071, (int)6077);
            this.setNSM((int)6086);
            this.setNSM((int)6089, (int)6099);
            this.setNSM((int)6109);
            this.setNSM((int)6155, (int)6157);
            this.setNSM((int)6313);
            this.setNSM((int)6432, (int)6434);
            this.setNSM((int)6439, (int)6440);
            this.setNSM((int)6441, (int)6443);
            this.setNSM((int)6450);
            this.setNSM((int)6457, (int)6459);
            this.setNSM((int)8400, (int)8412);
            this.setNSM((int)8413, (int)8416);
            this.setNSM((int)8417);
            this.setNSM((int)8418, (int)8420);
            this.setNSM((int)8421, (int)8426);
            this.setNSM((int)12330, (int)12335);
            this.setNSM((int)12441, (int)12442);
            // 64286 fills the single gap left by the R calls for 64285 and 64287..64296.
            this.setNSM((int)64286);
            this.setNSM((int)65024, (int)65039);
            this.setNSM((int)65056, (int)65059);
            // The last five NSM calls, from 119143 onwards, exceed MAX_INDEX and do nothing.
            this.setNSM((int)119143, (int)119145);
            this.setNSM((int)119163, (int)119170);
            this.setNSM((int)119173, (int)119179);
            this.setNSM((int)119210, (int)119213);
            this.setNSM((int)917760, (int)917999);
            // AL runs almost continuously from 1536 to 1610 but skips a few codes that keep
            // earlier types. Traced: 1548 stays CS, 1549 is AL, 1550..1551 stay ON, 1552..1557
            // stay NSM, and AL resumes at 1558.
            this.setAL((int)1536, (int)1539);
            this.setAL((int)1540, (int)1547);
            this.setAL((int)1549);
            this.setAL((int)1558, (int)1562);
            this.setAL((int)1563);
            this.setAL((int)1564, (int)1566);
            this.setAL((int)1567);
            this.setAL((int)1568);
            this.setAL((int)1569, (int)1594);
            this.setAL((int)1595, (int)1599);
            this.setAL((int)1600);
            this.setAL((int)1601, (int)1610);
            this.setAL((int)1625, (int)1631);
            this.setAL((int)1645);
            this.setAL((int)1646, (int)1647);
            this.setAL((int)1649, (int)1747);
            this.setAL((int)1748);
            this.setAL((int)1749);
            this.setAL((int)1757);
            this.setAL((int)1765, (int)1766);
            this.setAL((int)1774, (int)1775);
            this.setAL((int)1786, (int)1788);
            this.setAL((int)1789, (int)1790);
            this.setAL((int)1791);
            this.setAL((int)1792, (int)1805);
            this.setAL((int)1806);
            this.setAL((int)1808);
            this.setAL((int)1810, (int)1839);
            this.setAL((int)1867, (int)1868);
            this.setAL((int)1869, (int)1871);
            this.setAL((int)1872, (int)1919);
            this.setAL((int)1920, (int)1957);
            this.setAL((int)1969);
            this.setAL((int)1970, (int)1983);
            this.setAL((int)64336, (int)64433);
            this.setAL((int)64434, (int)64466);
            this.setAL((int)64467, (int)64829);
            this.setAL((int)64832, (int)64847);
            this.setAL((int)64848, (int)64911);
            this.setAL((int)64912, (int)64913);
            this.setAL((int)64914, (int)64967);
            this.setAL((int)64968, (int)64975);
            // 65008..65020 and 65022..65023 skip 65021, which keeps the ON value set in the ON
            // group.
            this.setAL((int)65008, (int)65019);
            this.setAL((int)65020);
            this.setAL((int)65022, (int)65023);
            this.setAL((int)65136, (int)65140);
            this.setAL((int)65141);
            this.setAL((int)65142, (int)65276);
            this.setAL((int)65277, (int)65278);
            // The five control types are written last, one code each, from 8234 through 8238. No
            // earlier call names these codes, so their position in the sequence does not change
            // the result.
            this.setLRO(8237);
            this.setRLO(8238);
            this.setLRE(8234);
            this.setRLE(8235);
            this.setPDF(8236);
        }
        /// <summary>
        /// Reads the table directly by the character's numeric value. Because char values run from
        /// 0 to 65535 and _values has 65536 entries, every char indexes within the array. Example:
        /// getType('5') reads _values[53], which is EN, while getType('A') reads _values[65], still
        /// L from the default pass.
        /// </summary>
        public BidiType getType(char ch)
        {
            if (ch >= '\0' && ch <= MAX_INDEX)
            {
                return this._values[(int) ch];
            }
            return BidiType.ON;
        }
        /// <summary>
        /// Tests the character against ten fixed inclusive ranges in turn, returning true on the
        /// first match and false if none match. It does not use _values, so the two methods can
        /// disagree in kind: code 0x3000 (12288) is WS in the table but true here.
        /// </summary>
        public bool isChinese(char ch)
        {
            if (ch >= '\u2E80' && ch <= '\u2EFF')
            {
                return true;
            }
            if (ch >= '\u2F00' && ch <= '\u2FDF')
            {
                return true;
            }
            if (ch >= '\u3000' && ch <= '\u303F')
            {
                return true;
            }
            // Codes between the tested ranges return false, for example 0x2FE0..0x2FFF,
            // 0x3040..0x31BF and 0x31F0..0x31FF.
            if (ch >= '\u31C0' && ch <= '\u31EF')
            {
                return true;
            }
            if (ch >= '\u3200' && ch <= '\u32FF')
            {
                return true;
            }
            if (ch >= '\u3300' && ch <= '\u33FF')
            {
                return true;
            }
            if (ch >= '\u3400' && ch <= '\u4DBF')
            {
                // Chinese Unified Ideographs Extension A
                return true;
            }
            // The four codes 0x4DC0..0x4DFF between this range and the previous one fall through
            // every test and return false.
            if (ch >= '\u4E00' && ch <= '\u9FFF')
            {
                //Chinese Unified Ideographs
                return true;
            }
            if (ch >= '\uF900' && ch <= '\uFAFF')
            {
                // Chinese Compatibility Ideographs
                return true;
            }
            // 0xA000..0xF8FF and 0xFB00..0xFE2F, the spans between the last three ranges, also
            // return false.
            if (ch >= '\uFE30' && ch <= '\uFE4F')
            {
                return true;
            }
            return false;
        }
    }
}
