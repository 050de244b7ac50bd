/*
 * Builds a non-embedded TrueType font object from a LogicalCompositeFont, with no CIDFontType2
 * descendant. Glyph metrics are taken from the logical font's descendant and set on the font
 * itself. The base font and the descriptor's font name both come from the TrueType name table.
 * Ascent, descent, cap height and bounding box are converted from font units to PDF units, and the
 * flags come from the name, post and PCLT data.
 */
using ibex4.destinations.pdf.primitives;
using ibex4.fonts.truetype.tables;
using ibex4.fonts;
using ibex4.renderer;

namespace ibex4.destinations.pdf.fonts {
    class TrueTypeNonEmbeddedFontCreator : FontCreator {
        public PDFFont create(RenderingContext rc, ibex4.fonts.LogicalCompositeFont logical) {
            TrueTypeFontNonEmbedded pf = new TrueTypeFontNonEmbedded(rc, logical);
            pf.addEntry(Names.NAME, new Name(logical.getUniqueName()));

            TTFileInMemory tf = logical.getSource();
            pf.setTTFFile(tf);

            // CIDFontType2
            LogicalCIDFontType2 ldcft2 = logical.getDescendant();
            // Only the glyph metrics are copied from the descendant; no Unicode-to-glyph map is
            // set on this font.
            pf.setGlyphMetrics(ldcft2.getGlyphMetrics());
            string fontName = tf.getNameTable().fontName;
            // Without a name-table entry, the current millisecond written as text (0 to 999)
            // serves as both the base font and the descriptor name.
            if (fontName == null) {
                fontName = System.Convert.ToString(System.DateTime.Now.Millisecond);
            }
            pf.setBaseFont(rc, fontName);
            Name fn = new Name(fontName);

            // Font descriptor
            FontDescriptor fd = pf.getDescriptor();
            HorizontalHeaderTable hhe = tf.getHorizontalHeaderTable();
            fd.setAscent(tf.convertToPDFUnits(hhe.ascender));
            fd.setDescent(tf.convertToPDFUnits(hhe.descender));
            fd.setFontName(fn);
            PCLTTable pclt = tf.getPCLT();
            if (pclt != null) {
                fd.setCapHeight(tf.convertToPDFUnits(pclt.capHeight));
            } else {
                // Used when the file has no PCLT table. In that case the serif flag below is never
                // set either.
                fd.setCapHeight(715); // An average sized Italic capital height
            }

            HeadTable head = tf.getHeadTable();
            // The head table's xMin, yMin, xMax and yMax give the four bounding-box values, in
            // that order.
            fd.setBBox(new int[] { tf.convertToPDFUnits(head.xMin), tf.convertToPDFUnits(head.yMin), tf.convertToPDFUnits(head.xMax), tf.convertToPDFUnits(head.yMax) });

            PostTable post = tf.getPostTable();
            fd.setItalicAngle((float)post.italicAngle);

            int fdFlags = 0;
            if (!tf.getIsAdobeRoman()) {
                fdFlags |= FontDescriptorFlags.FLAGS_SYMBOLIC;
            } else {
                fdFlags |= FontDescriptorFlags.FLAGS_ABOBEROMAN;
            }
            if (post.isFixedPitch()) {
                fdFlags |= FontDescriptorFlags.FLAGS_FIXEDWIDTH;
            }
            if (post.italicAngle != 0) {
                fdFlags |= FontDescriptorFlags.FLAGS_ITALIC;
            }
            // The serif flag is set only when a PCLT table exists and reports serifs.
            if (pclt != null && pclt.hasSerifs()) {
                fdFlags |= FontDescriptorFlags.FLAGS_SERIF;
            }
            fd.setFlags(fdFlags);
            fd.setStemV(0); // Just guessing
            return pf;
        }
    }
}
