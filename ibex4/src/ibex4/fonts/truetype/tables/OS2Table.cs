/*
 * Holds selected values read from a TrueType OS/2 table, including whether the font may be
 * embedded.
 */
using ibex4.exceptions;
namespace ibex4.fonts.truetype.tables
{
	internal class OS2Table
	{
		public bool embeddable;
        public int yStrikeoutSize;
        public int yStrikeoutPosition;
        public int ySuperscriptYOffset;
        public int ySubscriptYOffset;
	}
}
