/*
 * Holds one kerning subtable read from a TrueType font: header values plus a flat int array of
 * kerning pairs, three ints per pair, addressed with the INDEX_ constants.
 */
using ibex4.exceptions;

namespace ibex4.fonts.truetype.tables
{
    internal class KerningSubTable
    {
        public const int INDEX_GLYPH1 = 0;
        public const int INDEX_GLYPH2 = 1;
        public const int INDEX_ADJUSTMENT = 2;

        public int length;
        public int coverage; // 4 4bit flags are held here, so use >> and bit0 != 0 to access
        public int version;
        public int nPairs;

        public int[] data;

        public int getFormat()
        {
            // The format sits in the high byte of coverage; for example coverage 0x0201 shifts to
            // 2, and any format other than 0 or 2 throws.
            int big = coverage >> 8;
            switch (big)
            {
                case 0:
                case 2:
                    return big;

                default:
                    throw new IbexException("font kerning table format must be 0 or 2");
            }
        }

        public void allocateSpaceForPairs(int nAlloc)
        {
            data = new int[nAlloc * 3];
        }
    }
}
