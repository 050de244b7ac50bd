/*
 * Holds the x-height, cap height and serif style values from a TrueType PCLT table.
 */
namespace ibex4.fonts.truetype.tables
{
    internal class PCLTTable
    {
        public int xHeight;
        public int capHeight;
        public byte serifStyle;

        public bool hasSerifs()
        {
            // Only the top two bits of the style byte remain after the shift; for example 0x80
            // becomes 2, which passes the test and reports serifs.
            int seriffy = serifStyle >> 6;
            if ((seriffy & 0x02) != 0)
            {
                //serifs
                return true;
            }
            return false;
        }
    }
}
