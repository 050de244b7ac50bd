namespace torbera.fonts.truetype.tables
{
	/// <summary>
	/// Horizontal header values; numberOfHMetrics holds an unsigned 16-bit count, so it is stored
	/// in an int.
	/// </summary>
	class HorizontalHeaderTable {
	
		public short ascender					= 0;
		public short descender					= 0;
		public int numberOfHMetrics			= 0;	//	uint16
	}
}
