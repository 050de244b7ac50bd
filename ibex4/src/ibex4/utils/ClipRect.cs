namespace ibex4.utils
{
	/// <summary>
	/// Summary description for ClipRect.
	/// </summary>
	class ClipRect
	{
		/// <summary>
		/// Sizes are given as inline and block progression dimensions rather than width and height.
		/// </summary>
		public int left,top,inline_progression_dimension,block_progression_dimension;
    }
}
