using System;

using ibex4;
using ibex4.exceptions;

namespace ibex4.fonts
{
	// Given a glyph name, allows us to figure out its encoding in a AFM file.

	class AdobeStandardLatinCharacterSet
	{
		/// <summary>
		/// All members are static; an instance carries no state.
		/// </summary>
		public AdobeStandardLatinCharacterSet ()
		{
		}

		/// <summary>
		/// Encoding selectors for getCodeForName, and callers must pass one of these two values.
		/// They are static readonly rather than const, so they cannot be case labels, and the
		/// lookup compares them with if/else.
		/// </summary>
		public static readonly int ENCODING_WINANSI = 1;
		public static readonly int ENCODING_MACROMAN = 2;

		/// <summary>
		/// True when some entry has exactly this name. The comparison is ordinal and
		/// case-sensitive, so "A" and "a" are separate glyphs. A null or unlisted name gives false.
		/// </summary>
		public static bool contains (string name)
		{
			// Linear scan over the whole table on every call, so the cost grows with the number of
			// entries. Nothing is cached between calls.
			for (int i = 0; i < data.Length; i++) {
				Pair p = data [i];
				// Entries with a null name are skipped rather than dereferenced.
				if (p.name != null && p.name.Equals (name)) {
					return true;
				}
			}
			return false;	
		}

		/// <summary>
		/// Returns the code the matched entry stores for the chosen encoding, and that code may be
		/// 0. Only a name with no entry gives -1. For example, "A" gives 65 under either encoding
		/// because every code in that entry is 65, while "a" gives 97.
		/// </summary>
		public static int getCodeForName (string name, int encoding)
		{
			// The first entry with the name wins, so a duplicated name would hide any later entry
			// with the same name.
			for (int i = 0; i < data.Length; i++) {
				Pair p = data [i];
				if (p.name != null && p.name.Equals (name)) {
					// The encoding is checked only after a name matches. An unknown encoding with
					// an unlisted name therefore returns -1 instead of throwing.
					if (encoding == ENCODING_MACROMAN) {
						return p.romanCode;
					} else if (encoding == ENCODING_WINANSI) {
						return p.winAnsiCode;
					} else {
						// Reached only when a name matched and the encoding is neither of the two
						// constants above.
						throw new IbexException ("unknown encoding used in AdobeStandardLatinCharacterSet.getCodeForName");
					}
				}
			}
			// No entry has this name, which includes a null name. Callers testing for a missing
			// glyph must compare with -1, not with 0.
			return -1;	
		}

		/// <summary>
		/// One entry per glyph name: the name followed by four integer codes. This class reads only
		/// romanCode and winAnsiCode of a Pair. Entries are in ordinal name order, with uppercase
		/// before lowercase, but the search does not depend on that order. Names must match
		/// exactly, case included, because lookups use exact comparison.
		/// </summary>
		public static Pair [] data = 
		{ 
			new Pair ("A",65,65,65,65), // Latin Capital Letter A
			new Pair ("AE",225,174,198,198), // Latin Capital Ligature AE
			new Pair ("Aacute",0,231,193,193), // Latin Capital Letter A with ACUTE
			new Pair ("Acircumflex",0,229,194,194), // Latin Capital Letter A with CIRCUMFLEX
			new Pair ("Adieresis",0,128,196,196), // Latin Capital Letter A with DIAERESIS
			new Pair ("Agrave",0,203,192,192), // Latin Capital Letter A with GRAVE
			new Pair ("Aring",0,129,197,197), // Latin Capital Letter A with RING ABOVE
			new Pair ("Atilde",0,204,195,195), // Latin Capital Letter A with TILDE
			new Pair ("B",66,66,66,66), // Latin Capital Letter B
			new Pair ("C",67,67,67,67), // Latin Capital Letter C
			new Pair ("Ccedilla",0,130,199,199), // Latin Capital Letter C with CEDILLA
			new Pair ("D",68,68,68,68), // Latin Capital Letter D
			new Pair ("E",69,69,69,69), // Latin Capital Letter E
			new Pair ("Eacute",0,131,201,201), // Latin Capital Letter E with ACUTE
			new Pair ("Ecircumflex",0,230,202,202), // Latin Capital Letter E with CIRCUMFLEX
			new Pair ("Edieresis",0,232,203,203), // Latin Capital Letter E with DIAERESIS
			new Pair ("Egrave",0,233,200,200), // Latin Capital Letter E with GRAVE
			new Pair ("Eth",0,0,208,208), // Latin Capital Letter Eth
			new Pair ("Euro",0,0,128,160), // Euro Sign
			new Pair ("F",70,70,70,70), // Latin Capital Letter F
			new Pair ("G",71,71,71,71), // Latin Capital Letter G
			new Pair ("H",72,72,72,72), // Latin Capital Letter H
			new Pair ("I",73,73,73,73), // Latin Capital Letter I
			new Pair ("Iacute",0,234,205,205), // Latin Capital Letter I with ACUTE
			new Pair ("Icircumflex",0,235,206,206), // Latin Capital Letter I with CIRCUMFLEX
			new Pair ("Idieresis",0,236,207,207), // Latin Capital Letter I with DIAERESIS
			new Pair ("Igrave",0,237,204,204), // Latin Capital Letter I with GRAVE		
			new Pair ("J",74,74,74,74), // Latin Capital Letter J
			new Pair ("K",75,75,75,75), // Latin Capital Letter K
			new Pair ("L",76,76,76,76), // Latin Capital Letter L
			new Pair ("Lslash",232,0,0,149), // Latin Capital Letter L with Stroke
			new Pair ("M",77,77,77,77), // Latin Capital Letter M
			new Pair ("N",78,78,78,78), // Latin Capital Letter N
			new Pair ("Ntilde",0,132,209,209), // Latin Capital Letter N with TILDE
			new Pair ("O",79,79,79,79), // Latin Capital Letter O
			new Pair ("OE",234,206,140,150), // Latin Capital Ligature OE
			new Pair ("Oacute",0,238,211,211), // Latin Capital Letter O with ACUTE
			new Pair ("Ocircumflex",0,239,212,212), // Latin Capital Letter O with CIRCUMFLEX
			new Pair ("Odieresis",0,133,214,214), // Latin Capital Letter O with DIAERESIS
			new Pair ("Ograve",0,241,210,210), // Latin Capital Letter O with GRAVE
			new Pair ("Oslash",233,175,216,216), // Latin Capital Letter O with Stroke
			new Pair ("Otilde",0,205,213,213), // Latin Capital Letter O with TILDE
			new Pair ("P",80,80,80,80), // Latin Capital Letter P
			new Pair ("Q",81,81,81,81), // Latin Capital Letter Q
			new Pair ("R",82,82,82,82), // Latin Capital Letter R
			new Pair ("S",83,83,83,83), // Latin Capital Letter S
			new Pair ("Scaron",0,0,138,151), // Latin Capital Letter S with Caron
			new Pair ("T",84,84,84,84), // Latin Capital Letter T
			new Pair ("Thorn",0,0,222,222), // Latin Capital Letter Thorn
			new Pair ("U",85,85,85,85), // Latin Capital Letter U
			new Pair ("Uacute",0,242,218,218), // Latin Capital Letter U with acute
			new Pair ("Ucircumflex",0,243,219,219), // Latin Capital Letter U with CIRCUMFLEX
			new Pair ("Udieresis",0,134,220,220), // Latin Capital Letter U with DIAERESIS
			new Pair ("Ugrave",0,244,217,217), // Latin Capital Letter U with GRAVE
			new Pair ("V",86,86,86,86), // Latin Capital Letter V
			new Pair ("W",87,87,87,87), // Latin Capital Letter W
			new Pair ("X",88,88,88,88), // Latin Capital Letter X
			new Pair ("Y",89,89,89,89), // Latin Capital Letter Y
			new Pair ("Yacute",0,0,221,221), // Latin Capital Letter Y with ACUTE
			new Pair ("Ydieresis",0,217,159,152), // Latin Capital Letter Y with DIAERESIS
			new Pair ("Z",90,90,90,90), // Latin Capital Letter Z
			new Pair ("Zcaron",0,0,142,153), // Latin Capital Letter Z with Caron
			new Pair ("a",97,97,97,97), // Latin Small Letter A
			new Pair ("aacute",0,135,225,225), // Latin Small Letter A with ACUTE
			new Pair ("acircumflex",0,137,226,226), // Latin Small Letter A with CIRCUMFLEX
			new Pair ("acute",194,171,180,180), // SPACING ACUTE (Non-Unicode)
			new Pair ("adieresis",0,138,228,228), // Latin Small Letter A with DIAERESIS
			new Pair ("ae",241,190,230,230), // Latin Small Ligature AE
			new Pair ("agrave",0,136,224,224), // Latin Small Letter A with GRAVE
			new Pair ("ampersand",38,38,38,38), // AMPERSAND
			new Pair ("aring",0,140,229,229), // Latin Small Letter A with RING ABOVE
			new Pair ("asciicircum",94,94,94,94), // ASCII Circumflex
			new Pair ("asciitilde",126,126,126,126), // ASCII Tilde
			new Pair ("asterisk",42,42,42,42), // ASTERISK
			new Pair ("at",64,64,64,64), // COMMERCIAL AT
			new Pair ("atilde",0,139,227,227), // Latin Small Letter A with TILDE
			new Pair ("b",98,98,98,98), // Latin Small Letter B
			new Pair ("backslash",92,92,92,92), // REVERSE SOLIDUS
			new Pair ("bar",124,124,124,124), // VERTICAL LINE
			new Pair ("braceleft",123,123,123,123), // LEFT CURLY BRACKET
			new Pair ("braceright",125,125,125,125), // RIGHT CURLY BRACKET
			new Pair ("bracketleft",91,91,91,91), // LEFT SQUARE BRACKET
			new Pair ("bracketright",93,93,93,93), // RIGHT SQUARE BRACKET
			new Pair ("breve",198,249,0,24), // BREVE (Non-Unicode)
			new Pair ("brokenbar",0,0,166,166), // BROKEN BAR
			new Pair ("bullet",183,165,149,128), // BULLET
			new Pair ("c",99,99,99,99), // Latin Small Letter C
			new Pair ("caron",207,255,0,25), // CARON (Non-Unicode)
			new Pair ("ccedilla",0,141,231,231), // Latin Small Letter C with CEDILLA
			new Pair ("cedilla",203,252,184,184), // SPACING CEDILLA (Non-Unicode)
			new Pair ("cent",162,162,162,162), // CENT SIGN
			new Pair ("circumflex",195,246,136,26), // SPACING MODIFIER LETTER CIRCUMFLEX (Non-Unicode)
			new Pair ("colon",58,58,58,58), // COLON
			new Pair ("comma",44,44,44,44), // COMMA
			new Pair ("copyright",0,169,169,169), // COPYRIGHT SIGN macOS: "COPYRIGHT SN" WinAnsi: "COPYRIGHT SIGN"
			new Pair ("currency",168,219,164,164), // CURRENCY SIGN
			new Pair ("d",100,100,100,100), // Latin Small Letter D
			new Pair ("dagger",178,160,134,129), // DAGGER
			new Pair ("daggerdbl",179,224,135,130), // DOUBLE DAGGER
			new Pair ("degree",0,161,176,176), // DEGREE SIGN
			new Pair ("dieresis",200,172,168,168), // SPACING DIAERESIS (Non-Unicode)
			new Pair ("divide",0,214,247,247), // DIVISION SIGN
			new Pair ("dollar",36,36,36,36), // DOLLAR SIGN
			new Pair ("dotaccent",199,250,0,27), // DOT ABOVE (Non-Unicode)
			new Pair ("dotlessi",245,245,0,154), // Latin Small Letter DOTLESS I
			new Pair ("e",101,101,101,101), // Latin Small Letter E
			new Pair ("eacute",0,142,233,233), // Latin Small Letter E with ACUTE
			new Pair ("ecircumflex",0,144,234,234), // Latin Small Letter E with CIRCUMFLEX
			new Pair ("edieresis",0,145,235,235), // Latin Small Letter E with DIAERESIS
			new Pair ("egrave",0,143,232,232), // Latin Small Letter E with GRAVE
			new Pair ("eight",56,56,56,56), // DIGIT EIGHT
			new Pair ("ellipsis",188,201,133,131), // HORIZONTAL ELLIPSIS
			new Pair ("emdash",208,209,151,132), // EM DASH
			new Pair ("endash",177,208,150,133), // EN DASH
			new Pair ("equal",61,61,61,61), // EQUALS SIGN
			new Pair ("eth",0,0,240,240), // Latin Small Letter Eth
			new Pair ("exclam",33,33,33,33), // EXCLAMATION MARK
			new Pair ("exclamdown",161,193,161,161), // INVERTED EXCLAMATION MARK
			new Pair ("f",102,102,102,102), // Latin Small Letter F
			new Pair ("fi",174,222,0,147), // Latin Small Ligature FI
			new Pair ("five",53,53,53,53), // DIGIT FIVE
			new Pair ("fl",175,223,0,148), // Latin Small Ligature FL
			new Pair ("florin",166,196,131,134), // LATIN SMALL LETTER F WITH HOOK
			new Pair ("four",52,52,52,52), // DIGIT FOUR
			new Pair ("fraction",164,218,0,135), // FRACTION SLASH (Non-Unicode)
			new Pair ("g",103,103,103,103), // Latin Small Letter G
			new Pair ("germandbls",251,167,223,223), // Latin Small Letter Sharp S
			new Pair ("grave",193,96,96,96), // GRAVE ACCENT (Non-Unicode)
			new Pair ("greater",62,62,62,62), // GREATER-THAN SIGN
			new Pair ("guillemotleft",171,199,171,171), // LEFT-POINTING DOUBLE ANGLE QUOTATION MARK
			new Pair ("guillemotright",187,200,187,187), // RIGHT-POINTING DOUBLE ANGLE QUOTATION MARK
			new Pair ("guilsinglleft",172,220,139,136), // SINGLE LEFT-POINTING ANGLE QUOTATION MARK
			new Pair ("guilsinglright",173,221,155,137), // SINGLE RIGHT-POINTING ANGLE QUOTATION MARK
			new Pair ("h",104,104,104,104), // Latin Small Letter H
			new Pair ("hungarumlaut",205,253,0,28), // DOUBLE ACUTE ACCENT (Non-Unicode)
			new Pair ("hyphen",45,45,45,45), // HYPHEN-MINUS
			new Pair ("i",105,105,105,105), // Latin Small Letter I
			new Pair ("iacute",0,146,237,237), // Latin Small Letter I with ACUTE
			new Pair ("icircumflex",0,148,238,238), // Latin Small Letter I with CIRCUMFLEX
			new Pair ("idieresis",0,149,239,239), // Latin Small Letter I with DIAERESIS
			new Pair ("igrave",0,147,236,236), // Latin Small Letter I with GRAVE
			new Pair ("j",106,106,106,106), // Latin Small Letter J
			new Pair ("k",107,107,107,107), // Latin Small Letter K
			new Pair ("l",108,108,108,108), // Latin Small Letter L
			new Pair ("less",60,60,60,60), // LESS-THAN SIGN
			new Pair ("logicalnot",0,194,172,172), // NOT SIGN
			new Pair ("lslash",248,0,0,155), // Latin Small Letter L with Stroke
			new Pair ("m",109,109,109,109), // Latin Small Letter M
			new Pair ("macron",197,248,175,175), // SPACING MACRON (Non-Unicode)
			new Pair ("minus",0,0,0,138), // MINUS SIGN
			new Pair ("mu",0,181,181,181), // MICRO SIGN macOS: "GREEK SMALL LETTER MU (MICRO SIGN)" WinAnsi: "MICRO SIGN"
			new Pair ("multiply",0,0,215,215), // MULTIPLICATION SIGN
			new Pair ("n",110,110,110,110), // Latin Small Letter N
			new Pair ("nine",57,57,57,57), // DIGIT NINE
			new Pair ("ntilde",0,150,241,241), // Latin Small Letter N with TILDE
			new Pair ("numbersign",35,35,35,35), // NUMBER SIGN
			new Pair ("o",111,111,111,111), // Latin Small Letter O
			new Pair ("oacute",0,151,243,243), // Latin Small Letter O with ACUTE
			new Pair ("ocircumflex",0,153,244,244), // Latin Small Letter O with CIRCUMFLEX
			new Pair ("odieresis",0,154,246,246), // Latin Small Letter O with DIAERESIS
			new Pair ("oe",250,207,156,156), // Latin Small Ligature OE
			new Pair ("ogonek",206,254,0,29), // NONSPACING OGONEK (Non-Unicode)
			new Pair ("ograve",0,152,242,242), // Latin Small Letter O with GRAVE
			new Pair ("one",49,49,49,49), // DIGIT ONE
			new Pair ("onehalf",0,0,189,189), // VULGAR FRACTION ONE HALF
			new Pair ("onequarter",0,0,188,188), // VULGAR FRACTION ONE QUARTER
			new Pair ("onesuperior",0,0,185,185), // SUPERSCRIPT ONE
			new Pair ("ordfeminine",227,187,170,170), // FEMININE ORDINAL INDICATOR
			new Pair ("ordmasculine",235,188,186,186), // MASCULINE ORDINAL INDICATOR
			new Pair ("oslash",249,191,248,248), // Latin Small Letter O with Stroke
			new Pair ("otilde",0,155,245,245), // Latin Small Letter O with TILDE
			new Pair ("p",112,112,112,112), // Latin Small Letter P
			new Pair ("paragraph",182,166,182,182), // PILCROW SIGN
			new Pair ("parenleft",40,40,40,40), // LEFT PARENTHESIS
			new Pair ("parenright",41,41,41,41), // RIGHT PARENTHESIS
			new Pair ("percent",37,37,37,37), // PERCENT SIGN
			new Pair ("period",46,46,46,46), // FULL STOP
			new Pair ("periodcentered",180,225,183,183), // MIDDLE DOT
			new Pair ("perthousand",189,228,137,139), // PER MILLE SIGN
			new Pair ("plus",43,43,43,43), // PLUS SIGN
			new Pair ("plusminus",0,177,177,177), // PLUS-MINUS SIGN
			new Pair ("q",113,113,113,113), // Latin Small Letter Q
			new Pair ("question",63,63,63,63), // QUESTION MARK
			new Pair ("questiondown",191,192,191,191), // INVERTED QUESTION MARK
			new Pair ("quotedbl",34,34,34,34), // QUOTATION MARK
			new Pair ("quotedblbase",185,227,132,140), // DOUBLE LOW-9 QUOTATION MARK
			new Pair ("quotedblleft",170,210,147,141), // LEFT DOUBLE QUOTATION MARK
			new Pair ("quotedblright",186,211,148,142), // RIGHT DOUBLE QUOTATION MARK
			new Pair ("quoteleft",96,212,145,143), // LEFT SINGLE QUOTATION MARK
			new Pair ("quoteright",39,213,146,144), // RIGHT SINGLE QUOTATION MARK
			new Pair ("quotesinglbase",184,226,130,145), // SINGLE LOW-9 QUOTATION MARK
			new Pair ("quotesingle",169,39,39,39), // APOSTROPHE
			new Pair ("r",114,114,114,114), // Latin Small Letter R
			new Pair ("registered",0,168,174,174), // REGISTERED SIGN
			new Pair ("ring",202,251,176,30), // SPACING RING ABOVE (Non-Unicode)
			new Pair ("s",115,115,115,115), // Latin Small Letter S
			new Pair ("scaron",0,0,154,157), // Latin Small Letter S with Caron
			new Pair ("section",167,164,167,167), // SECTION SIGN
			new Pair ("semicolon",59,59,59,59), // SEMICOLON
			new Pair ("seven",55,55,55,55), // DIGIT SEVEN
			new Pair ("six",54,54,54,54), // DIGIT SIX
			new Pair ("slash",47,47,47,47), // SOLIDUS
			new Pair ("space",32,32,32,32), // SPACE
			new Pair ("sterling",163,163,163,163), // POUND SIGN
			new Pair ("t",116,116,116,116), // Latin Small Letter T
			new Pair ("thorn",0,0,254,254), // Latin Small Letter Thorn
			new Pair ("three",51,51,51,51), // DIGIT THREE
			new Pair ("threequarters",0,0,190,190), // VULGAR FRACTION THREE QUARTERS
			new Pair ("threesuperior",0,0,179,179), // SUPERSCRIPT THREE
			new Pair ("tilde",196,247,152,31), // SPACING TILDE (Non-Unicode)
			new Pair ("trademark",0,170,153,146), // TRADE MARK SIGN
			new Pair ("two",50,50,50,50), // DIGIT TWO
			new Pair ("twosuperior",0,0,178,178), // SUPERSCRIPT TWO
			new Pair ("u",117,117,117,117), // Latin Small Letter U
			new Pair ("uacute",0,156,250,250), // Latin Small Letter U with ACUTE
			new Pair ("ucircumflex",0,158,251,251), // Latin Small Letter U with CIRCUMFLEX
			new Pair ("udieresis",0,159,252,252), // Latin Small Letter U with DIAERESIS
			new Pair ("ugrave",0,157,249,249), // Latin Small Letter U with GRAVE
			new Pair ("underscore",95,95,95,95), // LOW LINE
			new Pair ("v",118,118,118,118), // Latin Small Letter V
			new Pair ("w",119,119,119,119), // Latin Small Letter W
			new Pair ("x",120,120,120,120), // Latin Small Letter X
			new Pair ("y",121,121,121,121), // Latin Small Letter Y
			new Pair ("yacute",0,0,253,253), // Latin Small Letter Y with ACUTE
			new Pair ("ydieresis",0,216,255,255), // Latin Small Letter Y with DIAERESIS
			new Pair ("yen",165,180,165,165), // YEN SIGN
			new Pair ("z",122,122,122,122), // Latin Small Letter Z
			new Pair ("zcaron",0,0,158,158), // Latin Small Letter Z with Caron
			new Pair ("zero",48,48,48,48) // DIGIT ZERO
		};


	}
}
