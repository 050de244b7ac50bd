/*
 * Turns a loaded Type 1 font file into PDF objects: a font dictionary with default width,
 * character range, a widths array and a link to a font descriptor that carries the embedded font
 * data. The source font must be set through the two-argument constructor or setSourceFont before
 * render or nosubset is called, since both read it. Render returns the font object first, followed
 * by every object the descriptor renders.
 */
using System;
using ibex4.renderer;

using ibex4.destinations.pdf.primitives;
using ibex4.utils.helpers;
using ibex4.collections;
using ibex4.fonts;

using ibex4.destinations.pdf.fonts;

namespace ibex4.destinations.pdf.fonts
{
    internal class Type1Font : Type1FontBase
    {
        public Type1Font(LogicalFont logical)
            : base(logical)
        {
            _baseFont = logical.getBaseFont();
        }

        public Type1Font(LogicalFont logical, Type1FileInMemory fontFileInMemory)
            : base(logical)
        {
            _baseFont = logical.getBaseFont();
            _fontFileInMemory = fontFileInMemory;
        }

        string _baseFont;

        /// <summary>
        /// Stream object for the font program; render fills it with the source font's data and
        /// attaches it to the descriptor.
        /// </summary>
        EmbeddedType1FontFile _embedded = new EmbeddedType1FontFile();

        ibex4.fonts.Type1FileInMemory _fontFileInMemory;

        /// <summary>
        /// Written as the DW entry; the descriptor separately gets a MissingWidth of 1000.
        /// </summary>
        int _defaultWidth = 500;

        private FontDescriptor _descriptor = new FontDescriptor();

        public override String getBaseFont()
        {
            return _baseFont;
        }

        public void setSourceFont(Type1FileInMemory font)
        {
            _fontFileInMemory = font;
        }

        public FontDescriptor getDescriptor()
        {
            return _descriptor;
        }

        public override GenericList render(RenderingContext rc)
        {
            GenericList rv = new GenericList();
            FontDescriptor fd = getDescriptor();
            addEntry(Names.DW, new PrimitiveInteger(_defaultWidth));
            addEntry(Names.FIRSTCHAR, new PrimitiveInteger(_fontFileInMemory.getFirstChar()));
            addEntry(Names.LASTCHAR, new PrimitiveInteger(_fontFileInMemory.getLastChar()));
            // The font and its descriptor both get object numbers here, before the indirect
            // reference to the descriptor is built.
            setNumberIfZero(rc.getObjectNumberer());

            fd.setNumberIfZero(rc.getObjectNumberer());
            addEntry(Names.WIDTHS, makeWidthsObject());
            addEntry(Names.FONTDESCRIPTOR, new IndirectReference(getDescriptor()));
            fd.addEntry(new Name("MissingWidth"), new PrimitiveInteger(1000));
            fd.setFontName(new Name(getBaseFont()));
            _embedded.setData(_fontFileInMemory.getFontData());
            fd.setFontFile(_embedded);
            rv.Add(new RenderedObject(rc, this));
            // Descriptor objects follow the font object in the returned list.
            ListHelper.addAll(rv, fd.render(rc));
            return rv;
        }

        /// <summary>
        /// Builds one width per code from FirstChar to LastChar inclusive, reading the widths array
        /// from index zero; for FirstChar 32 and LastChar 34 it emits widths[0], widths[1] and
        /// widths[2], so the array needs at least LastChar minus FirstChar plus one entries.
        /// </summary>
        public PrimitiveArrayExpandable makeWidthsObject()
        {
            PrimitiveArrayExpandable pa = new PrimitiveArrayExpandable();
            int[] widths = _fontFileInMemory.getWidths();
            int firstChar = _fontFileInMemory.getFirstChar();
            for (int i = firstChar; i <= _fontFileInMemory.getLastChar(); i++)
            {
                pa.add(new PrimitiveInteger(widths[i - firstChar]));
            }
            return pa;
        }

        public void nosubset()
        {
            _embedded.nosubset(_fontFileInMemory);
        }
    }
}
