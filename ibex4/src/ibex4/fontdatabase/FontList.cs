
namespace ibex4.fontdatabase
{
    /// <summary>
    /// The four style variants of one family; any of them may be null when the family lacks that
    /// style.
    /// </summary>
    internal class FontList
    {
        public FontDatabaseEntry roman;
        public FontDatabaseEntry bold;
        public FontDatabaseEntry italic;
        public FontDatabaseEntry bolditalic;
        // The fake-bold fallback last stored in bolditalic; it counts only while bolditalic holds it.
        public FontDatabaseEntry fakebolditalic;
    }
}
