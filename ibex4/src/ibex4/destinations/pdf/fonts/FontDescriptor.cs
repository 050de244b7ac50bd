/*
 * Builds a font descriptor dictionary whose Type entry is added at construction and whose metric
 * entries are each added through addEntry by a setter. render assigns object numbers from the
 * rendering context when they are still 0. When the settings ask for TrueType embedding, it links
 * the embedded font file by indirect reference. It returns the descriptor, followed by the file,
 * as rendered objects. setFontFile must be called before render for the file to be linked and
 * emitted.
 */
using ibex4.collections;
using ibex4.renderer;
using ibex4.destinations.pdf.primitives;

namespace ibex4.destinations.pdf.fonts
{
	class FontDescriptor : PDFDictionary
	{
        EmbeddedFontFile _embeddedFile;

        /// <summary>
        /// Number 0 stands for not yet assigned; render then takes a fresh number from the
        /// rendering context.
        /// </summary>
        public FontDescriptor()
            : base(0)
        {
            this.addEntry(Names.TYPE, Names.FONTDESCRIPTOR);
        }

        public FontDescriptor(int _number)
            : base(_number)
        {
            this.addEntry(Names.TYPE, Names.FONTDESCRIPTOR);
        }

        public void setAscent(int n)
        {
            addEntry(new Name("Ascent"), new PrimitiveInteger(n));
        }

        public void setDescent(int n)
        {
            addEntry(Names.DESCENT, new PrimitiveInteger(n));
        }

        /// <summary>
        /// A null name is replaced by the Name "unknown", so this call always adds a FontName
        /// entry.
        /// </summary>
        public void setFontName(Name s)
        {
            if (s == null)
            {
                s = new Name("unknown");
            }
            addEntry(Names.FONTNAME, s);
        }

        public void setCapHeight(int n)
        {
            addEntry(Names.CAPHEIGHT, new PrimitiveInteger(n));
        }

        public void setBBox(int[] values)
        {
            addEntry(Names.NAME_FONTBBOX, new PrimitiveArrayOfInts(values));
        }

        public void setItalicAngle(float d)
        {
            addEntry(Names.NAME_ITALICANGLE, new PrimitiveInteger(d));
        }

        public void setFlags(int n)
        {
            addEntry(Names.FLAGS, new PrimitiveInteger(n));
        }

        public void setStemV(int n)
        {
            addEntry(Names.NAME_STEMV, new PrimitiveInteger(n));
        }

        public void setFontFile(EmbeddedFontFile file)
        {
            _embeddedFile = file;
        }

        /// <summary>
        /// Returns one or two objects: the descriptor, then the embedded file, but the file only
        /// when embedding is on and a file was set. The file gets its number before the reference
        /// entry is added, so the reference names a numbered object.
        /// </summary>
        public GenericList render(RenderingContext rc)
        {
            GenericList list = new GenericList();
            if (this.getNumber() == 0)
            {
                setNumber(rc.getNext());
            }
            if (rc.Settings.EmbedTrueTypeFonts)
            {
                if ((_embeddedFile != null) && (_embeddedFile.getNumber() == 0))
                {
                    _embeddedFile.setNumber(rc.getNext());
                }
                if (_embeddedFile != null)
                {
                    this.addEntry(_embeddedFile.getPDFNameKey(), new ibex4.destinations.pdf.primitives.IndirectReference(_embeddedFile));
                }
            }
            list.Add(new RenderedObject(rc, this));
            if (rc.Settings.EmbedTrueTypeFonts && (_embeddedFile != null))
            {
                list.Add(new RenderedObject(rc, _embeddedFile));
            }
            return list;
        }
	}
}
