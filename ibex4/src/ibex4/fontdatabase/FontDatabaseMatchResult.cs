/*
 * Pairs a matched font database entry with a flag saying whether bold must be simulated.
 */
namespace ibex4.fontdatabase
{
    internal class FontDatabaseMatchResult
    {
        public bool useFakeBold;
        public FontDatabaseEntry entry;
    }
}
