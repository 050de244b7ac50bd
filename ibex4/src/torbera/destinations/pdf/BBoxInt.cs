/*
 * Integer version of the float rectangle, with the same width, height, origin-shift and
 * scale-by-1000 operations done in int arithmetic.
 */
using torbera.logging;

namespace torbera.destinations.pdf
{
	/// <summary>
	/// BBox in millipoints and note that bottom left is zero,zero
	/// </summary>
	struct	BBoxInt
	{
		public	int	llx, lly,
			urx, ury;
		
		public int getWidth()
		{
			int w;
			w = urx - llx;
			return w;
		}

		public int getHeight()
		{
			int returnValue =System.Math.Abs (ury-lly);
			return returnValue;
		}

		public BBoxInt normalised()
		{
			BBoxInt ret = this;
			ret.urx = ret.urx-ret.llx;
			ret.llx = 0;
			ret.lly = ret.lly-ret.ury;
			ret.ury = 0;

			return ret;
		}
		
		public void round (int decimals)
		{
			// The outer Round settles double error before the int cast, which truncates and could
			// drop a product just below a whole number one too low. Example: 12345 with decimals 1
			// gives 12.3 and then 12300.
			urx = (int)System.Math.Round(System.Math.Round((double)urx/1000, decimals)*1000);
			llx = (int)System.Math.Round(System.Math.Round((double)llx/1000, decimals)*1000);
			lly = (int)System.Math.Round(System.Math.Round((double)lly/1000, decimals)*1000);
			ury = (int)System.Math.Round(System.Math.Round((double)ury/1000, decimals)*1000);
		}

		public BBoxInt fromMos()
		{
			BBoxInt ret = this;
			
			// Integer division truncates toward zero, so 12999 becomes 12 and -1500 becomes -1.
			ret.urx = ret.urx/1000;
			ret.llx = ret.llx/1000;
			ret.lly = ret.lly/1000;
			ret.ury = ret.ury/1000;
			
			return ret;

		}
	}
}
