/*
 * Holds one kerning subtable's header fields and its pairs as a flat int array, three ints per
 * pair, in the order given by the INDEX_ constants.
 */
using torbera.exceptions;

namespace torbera.fonts.truetype.tables
{
    ///<summary>
    ///the data for part of a true-type font's kerning table. 
    ///</summary>
    ///<remarks>
    ///  1.1
    ///</remarks>
    internal class KerningSubTable
    {
        public const int INDEX_GLYPH1 = 0;
        public const int INDEX_GLYPH2 = 1;
        public const int INDEX_ADJUSTMENT = 2;
        public int length;
        public int coverage;

        public int version;
        public int nPairs;
        public int[] data;

        public int getFormat()
        {
            // The format is coverage shifted right 8 bits, so 0x0001 gives 0 and 0x0201 gives 2;
            // any other result throws.
            int format = coverage >> 8;
            switch (format)
            {
                case (0):
                case (2):
                    return format;
            }

            throw new TORBERAException("font kerning table format must be 0 or 2");
        }


        public void allocateSpaceForPairs(int nAlloc)
        {
            data = new int[nAlloc * 3];
        }

    }
}
