/*
 * Groups a font's kerning subtables with their declared count.
 */
namespace ibex4.fonts.truetype.tables
{
    internal class KerningTable
    {
        public int nTables;
        public KerningSubTable[] subTables;
    }
}
