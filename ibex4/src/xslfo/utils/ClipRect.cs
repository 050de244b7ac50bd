namespace xslfo.utils
{
	/**
	 * Class for recording the dimensions of an area that is to be clipped.
	 */
	public class ClipRect
	{
		public int left;
		public int top;
		public int width;
		public int height;
		
		/// <summary>
		/// False if any field is zero, so a rectangle at the origin also counts as invalid.
		/// </summary>
		public bool isValid()
		{
			return left != 0 &&
				top != 0 &&
				width != 0 &&
				height != 0;
		}
		/// <summary>
		/// Swaps width and height only; left and top are unchanged.
		/// </summary>
		public void rotate()
		{
			int temp = width;
			width = height;
			height = temp;
		}
	}
}
