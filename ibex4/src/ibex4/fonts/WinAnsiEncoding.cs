/*
 * Builds a fixed 256-entry table that maps each single-byte code to a glyph name and a Unicode
 * character, and answers lookups by code through three static methods. The static constructor
 * fills every entry before any method can run, so callers never see a partly filled table. Codes 0
 * to 31 all share the name "notdef" and the character U+0000, while codes 32 to 255 are set one by
 * one. The table is not changed after construction, and lookups index it directly with no range
 * check, so a code outside 0 to 255 throws IndexOutOfRangeException.
 */
namespace ibex4.fonts {
/// <summary>
/// Holds one table entry: a glyph name and the character it stands for. Because it is a struct,
/// each array slot is its own value, and a new array starts with a null name and U+0000 in every
/// slot.
/// </summary>
internal struct WinAnsiEncodingPair {
public string _name;
public char _uni;
public WinAnsiEncodingPair(string astring,char uni) {
_name=astring;
_uni=uni;
}
/// <summary>
/// Overwrites both fields of the instance it is called on. A call such as ansiToUnicode[i].set(...)
/// changes the slot itself, because an array element of struct type is a variable. Calling it on a
/// copy, such as a value first read into a local, would leave the table unchanged.
/// </summary>
public void set(string astring,char uni) {
_name=astring;
_uni=uni;
}}
internal class WinAnsiEncoding {
/// <summary>
/// Indexed by byte code, 0 to 255, and shared by every caller. The static constructor writes each
/// of the 256 slots exactly once.
/// </summary>
private static WinAnsiEncodingPair[] ansiToUnicode;
/// <summary>
/// Lowest code with a name of its own; every code below it gets the notdef entry.
/// </summary>
public const int FIRSTCODEUSED=32;
/// <summary>
/// Runs once, before the first use of any static member. The notdef loop runs first, then codes 32
/// to 255 are set in order, so no slot keeps the default null name.
/// </summary>
static WinAnsiEncoding() {
ansiToUnicode=new WinAnsiEncodingPair[256];
WinAnsiEncodingPair pair;
pair._name="notdef";
pair._uni='\x0000';
// Copies the notdef pair into codes 0 to 31. For example, getUnicodeNameForAnsi(10) returns
// "notdef" and getUnicodeForAnsi(10) returns 0.
for(int i=0;i<FIRSTCODEUSED;i++)
{
ansiToUnicode[i]._name=pair._name;
ansiToUnicode[i]._uni=pair._uni; 
}
// From here the index is the byte code and the character is its Unicode equivalent. For 32 to 126
// the two are equal, so getUnicodeForAnsi(65) returns 65 for 'A'.
ansiToUnicode[32].set("space",' ');
ansiToUnicode[33].set("exclam",'!');
ansiToUnicode[34].set("quotedbl",'\"');
ansiToUnicode[35].set("numbersign",'#');
ansiToUnicode[36].set("dollar",'$');
ansiToUnicode[37].set("percent",'%');
ansiToUnicode[38].set("ampersand",'&');
ansiToUnicode[39].set("quotesingle",'\'');
ansiToUnicode[40].set("parenleft",'(');
ansiToUnicode[41].set("parenright",')');
ansiToUnicode[42].set("asterisk",'*');
ansiToUnicode[43].set("plus",'+');
ansiToUnicode[44].set("comma",',');
ansiToUnicode[45].set("hyphen",'-');
ansiToUnicode[46].set("period",'.');
ansiToUnicode[47].set("slash",'/');
ansiToUnicode[48].set("zero",'0');
ansiToUnicode[49].set("one",'1');
ansiToUnicode[50].set("two",'2');
ansiToUnicode[51].set("three",'3');
ansiToUnicode[52].set("four",'4');
ansiToUnicode[53].set("five",'5');
ansiToUnicode[54].set("six",'6');
ansiToUnicode[55].set("seven",'7');
ansiToUnicode[56].set("eight",'8');
ansiToUnicode[57].set("nine",'9');
ansiToUnicode[58].set("colon",':');
ansiToUnicode[59].set("semicolon",';');
ansiToUnicode[60].set("less",'<');
ansiToUnicode[61].set("equal",'=');
ansiToUnicode[62].set("greater",'>');
ansiToUnicode[63].set("question",'?');
ansiToUnicode[64].set("at",'@');
ansiToUnicode[65].set("A",'A');
ansiToUnicode[66].set("B",'B');
ansiToUnicode[67].set("C",'C');
ansiToUnicode[68].set("D",'D');
ansiToUnicode[69].set("E",'E');
ansiToUnicode[70].set("F",'F');
ansiToUnicode[71].set("G",'G');
ansiToUnicode[72].set("H",'H');
ansiToUnicode[73].set("I",'I');
ansiToUnicode[74].set("J",'J');
ansiToUnicode[75].set("K",'K');
ansiToUnicode[76].set("L",'L');
ansiToUnicode[77].set("M",'M');
ansiToUnicode[78].set("N",'N');
ansiToUnicode[79].set("O",'O');
ansiToUnicode[80].set("P",'P');
ansiToUnicode[81].set("Q",'Q');
ansiToUnicode[82].set("R",'R');
ansiToUnicode[83].set("S",'S');
ansiToUnicode[84].set("T",'T');
ansiToUnicode[85].set("U",'U');
ansiToUnicode[86].set("V",'V');
ansiToUnicode[87].set("W",'W');
ansiToUnicode[88].set("X",'X');
ansiToUnicode[89].set("Y",'Y');
ansiToUnicode[90].set("Z",'Z');
ansiToUnicode[91].set("bracketleft",'[');
ansiToUnicode[92].set("backslash",'\\');
ansiToUnicode[93].set("bracketright",']');
ansiToUnicode[94].set("asciicircum",'^');
ansiToUnicode[95].set("underscore",'_');
ansiToUnicode[96].set("grave",'`');
ansiToUnicode[97].set("a",'a');
ansiToUnicode[98].set("b",'b');
ansiToUnicode[99].set("c",'c');
ansiToUnicode[100].set("d",'d');
ansiToUnicode[101].set("e",'e');
ansiToUnicode[102].set("f",'f');
ansiToUnicode[103].set("g",'g');
ansiToUnicode[104].set("h",'h');
ansiToUnicode[105].set("i",'i');
ansiToUnicode[106].set("j",'j');
ansiToUnicode[107].set("k",'k');
ansiToUnicode[108].set("l",'l');
ansiToUnicode[109].set("m",'m');
ansiToUnicode[110].set("n",'n');
ansiToUnicode[111].set("o",'o');
ansiToUnicode[112].set("p",'p');
ansiToUnicode[113].set("q",'q');
ansiToUnicode[114].set("r",'r');
ansiToUnicode[115].set("s",'s');
ansiToUnicode[116].set("t",'t');
ansiToUnicode[117].set("u",'u');
ansiToUnicode[118].set("v",'v');
ansiToUnicode[119].set("w",'w');
ansiToUnicode[120].set("x",'x');
ansiToUnicode[121].set("y",'y');
ansiToUnicode[122].set("z",'z');
ansiToUnicode[123].set("braceleft",'{');
ansiToUnicode[124].set("bar",'|');
ansiToUnicode[125].set("braceright",'}');
ansiToUnicode[126].set("asciitilde",'~');
// Codes 127, 129, 141, 143, 144 and 157 all get the name "bullet" and the same '•'. "space" and
// "hyphen" each appear twice as well, so a glyph name is not a unique key for finding a code.
ansiToUnicode[127].set("bullet",'•');
// From 128 to 159 the character differs from the code: getUnicodeForAnsi(128) returns 8364, the
// value of '€', not 128.
ansiToUnicode[128].set("Euro",'€');
ansiToUnicode[129].set("bullet",'•');
ansiToUnicode[130].set("quotesinglbase",'‚');
ansiToUnicode[131].set("florin",'ƒ');
ansiToUnicode[132].set("quotedblbase",'„');
ansiToUnicode[133].set("ellipsis",'…');
ansiToUnicode[134].set("dagger",'†');
ansiToUnicode[135].set("daggerdbl",'‡');
ansiToUnicode[136].set("circumflex",'ˆ');
ansiToUnicode[137].set("perthousand",'‰');
ansiToUnicode[138].set("Scaron",'Š');
ansiToUnicode[139].set("guilsinglleft",'‹');
ansiToUnicode[140].set("OE",'Œ');
ansiToUnicode[141].set("bullet",'•');
ansiToUnicode[142].set("Zcaron",'Ž');
ansiToUnicode[143].set("bullet",'•');
ansiToUnicode[144].set("bullet",'•');
ansiToUnicode[145].set("quoteleft",'‘');
ansiToUnicode[146].set("quoteright",'’');
ansiToUnicode[147].set("quotedblleft",'“');
ansiToUnicode[148].set("quotedblright",'”');
ansiToUnicode[149].set("bullet",'•');
ansiToUnicode[150].set("endash",'–');
ansiToUnicode[151].set("emdash",'—');
ansiToUnicode[152].set("tilde",'˜');
ansiToUnicode[153].set("trademark",'™');
ansiToUnicode[154].set("scaron",'š');
ansiToUnicode[155].set("guilsinglright",'›');
ansiToUnicode[156].set("oe",'œ');
ansiToUnicode[157].set("bullet",'•');
ansiToUnicode[158].set("zcaron",'ž');
ansiToUnicode[159].set("Ydieresis",'Ÿ');
ansiToUnicode[160].set("space",' ');
ansiToUnicode[161].set("exclamdown",'¡');
ansiToUnicode[162].set("cent",'¢');
ansiToUnicode[163].set("sterling",'£');
ansiToUnicode[164].set("currency",'¤');
ansiToUnicode[165].set("yen",'¥');
ansiToUnicode[166].set("brokenbar",'¦');
ansiToUnicode[167].set("section",'§');
ansiToUnicode[168].set("dieresis",'¨');
ansiToUnicode[169].set("copyright",'©');
ansiToUnicode[170].set("ordfeminine",'ª');
ansiToUnicode[171].set("guillemotleft",'«');
ansiToUnicode[172].set("logicalnot",'¬');
// Shares the name "hyphen" with code 45 but maps to U+00AD instead of '-'.
ansiToUnicode[173].set("hyphen",'\u00AD');
ansiToUnicode[174].set("registered",'®');
ansiToUnicode[175].set("macron",'¯');
ansiToUnicode[176].set("degree",'°');
ansiToUnicode[177].set("plusminus",'±');
ansiToUnicode[178].set("twosuperior",'²');
ansiToUnicode[179].set("threesuperior",'³');
ansiToUnicode[180].set("acute",'´');
ansiToUnicode[181].set("mu",'µ');
ansiToUnicode[182].set("paragraph",'¶');
ansiToUnicode[183].set("periodcentered",'·');
ansiToUnicode[184].set("cedilla",'¸');
ansiToUnicode[185].set("onesuperior",'¹');
ansiToUnicode[186].set("ordmasculine",'º');
ansiToUnicode[187].set("guillemotright",'»');
ansiToUnicode[188].set("onequarter",'¼');
ansiToUnicode[189].set("onehalf",'½');
ansiToUnicode[190].set("threequarters",'¾');
ansiToUnicode[191].set("questiondown",'¿');
ansiToUnicode[192].set("Agrave",'À');
ansiToUnicode[193].set("Aacute",'Á');
ansiToUnicode[194].set("Acircumflex",'Â');
ansiToUnicode[195].set("Atilde",'Ã');
ansiToUnicode[196].set("Adieresis",'Ä');
ansiToUnicode[197].set("Aring",'Å');
ansiToUnicode[198].set("AE",'Æ');
ansiToUnicode[199].set("Ccedilla",'Ç');
ansiToUnicode[200].set("Egrave",'È');
ansiToUnicode[201].set("Eacute",'É');
ansiToUnicode[202].set("Ecircumflex",'Ê');
ansiToUnicode[203].set("Edieresis",'Ë');
ansiToUnicode[204].set("Igrave",'Ì');
ansiToUnicode[205].set("Iacute",'Í');
ansiToUnicode[206].set("Icircumflex",'Î');
ansiToUnicode[207].set("Idieresis",'Ï');
ansiToUnicode[208].set("Eth",'Ð');
ansiToUnicode[209].set("Ntilde",'Ñ');
ansiToUnicode[210].set("Ograve",'Ò');
ansiToUnicode[211].set("Oacute",'Ó');
ansiToUnicode[212].set("Ocircumflex",'Ô');
ansiToUnicode[213].set("Otilde",'Õ');
ansiToUnicode[214].set("Odieresis",'Ö');
ansiToUnicode[215].set("multiply",'×');
ansiToUnicode[216].set("Oslash",'Ø');
ansiToUnicode[217].set("Ugrave",'Ù');
ansiToUnicode[218].set("Uacute",'Ú');
ansiToUnicode[219].set("Ucircumflex",'Û');
ansiToUnicode[220].set("Udieresis",'Ü');
ansiToUnicode[221].set("Yacute",'Ý');
ansiToUnicode[222].set("Thorn",'Þ');
ansiToUnicode[223].set("germandbls",'ß');
ansiToUnicode[224].set("agrave",'à');
ansiToUnicode[225].set("aacute",'á');
ansiToUnicode[226].set("acircumflex",'â');
ansiToUnicode[227].set("atilde",'ã');
ansiToUnicode[228].set("adieresis",'ä');
ansiToUnicode[229].set("aring",'å');
ansiToUnicode[230].set("ae",'æ');
ansiToUnicode[231].set("ccedilla",'ç');
ansiToUnicode[232].set("egrave",'è');
ansiToUnicode[233].set("eacute",'é');
ansiToUnicode[234].set("ecircumflex",'ê');
ansiToUnicode[235].set("edieresis",'ë');
ansiToUnicode[236].set("igrave",'ì');
ansiToUnicode[237].set("iacute",'í');
ansiToUnicode[238].set("icircumflex",'î');
ansiToUnicode[239].set("idieresis",'ï');
ansiToUnicode[240].set("eth",'ð');
ansiToUnicode[241].set("ntilde",'ñ');
ansiToUnicode[242].set("ograve",'ò');
ansiToUnicode[243].set("oacute",'ó');
ansiToUnicode[244].set("ocircumflex",'ô');
ansiToUnicode[245].set("otilde",'õ');
ansiToUnicode[246].set("odieresis",'ö');
ansiToUnicode[247].set("divide",'÷');
ansiToUnicode[248].set("oslash",'ø');
ansiToUnicode[249].set("ugrave",'ù');
ansiToUnicode[250].set("uacute",'ú');
ansiToUnicode[251].set("ucircumflex",'û');
ansiToUnicode[252].set("udieresis",'ü');
ansiToUnicode[253].set("yacute",'ý');
ansiToUnicode[254].set("thorn",'þ');
ansiToUnicode[255].set("ydieresis",'ÿ');
}

/// <summary>
/// Returns the stored char through the implicit char-to-int conversion, so callers get a number.
/// For example, 150 yields 8211, the value of '–', and codes 0 to 31 yield 0.
/// </summary>
public static int getUnicodeForAnsi(int ansi) {
return ansiToUnicode[ansi]._uni;
}

/// <summary>
/// Always 256, the length set in the static constructor, so valid codes run from 0 to size() - 1.
/// </summary>
public static int size() {
return ansiToUnicode.Length;
}

/// <summary>
/// Never null for 0 to 255, since every slot is set, and "notdef" for 0 to 31. Out-of-range codes
/// throw as in getUnicodeForAnsi.
/// </summary>
public static string getUnicodeNameForAnsi(int ansi) {
return ansiToUnicode[ansi]._name;
}}
}
