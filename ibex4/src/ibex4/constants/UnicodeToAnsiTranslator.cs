/*
 * Converts single Unicode characters to one-byte codes through a fixed lookup table that the
 * static constructor fills once, before translate is first used. The table holds several groups of
 * characters. There are identity entries for plain ASCII, accented Latin letters and punctuation
 * in the 0x80–0xFF range, dingbat runs, Greek letters, mathematical symbols and private-use code
 * points. These groups reuse the same output codes, so a returned code does not say which group
 * its character came from. Characters with no entry, and characters explicitly mapped to 0, both
 * come back as 0.
 */
using ibex4.collections;

namespace ibex4.constants
{
    /// <summary>
    /// Holds only static state and cannot be instantiated. Callers use the static translate method.
    /// </summary>
    class UnicodeToAnsiTranslator
    {
        /// <summary>
        /// Shared lookup table from a Unicode char key to a char value. It is written only by the
        /// static constructor and read by translate, so its contents are fixed after type
        /// initialization.
        /// </summary>
        private static GenericMap _map;
        /// <summary>
        /// The private constructor keeps callers from creating instances, because all behaviour is
        /// static.
        /// </summary>
        private UnicodeToAnsiTranslator()
        {
        }

        /// <summary>
        /// The runtime runs this once, before translate first reads _map, so lookups always see the
        /// fully built table. The assignments use distinct keys, except that key 0 is assigned
        /// twice with the same value, so their order does not change the result of any lookup.
        /// </summary>
        static UnicodeToAnsiTranslator()
        {
            _map = new GenericMap();

            // ASCII letters, digits and punctuation are entered as identity pairs, so 'A' yields
            // 0x41 and '0' yields 0x30. Any ASCII character left out of this list gets 0 from
            // translate instead of passing through.
            _map['A'] = 'A';
            // Accented Latin capitals map to codes in the 0xC0–0xDF range. For example, 'Æ' gives
            // 0xC6, 'Á' gives 0xC1 and 'Ñ' (further down) gives 0xD1.
            _map['Æ'] =  (char)0xc6;
            _map['Á'] =  (char)0xc1;
            _map['Â'] =  (char)0xc2;
            _map['Ä'] =  (char)0xc4;
            _map['À'] =  (char)0xc0;
            _map['Å'] =  (char)0xc5;
            _map['Ã'] =  (char)0xc3;
            _map['B'] = 'B';
            _map['C'] = 'C';
            _map['Ç'] =  (char)0xc7;
            _map['D'] = 'D';
            _map['E'] = 'E';
            _map['É'] =  (char)0xc9;
            _map['Ê'] =  (char)0xca;
            _map['Ë'] =  (char)0xcb;
            _map['È'] =  (char)0xc8;
            _map['Ð'] =  (char)0xd0;
            // Some characters outside Latin-1 get codes in 0x80–0x9F. For example, '€' gives 0x80,
            // 'Œ' gives 0x8C and 'Š' gives 0x8A.
            _map['€'] =  (char)0x80;
            _map['F'] = 'F';
            _map['G'] = 'G';
            // An explicit 0 value makes translate return 0, the same result as a character with no
            // entry at all. The same holds for 'İ', 'Ł', 'Ž' and the other zero entries, so
            // callers cannot tell the two cases apart.
            _map['Ǧ'] =  (char)0;
            _map['H'] = 'H';
            _map['I'] = 'I';
            _map['Í'] =  (char)0xcd;
            _map['Î'] =  (char)0xce;
            _map['Ï'] =  (char)0xcf;
            _map['İ'] =  (char)0;
            _map['Ì'] =  (char)0xcc;
            _map['Ĳ'] =  (char)0;
            _map['J'] = 'J';
            _map['K'] = 'K';
            _map['L'] = 'L';
            _map['Ł'] =  (char)0;
            _map['M'] = 'M';
            _map['N'] = 'N';
            _map['Ñ'] =  (char)0xd1;
            _map['O'] = 'O';
            _map['Œ'] =  (char)0x8c;
            _map['Ó'] =  (char)0xd3;
            _map['Ô'] =  (char)0xd4;
            _map['Ö'] =  (char)0xd6;
            _map['Ò'] =  (char)0xd2;
            _map['Ø'] =  (char)0xd8;
            _map['Õ'] =  (char)0xd5;
            _map['P'] = 'P';
            _map['Q'] = 'Q';
            _map['R'] = 'R';
            _map['S'] = 'S';
            _map['Š'] =  (char)0x8a;
            _map['Ş'] =  (char)0;
            _map['T'] = 'T';
            _map['Þ'] =  (char)0xde;
            _map['U'] = 'U';
            _map['Ú'] =  (char)0xda;
            _map['Û'] =  (char)0xdb;
            _map['Ü'] =  (char)0xdc;
            _map['Ù'] =  (char)0xd9;
            _map['V'] = 'V';
            _map['W'] = 'W';
            _map['X'] = 'X';
            _map['Y'] = 'Y';
            _map['Ý'] =  (char)0xdd;
            _map['Ÿ'] =  (char)0x9f;
            _map['Z'] = 'Z';
            _map['Ž'] =  (char)0;
            _map['a'] = 'a';
            _map['á'] =  (char)0xe1;
            _map['â'] =  (char)0xe2;
            _map['´'] =  (char)0xb4;
            _map['ä'] =  (char)0xe4;
            _map['æ'] =  (char)0xe6;
            _map['à'] =  (char)0xe0;
            _map['&'] = '&';
            _map['å'] =  (char)0xe5;
            _map['^'] =  '^';
            _map['~'] =  '~';
            _map['*'] =  '*';
            _map['@'] =  '@';
            _map['ã'] =  (char)0xe3;
            _map['b'] = 'b';
            _map['\\'] = '\\';
            _map['|'] = '|';
            _map['{'] = '{';
            _map['}'] = '}';
            _map['['] = '[';
            _map[']'] = ']';
            // Spacing accent marks are split. '˘', 'ˇ', '˙' and '˝' give 0, while 'ˆ' gives 0x88
            // and '´' gives 0xB4.
            _map['˘'] = (char)0;
            _map['¦'] =  (char)0xa6;
            _map['•'] =  (char)0x95;
            _map['c'] = 'c';
            _map['ˇ'] =  (char)0;
            _map['ç'] =  (char)0xe7;
            _map['¸'] =  (char)0xb8;
            _map['¢'] =  (char)0xa2;
            _map['ˆ'] =  (char)0x88;
            _map[':'] = ':';
            _map[','] = ',';
            _map['©'] =  (char)0xa9;
            _map['¤'] =  (char)0xa4;
            _map['d'] = 'd';
            _map['†'] =  (char)0x86;
            _map['‡'] =  (char)0x87;
            _map['°'] =  (char)0xb0;
            _map['¨'] =  (char)0xa8;
            _map['÷'] =  (char)0xf7;
            _map['$'] = '$';
            _map['˙'] =  (char)0;
            _map['ɩ'] =  (char)0;
            _map['e'] = 'e';
            _map['é'] =  (char)0xe9;
            _map['ê'] =  (char)0xea;
            _map['ë'] =  (char)0xeb;
            _map['è'] =  (char)0xe8;
            _map['8'] = '8';
            _map['…'] =  (char)0x85;
            _map['—'] =  (char)0x97;
            _map['–'] =  (char)0x96;
            _map['='] = '=';
            _map['ð'] =  (char)0xf0;
            _map['!'] = '!';
            _map['¡'] =  (char)0xa1;
            _map['f'] = 'f';
            // Character 0 is entered as mapping to 0, so translate(0) returns 0 through the normal
            // lookup.
            _map[(char)0] =  (char)0;
            _map['5'] = '5';
            _map[(char)0] =  (char)0;
            // The control character 0x83 is passed through unchanged as 0x83.
            _map[(char)0x83] =  (char)0x83;
            _map['4'] = '4';
            _map['g'] = 'g';
            _map['ǧ'] =  (char)0;
            _map['ß'] =  (char)0xdf;
            // The backtick is written as a numeric value, but 0x60 is its own code, so this is
            // still an identity pair.
            _map['`'] =  (char)0x60;
            _map['>'] =  '>';
            _map['«'] =  (char)0xab;
            _map['»'] =  (char)0xbb;
            _map['‹'] =  (char)0x8b;
            _map['›'] =  (char)0x9b;
            _map['h'] = 'h';
            _map['˝'] =  (char)0;
            _map['-'] = '-';
            _map['i'] = 'i';
            _map['í'] =  (char)0xed;
            _map['î'] =  (char)0xee;
            _map['ï'] =  (char)0xef;
            _map['ì'] =  (char)0xec;
            _map['ĳ'] =  (char)0;
            _map['j'] = 'j';
            _map['k'] = 'k';
            _map['l'] = 'l';
            _map['<'] = '<';
            _map['₤'] =  (char)0;
            _map['¬'] =  (char)0xac;
            _map['ł'] =  (char)0;
            _map['m'] = 'm';
            _map['¯'] =  (char)0xaf;
            _map['µ'] =  (char)0xb5;
            // Greek small mu maps to ASCII 'm' (0x6D), while the micro sign 'µ' maps to 0xB5.
            // Because 'μ' is keyed here, the lowercase Greek run further down leaves out 0x6D
            // between 'λ' (0x6C) and 'ν' (0x6E). This entry supplies that code.
            _map['μ'] =  'm';
            _map['×'] =  (char)0xd7;
            _map['n'] = 'n';
            // The non-breaking space passes through as 0xA0 rather than turning into a plain
            // space.
            _map['\u00A0'] = '\u00a0';
            _map['9'] = '9';
            _map['ñ'] =  (char)0xf1;
            _map['#'] = '#';
            _map['o'] = 'o';
            // Accented lowercase letters map to codes in 0xE0–0xFF. For example, 'ó' gives 0xF3
            // and 'ÿ' gives 0xFF.
            _map['ó'] = (char)0xf3;
            _map['ô'] = (char)0xf4;
            _map['ö'] = (char)0xf6;
            _map['œ'] =  (char)0x9c;
            _map['˛'] =  (char)0;
            _map['ò'] = (char)0xf2;
            _map['1'] = '1';
            _map['½'] = (char)0xbd;
            _map['¼'] = (char)0xbc;
            _map['¹'] = (char)0xb9;
            _map['ª'] = (char)0xaa;
            _map['º'] =  (char)0xba;
            _map['ø'] = (char)0xf8;
            _map['õ'] = (char)0xf5;
            _map['p'] = 'p';
            _map['¶'] = (char)0xb6;
            _map['('] = '(';
            _map[')'] = ')';
            _map['%'] = '%';
            _map['.'] = '.';
            _map['·'] = (char)0xb7;
            _map['‰'] =  (char)0x89;
            _map['+'] = '+';
            _map['±'] = (char)0xb1;
            _map['q'] = 'q';
            _map['?'] = '?';
            _map['¿'] =  (char)0xbf;
            _map['"'] = '"';
            // Typographic quotes get separate codes from the ASCII quote characters. '„' gives
            // 0x84, '“' gives 0x93 and '’' gives 0x92, while '"' and '\'' stay 0x22 and 0x27.
            _map['„'] = (char)0x84;
            _map['“'] = (char)0x93;
            _map['”'] = (char)0x94;
            _map['‘'] = (char)0x91;
            _map['’'] = (char)0x92;
            _map['‚'] =  (char)0x82;
            _map['\''] = '\'';
            _map['r'] = 'r';
            _map['®'] = (char)0xae;
            _map['s'] = 's';
            _map['š'] =  (char)0x9a;
            _map['ş'] =  (char)0;
            _map['§'] = (char)0xa7;
            _map[';'] = ';';
            _map['7'] = '7';
            _map['6'] = '6';
            _map['/'] = '/';
            _map[' '] = ' ';
            _map['£'] = (char)0xA3;
            _map['t'] = 't';
            _map['þ'] = (char)0xfe;
            _map['3'] = '3';
            _map['¾'] = (char)0xbe;
            _map['³'] = (char)0xb3;
            _map['˜'] =  (char)0x98;
            _map['™'] =  (char)0x99;
            _map['2'] = '2';
            _map['²'] = (char)0xb2;
            _map['u'] = 'u';
            _map['ú'] = (char)0xfa;
            _map['û'] = (char)0xfb;
            _map['ü'] = (char)0xfc;
            _map['ù'] = (char)0xf9;
            _map['_'] = '_';
            _map['v'] = 'v';
            _map['w'] = 'w';
            _map['x'] = 'x';
            _map['y'] = 'y';
            _map['ý'] = (char)0xfd;
            _map['ÿ'] = (char)0xff;
            _map['¥'] = (char)0xA5;
            _map['z'] = 'z';
            _map['ž'] = (char)0;
            _map['0'] = '0';

            // Dingbat characters fill codes 0x21–0x7E in consecutive order, so they overlap the
            // ASCII identity entries. For example, '✁' and '!' both give 0x21, and '❞' and '~'
            // both give 0x7E. A few non-dingbat shapes such as '☎', '●', '■' and '▲' sit inside
            // this run at their own positions.
            _map['✁'] = (char)0x21;
            _map['✂'] = (char)0x22;
            _map['✃'] = (char)0x23;
            _map['✄'] = (char)0x24;
            _map['☎'] = (char)0x25;
            _map['✆'] = (char)0x26;
            _map['✇'] = (char)0x27;
            _map['✈'] = (char)0x28;
            _map['✉'] = (char)0x29;
            _map['☛'] = (char)0x2a;
            _map['☞'] = (char)0x2b;
            _map['✌'] = (char)0x2c;
            _map['✍'] = (char)0x2d;
            _map['✎'] = (char)0x2e;
            _map['✏'] = (char)0x2f;
            _map['✐'] = (char)0x30;
            _map['✑'] = (char)0x31;
            _map['✒'] = (char)0x32;
            _map['✓'] = (char)0x33;
            _map['✔'] = (char)0x34;
            _map['✕'] = (char)0x35;
            _map['✖'] = (char)0x36;
            _map['✗'] = (char)0x37;
            _map['✘'] = (char)0x38;
            _map['✙'] = (char)0x39;
            _map['✚'] = (char)0x3a;
            _map['✛'] = (char)0x3b;
            _map['✜'] = (char)0x3c;
            _map['✝'] = (char)0x3d;
            _map['✞'] = (char)0x3e;
            _map['✟'] = (char)0x3f;
            _map['✠'] = (char)0x40;
            _map['✡'] = (char)0x41;
            _map['✢'] = (char)0x42;
            _map['✣'] = (char)0x43;
            _map['✤'] = (char)0x44;
            _map['✥'] = (char)0x45;
            _map['✦'] = (char)0x46;
            _map['✧'] = (char)0x47;
            _map['★'] = (char)0x48;
            _map['✩'] = (char)0x49;
            _map['✪'] = (char)0x4a;
            _map['✫'] = (char)0x4b;
            _map['✬'] = (char)0x4c;
            _map['✭'] = (char)0x4d;
            _map['✮'] = (char)0x4e;
            _map['✯'] = (char)0x4f;
            _map['✰'] = (char)0x50;
            _map['✱'] = (char)0x51;
            _map['✲'] = (char)0x52;
            _map['✳'] = (char)0x53;
            _map['✴'] = (char)0x54;
            _map['✵'] = (char)0x55;
            _map['✶'] = (char)0x56;
            _map['✷'] = (char)0x57;
            _map['✸'] = (char)0x58;
            _map['✹'] = (char)0x59;
            _map['✺'] = (char)0x5a;
            _map['✻'] = (char)0x5b;
            _map['✼'] = (char)0x5c;
            _map['✽'] = (char)0x5d;
            _map['✾'] = (char)0x5e;
            _map['✿'] = (char)0x5f;
            _map['❀'] = (char)0x60;
            _map['❁'] = (char)0x61;
            _map['❂'] = (char)0x62;
            _map['❃'] = (char)0x63;
            _map['❄'] = (char)0x64;
            _map['❅'] = (char)0x65;
            _map['❆'] = (char)0x66;
            _map['❇'] = (char)0x67;
            _map['❈'] = (char)0x68;
            _map['❉'] = (char)0x69;
            _map['❊'] = (char)0x6a;
            _map['❋'] = (char)0x6b;
            _map['●'] = (char)0x6c;
            _map['❍'] = (char)0x6d;
            _map['■'] = (char)0x6e;
            _map['❏'] = (char)0x6f;
            _map['❐'] = (char)0x70;
            _map['❑'] = (char)0x71;
            _map['❒'] = (char)0x72;
            _map['▲'] = (char)0x73;
            _map['▼'] = (char)0x74;
            _map['◆'] = (char)0x75;
            _map['❖'] = (char)0x76;
            _map['◗'] = (char)0x77;
            _map['❘'] = (char)0x78;
            _map['❙'] = (char)0x79;
            _map['❚'] = (char)0x7a;
            _map['❛'] = (char)0x7b;
            _map['❜'] = (char)0x7c;
            _map['❝'] = (char)0x7d;
            _map['❞'] = (char)0x7e;

            // Private-use code points 0xF8D7 through 0xF8E4 map one to one onto 0x80 through 0x8D.
            // Each step of 1 in the key adds 1 to the result, so 0xF8DA gives 0x83.
            _map[(char)0xf8d7] = (char)0x80;
            _map[(char)0xf8d8] = (char)0x81;
            _map[(char)0xf8d9] = (char)0x82;
            _map[(char)0xf8da] = (char)0x83;
            _map[(char)0xf8db] = (char)0x84;
            _map[(char)0xf8dc] = (char)0x85;
            _map[(char)0xf8dd] = (char)0x86;
            _map[(char)0xf8de] = (char)0x87;
            _map[(char)0xf8df] = (char)0x88;
            _map[(char)0xf8e0] = (char)0x89;
            _map[(char)0xf8e1] = (char)0x8a;
            _map[(char)0xf8e2] = (char)0x8b;
            _map[(char)0xf8e3] = (char)0x8c;
            _map[(char)0xf8e4] = (char)0x8d;
           
            // This dingbat run continues from 0xA1 to 0xFE but skips some codes. Nothing maps to
            // 0xA8–0xAB (between '❧' at 0xA7 and '①' at 0xAC), 0xD5–0xD6 (between '➔' and '↕') or
            // 0xF0 (between '➯' and '➱').
            _map['❡'] = (char)0xa1;
            _map['❢'] = (char)0xa2;
            _map['❣'] = (char)0xa3;
            _map['❤'] = (char)0xa4;
            _map['❥'] = (char)0xa5;
            _map['❦'] = (char)0xa6;
            _map['❧'] = (char)0xa7;
            _map['①'] = (char)0xac;
            _map['②'] = (char)0xad;
            _map['③'] = (char)0xae;
            _map['④'] = (char)0xaf;
            _map['⑤'] = (char)0xb0;
            _map['⑥'] = (char)0xb1;
            _map['⑦'] = (char)0xb2;
            _map['⑧'] = (char)0xb3;
            _map['⑨'] = (char)0xb4;
            _map['⑩'] = (char)0xb5;
            _map['❶'] = (char)0xb6;
            _map['❷'] = (char)0xb7;
            _map['❸'] = (char)0xb8;
            _map['❹'] = (char)0xb9;
            _map['❺'] = (char)0xba;
            _map['❻'] = (char)0xbb;
            _map['❼'] = (char)0xbc;
            _map['❽'] = (char)0xbd;
            _map['❾'] = (char)0xbe;
            _map['❿'] = (char)0xbf;
            _map['➀'] = (char)0xc0;
            _map['➁'] = (char)0xc1;
            _map['➂'] = (char)0xc2;
            _map['➃'] = (char)0xc3;
            _map['➄'] = (char)0xc4;
            _map['➅'] = (char)0xc5;
            _map['➆'] = (char)0xc6;
            _map['➇'] = (char)0xc7;
            _map['➈'] = (char)0xc8;
            _map['➉'] = (char)0xc9;
            _map['➊'] = (char)0xca;
            _map['➋'] = (char)0xcb;
            _map['➌'] = (char)0xcc;
            _map['➍'] = (char)0xcd;
            _map['➎'] = (char)0xce;
            _map['➏'] = (char)0xcf;
            _map['➐'] = (char)0xd0;
            _map['➑'] = (char)0xd1;
            _map['➒'] = (char)0xd2;
            _map['➓'] = (char)0xd3;
            _map['➔'] = (char)0xd4;
            // '↕' sits inside the arrow run at 0xD7 and gives the same code as '×' and '⋅' from
            // the other groups.
            _map['↕'] = (char)0xd7;
            _map['➘'] = (char)0xd8;
            _map['➙'] = (char)0xd9;
            _map['➚'] = (char)0xda;
            _map['➛'] = (char)0xdb;
            _map['➜'] = (char)0xdc;
            _map['➝'] = (char)0xdd;
            _map['➞'] = (char)0xde;
            _map['➟'] = (char)0xdf;
            _map['➠'] = (char)0xe0;
            _map['➡'] = (char)0xe1;
            _map['➢'] = (char)0xe2;
            _map['➣'] = (char)0xe3;
            _map['➤'] = (char)0xe4;
            _map['➥'] = (char)0xe5;
            _map['➦'] = (char)0xe6;
            _map['➧'] = (char)0xe7;
            _map['➨'] = (char)0xe8;
            _map['➩'] = (char)0xe9;
            _map['➪'] = (char)0xea;
            _map['➫'] = (char)0xeb;
            _map['➬'] = (char)0xec;
            _map['➭'] = (char)0xed;
            _map['➮'] = (char)0xee;
            _map['➯'] = (char)0xef;
            _map['➱'] = (char)0xf1;
            _map['➲'] = (char)0xf2;
            _map['➳'] = (char)0xf3;
            _map['➴'] = (char)0xf4;
            _map['➵'] = (char)0xf5;
            _map['➶'] = (char)0xf6;
            _map['➷'] = (char)0xf7;
            _map['➸'] = (char)0xf8;
            _map['➹'] = (char)0xf9;
            _map['➺'] = (char)0xfa;
            _map['➻'] = (char)0xfb;
            _map['➼'] = (char)0xfc;
            _map['➽'] = (char)0xfd;
            _map['➾'] = (char)0xfe;
          
            // Mathematical symbols that have no Greek or letter slot fill single free positions in
            // the 0x21–0x7E range. For example, '∀' gives 0x22, the same code as '"' and '✂', and
            // '−' gives 0x2D, the same as '-'.
            _map['∀'] = (char)0x22;
            _map['∃'] = (char)0x24;
            _map['∋'] = (char)0x27;
            _map['∗'] = (char)0x2a;
            _map['−'] = (char)0x2d;
            _map['≅'] = (char)0x40;
           
            // Greek capitals take the code of a Latin letter rather than following Greek alphabet
            // order. For example, 'Χ' gives 0x43 ('C'), 'Φ' gives 0x46 ('F') and 'Θ' gives 0x51
            // ('Q'). '∆' stands in at 0x44.
            _map['Α'] = (char)0x41;
            _map['Β'] = (char)0x42;
            _map['Χ'] = (char)0x43;
            _map['∆'] = (char)0x44;
            _map['Ε'] = (char)0x45;
            _map['Φ'] = (char)0x46;
            _map['Γ'] = (char)0x47;
            _map['Η'] = (char)0x48;
            _map['Ι'] = (char)0x49;
            // 'ϑ' and the final sigma 'ς' fill 0x4A and 0x56 inside the capital run, the two codes
            // no capital takes.
            _map['ϑ'] =  (char)0x4a;
            _map['Κ'] = (char)0x4b;
            _map['Λ'] = (char)0x4c;
            _map['Μ'] = (char)0x4d;
            _map['Ν'] = (char)0x4e;
            _map['Ο'] = (char)0x4f;
            _map['Π'] = (char)0x50;
            _map['Θ'] = (char)0x51;
            _map['Ρ'] = (char)0x52;
            _map['Σ'] = (char)0x53;
            _map['Τ'] = (char)0x54;
            _map['Υ'] = (char)0x55;
            _map['ς'] =  (char)0x56;
            _map['Ω'] = (char)0x57;
            _map['Ξ'] = (char)0x58;
            _map['Ψ'] = (char)0x59;
            _map['Ζ'] = (char)0x5a;
            // '∴' and '⊥' take 0x5C and 0x5E, the same codes as the backslash and caret entries.
            _map['∴'] = (char)0x5c;
            _map['⊥'] =  (char)0x5e;
           
            // The private-use point 0xF8E5 gives 0x60, sharing that code with the backtick and
            // '❀'.
            _map[(char)0xf8e5] = (char)0x60;
           
            // Lowercase Greek uses the same letter-based layout shifted to 0x61–0x7A. For example,
            // 'α' gives 0x61 and 'ζ' gives 0x7A. The alternative forms 'ϕ' and 'ϖ' fill 0x6A and
            // 0x76.
            _map['α'] = (char)0x61;
            _map['β'] = (char)0x62;
            _map['χ'] = (char)0x63;
            _map['δ'] = (char)0x64;
            _map['ε'] = (char)0x65;
            _map['φ'] = (char)0x66;
            _map['γ'] = (char)0x67;
            _map['η'] = (char)0x68;
            _map['ι'] = (char)0x69;
            _map['ϕ'] = (char)0x6a;
            _map['κ'] = (char)0x6b;
            _map['λ'] = (char)0x6c;
            _map['ν'] = (char)0x6e;
            _map['ο'] = (char)0x6f;
            _map['π'] = (char)0x70;
            _map['θ'] = (char)0x71;
            _map['ρ'] = (char)0x72;
            _map['σ'] = (char)0x73;
            _map['τ'] = (char)0x74;
            _map['υ'] = (char)0x75;
            _map['ϖ'] = (char)0x76;
            _map['ω'] = (char)0x77;
            _map['ξ'] = (char)0x78;
            _map['ψ'] = (char)0x79;
            _map['ζ'] = (char)0x7a;
            // '∼' gives 0x7E, the same as '~' and '❞', while '~' itself keeps its own identity
            // entry.
            _map['∼'] = (char)0x7e;
           
            // Symbols and arrows fill 0xA1–0xFE again, overlapping both the Latin-1 entries and
            // the upper dingbat run. For example, '♣', '§' and '❧' all give 0xA7, and '→', '®' and
            // '③' all give 0xAE.
            _map['ϒ'] = (char)0xa1;
            _map['′'] = (char)0xa2;
            _map['≤'] = (char)0xa3;
            _map['⁄'] = (char)0xa4;
            _map['∞'] = (char)0xa5;
            _map['ƒ'] = (char)0xa6;
            _map['♣'] = (char)0xa7;
            _map['♦'] = (char)0xa8;
            _map['♥'] = (char)0xa9;
            _map['♠'] = (char)0xaa;
            _map['↔'] = (char)0xab;
            _map['←'] = (char)0xac;
            _map['↑'] = (char)0xad;
            _map['→'] = (char)0xae;
            _map['↓'] = (char)0xaf;
            _map['″'] = (char)0xb2;
            _map['≥'] = (char)0xb3;
            _map['∝'] = (char)0xb5;
            _map['∂'] = (char)0xb6;
            _map['≠'] = (char)0xb9;
            _map['≡'] = (char)0xba;
            _map['≈'] = (char)0xbb;
            // Private-use points 0xF8E6 and 0xF8E7 fill 0xBD and 0xBE, between '≈' at 0xBB and '↵'
            // at 0xBF.
            _map[(char)0xf8e6] =  (char)0xbd;
            _map[(char)0xf8e7] =  (char)0xbe;
            _map['↵'] = (char)0xbf;
            _map['ℵ'] = (char)0xc0;
            _map['ℑ'] = (char)0xc1;
            _map['ℜ'] = (char)0xc2;
            _map['℘'] = (char)0xc3;
            _map['⊗'] = (char)0xc4;
            _map['⊕'] = (char)0xc5;
            _map['∅'] = (char)0xc6;
            _map['∩'] = (char)0xc7;
            _map['∪'] = (char)0xc8;
            _map['⊃'] = (char)0xc9;
            _map['⊇'] = (char)0xca;
            _map['⊄'] = (char)0xcb;
            _map['⊂'] = (char)0xcc;
            _map['⊆'] = (char)0xcd;
            _map['∈'] = (char)0xce;
            _map['∉'] = (char)0xcf;
            _map['∠'] = (char)0xd0;
            _map['∇'] = (char)0xd1;
            // These three private-use keys are not listed in ascending order. 0xF6DA gives 0xD2,
            // 0xF6D9 gives 0xD3 and 0xF6DB gives 0xD4.
            _map[(char)0xf6da] = (char)0xd2;
            _map[(char)0xf6d9] = (char)0xd3;
            _map[(char)0xf6db] = (char)0xd4;
            _map['∏'] = (char)0xd5;
            _map['√'] = (char)0xd6;
            _map['⋅'] = (char)0xd7;
            _map['∧'] = (char)0xd9;
            _map['∨'] = (char)0xda;
            _map['⇔'] = (char)0xdb;
            _map['⇐'] = (char)0xdc;
            _map['⇑'] = (char)0xdd;
            _map['⇒'] = (char)0xde;
            _map['⇓'] = (char)0xdf;
            _map['◊'] = (char)0xe0;
            _map['〈'] = (char)0xe1;
            // Runs of consecutive private-use points fill most of 0xE2–0xFE. They are broken by
            // '∑' at 0xE5, by '〉', '∫' and '⌠' at 0xF1–0xF3, and by '⌡' at 0xF5.
            _map[(char)0xf8e8] = (char)0xe2;
            _map[(char)0xf8e9] = (char)0xe3;
            _map[(char)0xf8ea] = (char)0xe4;
            _map['∑'] = (char)0xe5;
            _map[(char)0xf8eb] = (char)0xe6;
            _map[(char)0xf8ec] = (char)0xe7;
            _map[(char)0xf8ed] = (char)0xe8;
            _map[(char)0xf8ee] = (char)0xe9;
            _map[(char)0xf8ef] = (char)0xea;
            _map[(char)0xf8f0] = (char)0xeb;
            _map[(char)0xf8f1] = (char)0xec;
            _map[(char)0xf8f2] = (char)0xed;
            _map[(char)0xf8f3] = (char)0xee;
            _map[(char)0xf8f4] = (char)0xef;
            _map['〉'] = (char)0xf1;
            _map['∫'] = (char)0xf2;
            _map['⌠'] = (char)0xf3;
            _map[(char)0xf8f5] = (char)0xf4;
            _map['⌡'] = (char)0xf5;
            _map[(char)0xf8f6] = (char)0xf6;
            _map[(char)0xf8f7] = (char)0xf7;
            _map[(char)0xf8f8] = (char)0xf8;
            _map[(char)0xf8f9] = (char)0xf9;
            _map[(char)0xf8fa] = (char)0xfa;
            _map[(char)0xf8fb] = (char)0xfb;
            _map[(char)0xf8fc] = (char)0xfc;
            _map[(char)0xf8fd] = (char)0xfd;
            _map[(char)0xf8fe] = (char)0xfe;
            // The last private-use point, 0xF8FF, maps explicitly to 0, so it behaves like an
            // unmapped character.
            _map[(char)0xf8ff] = (char)0;

        }

        /// <summary>
        /// Returns the one-byte code for a single UTF-16 char. The result is 0 when the table has
        /// no usable value. Characters outside the Basic Multilingual Plane arrive as surrogate
        /// halves, and none of them are keys here, so each half yields 0.
        /// </summary>
        public static char translate(char unicode)
        {
            // A null lookup result is treated as "no mapping", which keeps the cast below from
            // seeing null. 0 is then the only fallback value.
            if (_map[unicode] == null)
                return (char)0;
            // The stored value is read back as an object and cast to char. For example, 'é' yields
            // 0xE9 and '✓' yields 0x33.
            return (char)_map[unicode];
        }

    }

}
