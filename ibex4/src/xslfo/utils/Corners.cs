namespace xslfo.utils
{
	/// <summary>
	/// Summary description for Corners.
	/// </summary>
	public class Corners
	{
		public CRect inner = new CRect();
		public CRect outer = new CRect();
	}
}
