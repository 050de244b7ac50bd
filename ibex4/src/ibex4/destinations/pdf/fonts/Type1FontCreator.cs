/*
 * Builds a Type 1 PDF font from a LogicalType1Font and its in-memory Type 1 file. The dictionary
 * gets Type, Subtype, BaseFont, an optional WinAnsiEncoding and the unique Name. The font
 * descriptor is then filled from metrics read from the file. No fixed-pitch or serif flag is ever
 * set here.
 */
namespace ibex4.destinations.pdf.fonts {
    using ibex4.destinations.pdf.primitives;
    using ibex4.fonts;

    class Type1FontCreator : FontCreator {
        public PDFFont create(ibex4.fonts.LogicalType1Font logical) {
            ibex4.fonts.Type1FileInMemory tf = logical.getSourceFont();

            var pf = new Type1Font(logical, tf);
            pf.addEntry(Names.TYPE, Names.FONT);
            pf.addEntry(Names.SUBTYPE, Names.TYPE1);
            pf.addEntry(Names.NAME_BASEFONT, new Name(logical.getBaseFont()));
            string bs = pf.getBaseFont();
            if (bs != null) {
                bs = bs.ToLower();
                // As with the standard fonts, a Type 1 font whose base font is known gets
                // WinAnsiEncoding, except symbol and dingbat fonts, which keep their built-in encoding.
                if (!bs.Contains("symbol") && !bs.Contains("dingbat")) {
                    pf.addEntry(Names.ENCODING, Names.WINANSIENCODING);
                }
            }
            pf.addEntry(Names.NAME, new Name(logical.getUniqueName()));

            pf.setSourceFont(tf);
            string fontName = tf.getFontName();
            // With no font name in the file, the current millisecond written as text, 0 to 999, is
            // used as the descriptor name.
            if (fontName == null) {
                fontName = System.Convert.ToString(System.DateTime.Now.Millisecond);
            }
            Name fn = new Name(fontName);

            // Font descriptor
            FontDescriptor fd = pf.getDescriptor();
            fd.setAscent(tf.getAscender());
            // The file's descender is negated, so a descender of 200 is written as a descent of
            // -200.
            fd.setDescent(-tf.getDescender());
            fd.setFontName(fn);
            fd.setCapHeight(tf.getCapHeight());
            // The horizontal extent comes from the smallest and largest glyph widths, and the
            // vertical extent is fixed at -1000 to 1000. For example, widths of 0 and 1000 give
            // [0, -1000, 1000, 1000].
            fd.setBBox(new int[] { tf.getMinWidth(), -1000, tf.getMaxWidth(), 1000 });
            fd.setItalicAngle((float)tf.getItalicAngle());

            int fdFlags = 0;
            // We can only work with either AdobeRoman or Symbol
            if (!tf.getIsAdobeRoman()) {
                fdFlags |= FontDescriptorFlags.FLAGS_SYMBOLIC;
            } else {
                fdFlags |= FontDescriptorFlags.FLAGS_ABOBEROMAN;
            }

            if (tf.getItalicAngle() != 0) {
                fdFlags |= FontDescriptorFlags.FLAGS_ITALIC;
            }
            fd.setFlags(fdFlags);
            fd.setStemV(0); // Just guessing
            return pf;
        }
    }
}
