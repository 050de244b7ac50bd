/*
 * Gathers the fonts needed by a set of renderable objects into one map. It asks each object that
 * implements IEnumerateUsedFonts to add its fonts into the shared _fonts map, alongside any fonts
 * added directly. The collected keys can then be turned into a font dictionary through
 * FontDictionaryFactory, or each font can be resolved to a physical font and added to the catalog.
 */
using System.Collections;
using ibex4.collections;
using ibex4.interfaces;
using ibex4.renderer;
using ibex4.destinations.pdf;
using ibex4.destinations.pdf.primitives;

namespace ibex4.logical
{
    class UsedFontCollection
    {
        
        /// <summary>
        /// Keyed by the font object itself, with the same object stored as the value.
        /// </summary>
        private GenericMap _fonts = new GenericMap();

        public void addFontsUsedByObjects(RenderingContext rc, ListOfWritables writables)
        {
            if (writables == null || writables.Count == 0)
                return;

            foreach (object item in writables)
            {
                this.addFontsUsedByObject(rc, item);
            }
        }

        public void addFontsUsedByObject(RenderingContext rc, object obj)
        {
            if (obj == null)
                return;
            // Objects that do not implement IEnumerateUsedFonts are skipped without error.
            if (obj is IEnumerateUsedFonts)
            {
                IEnumerateUsedFonts e = (IEnumerateUsedFonts)obj;
              
                e.getFonts(rc, _fonts);
                
            }
        }

        public bool isEmpty()
        {
            return _fonts.Count == 0;
        }

        /// <summary>
        /// Only the keys are passed on, in the map's enumeration order, to build the dictionary.
        /// </summary>
        public PrimitiveDictionary makeDictionary(RenderingContext rc)
        {
            GenericList fonts = new GenericList();
            foreach (DictionaryEntry e in _fonts)
            {
                fonts.push_back(e.Key);
            }
            return FontDictionaryFactory.make(fonts, rc);
        }

        /// <summary>
        /// Every value is cast to ILogicalFont. An entry added through the ILogicalFontRO overload
        /// must also implement ILogicalFont, or this cast throws InvalidCastException.
        /// </summary>
        public void writeUnwrittenFontsToObjectList(RenderingContext rc)
        {
            foreach (DictionaryEntry e in _fonts)
            {
                ILogicalFont logical = (ILogicalFont)e.Value;
                RenderingContext irc = (RenderingContext)rc;
                IPhysicalFont physical = irc.getPhysicalFontFromLogicalFont(rc, (ILogicalFontRO)logical);
                rc.getCatalog().addFont(physical);
            }
        }

        public int size()
        {
            return _fonts.Count;
        }

        public void addFont(ILogicalFont f)
        {
            _fonts[f] = f;
        }

        public void addFont(ILogicalFontRO f)
        {
            _fonts[f] = f;
        }
        public GenericMap getMap()
        {
            return _fonts;
        }
    }
}
