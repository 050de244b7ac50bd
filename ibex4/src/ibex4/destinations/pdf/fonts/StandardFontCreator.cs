/*
 * Builds the dictionary for a standard Type 1 font. It holds Type, Subtype, BaseFont and the
 * unique Name, plus WinAnsiEncoding unless the base font is one of the two symbol fonts.
 */
namespace ibex4.destinations.pdf.fonts {
    using ibex4.constants;
    using ibex4.destinations.pdf.primitives;
    using ibex4.fonts;
    using ibex4.fonts.generated;
    using ibex4.interfaces;
    using ibex4.renderer;

    class StandardFontCreator : FontCreator {
        public PDFFont create(LogicalStandardFont font) {
            var pf = new StandardFont(font);
            pf.addEntry(Names.TYPE, Names.FONT);
            pf.addEntry(Names.SUBTYPE, Names.TYPE1);
            pf.addEntry(Names.NAME_BASEFONT, new Name(font.getBaseFont()));
            pf.addEntry(Names.NAME, new Name(font.getUniqueName()));

            // The base font name is lowercased before it is compared with the two constants, so a
            // match needs the constants in lower case. A null base font gets no Encoding entry.
            string bs = pf.getBaseFont();
            if (bs != null) {
                bs = bs.ToLower();
                if (!Type1FontNames.ZAPF.Equals(bs) && !Type1FontNames.SYMBOL.Equals(bs)) {
                    pf.addEntry(Names.ENCODING, Names.WINANSIENCODING);
                }
            }
            return pf;
        }
    }
}
