/*
 * Holds one font known to the font database: its name, file names, registry name, style flags,
 * optional logical font, font type and index within a TrueType collection.
 */
using ibex4.constants;
using ibex4.interfaces;

namespace ibex4.fontdatabase
{
    internal class FontDatabaseEntry
    {
        public string name;

        public string filename;
        public string filename_pfm;
        public string name_in_registry;
        public bool bold;
        public bool italic_or_oblique;
        public ILogicalFont logical;
        public font_type type;
        public int truetype_collection_index;
    
        /// <summary>
        /// Leaves every field at its default: null, false or 0.
        /// </summary>
        public FontDatabaseEntry()
        {
        }

        public FontDatabaseEntry(font_type atype)
        {
            type = atype;
        }

        public FontDatabaseEntry(ILogicalFont logicalFont, font_type atype)
        {
            logical = logicalFont;
            type = atype;
        }
    }
}
