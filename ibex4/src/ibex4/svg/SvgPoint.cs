namespace ibex4.svg
{
	/// <summary>
	/// a point in svg user space. Callers change x and y in place, for example
	/// when a matrix transforms the point or a box is grown around it.
	/// </summary>
	internal class SvgPoint
	{
		public float x;
		public float y;

		public SvgPoint()
		{
		}

		public SvgPoint( float ax, float ay )
		{
			x = ax;
			y = ay;
		}
	}
}
