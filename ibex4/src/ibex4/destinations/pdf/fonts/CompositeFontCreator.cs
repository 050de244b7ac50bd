/*
 * Builds the PDF object for a composite TrueType font from a LogicalCompositeFont and its
 * in-memory TrueType file. The outer CompositeFont gets the logical font's unique name and the
 * file. Its CIDFontType2 descendant takes its base font, Unicode-to-glyph map and glyph metrics
 * from the logical descendant. The descendant's font descriptor is then filled from the file's
 * hhea, PCLT, head and post tables, converted to PDF units, and given style flags.
 */
namespace ibex4.destinations.pdf.fonts {
    using ibex4.destinations.pdf.primitives;
    using ibex4.fonts;
    using ibex4.fonts.truetype.tables;
    using ibex4.renderer;

    class CompositeFontCreator : FontCreator {
        public PDFFont create(RenderingContext rc, LogicalCompositeFont logical) {
            var pf = new CompositeFont(rc, logical);
            pf.addEntry(Names.NAME, new Name(logical.getUniqueName()));

            TTFileInMemory tf = logical.getSource();
            pf.setTTFFile(tf);
            string fontName = tf.getNameTable().fontName;
            // With no font name in the name table, the current millisecond of the clock, a number
            // from 0 to 999 written as text, becomes the descriptor's font name.
            if (fontName == null) {
                fontName = System.Convert.ToString(System.DateTime.Now.Millisecond);
            }
            Name fn = new Name(fontName);

            // CIDFontType2
            LogicalCIDFontType2 ldcft2 = logical.getDescendant();
            CIDFontType2 cft2 = pf.getDescendant();
            // The descendant carries the same unique name as the outer font. Its base font comes
            // from the logical descendant, not from the name-table font name that the descriptor
            // uses.
            cft2.addEntry(Names.NAME, new Name(logical.getUniqueName()));
            cft2.setBaseFont(rc, ldcft2.getBaseFont());
            cft2.setUnicodeToGlyphIndex(ldcft2.getUnicodeToGlyphIndex());
            cft2.setGlyphMetrics(ldcft2.getGlyphMetrics());

            // Font descriptor
            FontDescriptor fd = cft2.getDescriptor();
            HorizontalHeaderTable hhe = tf.getHorizontalHeaderTable();
            fd.setAscent(tf.convertToPDFUnits(hhe.ascender));
            fd.setDescent(tf.convertToPDFUnits(hhe.descender));
            fd.setFontName(fn);
            PCLTTable pclt = tf.getPCLT();
            // The PCLT table may be absent from a TrueType file. In that case the cap height is
            // the fixed 715, and the serif flag below is never set.
            if (pclt != null) {
                fd.setCapHeight(tf.convertToPDFUnits(pclt.capHeight));
            } else {
                fd.setCapHeight(715); // An average sized Italic capital height
            }

            HeadTable head = tf.getHeadTable();
            fd.setBBox(new int[] { tf.convertToPDFUnits(head.xMin), tf.convertToPDFUnits(head.yMin), tf.convertToPDFUnits(head.xMax), tf.convertToPDFUnits(head.yMax) });

            PostTable post = tf.getPostTable();
            fd.setItalicAngle((float)post.italicAngle);

            int fdFlags = 0;
            // Exactly one of the symbolic and Adobe-Roman flags is set.
            if (!tf.getIsAdobeRoman()) {
                fdFlags |= FontDescriptorFlags.FLAGS_SYMBOLIC;
            } else {
                fdFlags |= FontDescriptorFlags.FLAGS_ABOBEROMAN;
            }
            if (post.isFixedPitch()) {
                fdFlags |= FontDescriptorFlags.FLAGS_FIXEDWIDTH;
            }
            // Any nonzero italic angle from the post table, such as -12.0, sets the italic flag.
            if (post.italicAngle != 0) {
                fdFlags |= FontDescriptorFlags.FLAGS_ITALIC;
            }
            if (pclt != null && pclt.hasSerifs()) {
                fdFlags |= FontDescriptorFlags.FLAGS_SERIF;
            }
            fd.setFlags(fdFlags);
            fd.setStemV(0); // Just guessing
            return pf;
        }
    }
}
