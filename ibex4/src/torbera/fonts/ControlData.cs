namespace torbera.fonts
{
	/**
	 * This class is used for keeping hold of informaion stored in the
	 * text block about what control structures are in the text block.
	 *
	 * These are described in the font metrics which are stored on
	 * a second pass through our data.
	 */
	internal class ControlData
	{
		/// <summary>
		/// -1 means no first character has been recorded yet.
		/// </summary>
		public int firstChar = -1;
		public int lastChar  = 0;
	}
}
