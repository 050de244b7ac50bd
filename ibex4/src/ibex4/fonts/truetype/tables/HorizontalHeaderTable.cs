/*
 * Plain holder for TrueType horizontal header metrics; every field is public and starts at zero
 * until it is assigned.
 */
namespace ibex4.fonts.truetype.tables
{
	class HorizontalHeaderTable {
	
		public short ascender					= 0;
		public short descender					= 0;
		public int lineGap					= 0;
		public int advanceWidthMax			= 0;
		public int minLeftSideBearing		= 0;
		public int minRightSideBearing		= 0;
		public int xMaxExtent				= 0;
		public int numberOfHMetrics			= 0;	//	uint16
	}
}
