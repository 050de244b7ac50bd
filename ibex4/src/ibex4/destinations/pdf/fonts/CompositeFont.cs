/*
 * Builds the PDF dictionary for a composite font whose glyph work is delegated to a CIDFontType2
 * descendant. The descendant translates letters, subsets against the font file given to setTTFFile
 * and supplies the mappings for a ToUnicode CMap. The constructor fixes the Type, Subtype and
 * Encoding entries, and render adds the rest. In render, one CMapName is filled by the descendant
 * and then used for the CMap content, and object numbers are assigned before the references to
 * this font and the CMap are built. render returns the CMap, then the descendant's objects, then
 * this font.
 */
using ibex4.collections;
using ibex4.destinations.pdf.primitives;
using ibex4.fonts;
using ibex4.formattingobjects.inline;
using ibex4.interfaces;
using ibex4.renderer;
using ibex4.utils.helpers;
using System;

namespace ibex4.destinations.pdf.fonts
{


    class CompositeFont : KernedFont, IWriteableAsPDF, IUnicodeFont
    {
        private CIDFontType2 _descendant;
        CMapName _cmapname;
        private ToUnicodeCMap _toUnicodeCMap;

        private TTFileInMemory _source;

        public CIDFontType2 getDescendant()
        {
            return _descendant;
        }

        public CompositeFont(RenderingContext rc, LogicalCompositeFont based)
            : base(based)
        {
            _descendant = new CIDFontType2(based.getDescendant());

            _cmapname = new CMapName();
            _cmapname._supplement = 0;


            _toUnicodeCMap = new ToUnicodeCMap();

            addEntry(Names.TYPE, Names.FONT);
            addEntry(Names.SUBTYPE, Names.TYPE0);
            // Encoding is fixed here in the constructor, unlike the NAME and BASEFONT entries,
            // which render adds each time it runs.
            this.addEntry(Names.ENCODING, Names.IDENTITYH);
        }

        public void setTTFFile(TTFileInMemory file)
        {
            // Both this font and its descendant keep the file, and subset later passes the stored
            // file to the descendant.
            _source = file;
            _descendant.setTTFFile(file);
        }

        public override GenericList render(RenderingContext rc)
        {

            GenericList result = new GenericList();


         addEntry(Names.NAME, new Name(this.getUniqueName()));

            string baseFont = _descendant.getBaseFont();
            addEntry(Names.NAME_BASEFONT, new Name(baseFont));


            _descendant.updateCmapName(rc, _cmapname);

            this.setNumberIfZero(rc.getObjectNumberer());
            _toUnicodeCMap.setNumberIfZero(rc.getObjectNumberer());

            _toUnicodeCMap.createContent(rc, _descendant.getMappings(), _cmapname);

            addEntry(Names.TOUNICODE, new IndirectReference(_toUnicodeCMap));
            PrimitiveArrayExpandable pae = new PrimitiveArrayExpandable();
            pae.add(new IndirectReference(_descendant));
            addEntry(Names.DESCENDANTFONTS, pae);

            result.Add(new RenderedObject(rc, _toUnicodeCMap));

            ListHelper.addAll(result,_descendant.render(rc));

            result.Add(new RenderedObject(rc, this));


            return result;
        }

        public override String getBaseFont()
        {
            return _descendant.getBaseFont();
        }

        /// <summary>
        /// Returns the descendant's int for the letter; no mapping is done at this level.
        /// </summary>
        public int translate(Letter letter)
        {
            return _descendant.translate(letter);
        }

        public void subset(ObjectNumberer on)
        {
            _descendant.subset(on,_source);
        }


        public TTFileInMemory getSource()
        {
            return _source;
        }
    }
}
