namespace ibex4.destinations.pdf {
    using ibex4.destinations.pdf.primitives;
    using ibex4.renderer;

    class FontDictionaryFactory {
        /**
         * Make a font dictionary and add the used fonts.
         * 
         * It is conceivable that a font is used, but not supported. That can happen with the
         * standard fonts. 
         * 
         * It is possible that a font is used that as never been processed by any font creator.
         * This can happen if, for instance, a string in those fonts is created by the id attribute of
         * XML. We intercept that here so that the font that is created as a surrogate can be added to the page.
         * @param usedFonts
         * @return a PrimitiveDictionary, empty if no fonts are used.
         */
        public static PrimitiveDictionary make(collections.GenericList usedFonts, RenderingContext rc) {
            var result = new PrimitiveDictionary();
            if (usedFonts == null || usedFonts.Count == 0) {
                return result;
            }
            foreach (interfaces.ILogicalFont font in usedFonts) {
                RenderingContext c = rc;
                // The physical font is looked up through the context for every used font, so a
                // font never seen by a font creator still gets a surrogate that can be referenced
                // from the page.
                interfaces.IPhysicalFont pf = c.getPhysicalFontFromLogicalFont(rc, (interfaces.ILogicalFontRO)font);
                // Zero means no object number has been assigned yet; the first page to use the
                // font assigns one and later pages reuse it.
                if (pf.getNumber() == 0) {
                    pf.setNumber(rc.getNext());
                }

                // Entries are keyed by the font's unique name, so a font listed twice yields one
                // entry.
                result.addEntry(new Name(pf.getUniqueName()),
                    new IndirectReference((interfaces.IHasReference)pf));
            }
            return result;
        }
    }
}
