namespace ibex4.utils
{
	/// <summary>
	/// Summary description for CRect.
	/// </summary>
	public class CRect
	{
		public int top;
		public int left;
		public int bottom;
		public int right;
	}
}
