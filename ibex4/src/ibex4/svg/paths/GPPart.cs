namespace ibex4.svg.paths
{
	/// <summary>
	/// a part of a graphics path that can report its bounding rectangle.
	/// </summary>
	abstract internal class GPPart
	{
		/// <summary>
		/// With first true the corners are overwritten; otherwise they are only widened.
		/// </summary>
		abstract public void getContainingRect(SvgPoint top_left, SvgPoint bottom_right, bool first);
	}
}
