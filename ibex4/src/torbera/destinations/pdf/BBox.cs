/*
 * Holds a float rectangle by its lower-left and upper-right corners. Width, height, the origin
 * shift and scaling by 1000 all return values or struct copies, except round, which changes this
 * value in place.
 */
using torbera.logging;

namespace torbera.destinations.pdf
{
	/// <summary>
	/// BBox in millipoints and note that bottom left is zero,zero
	/// </summary>
	struct	BBox
	{
		public	float	llx, lly,
			urx, ury;
		
		public float getWidth()
		{
			float w;
			w = urx - llx;
			return w;
		}

		public float getHeight()
		{
			float returnValue =System.Math.Abs (ury-lly);
			return returnValue;
		}

		public BBox normalised()
		{
			BBox ret = this;
			ret.urx = ret.urx-ret.llx;
			ret.llx = 0;
			ret.lly = ret.lly-ret.ury;
			ret.ury = 0;

			return ret;
		}
		
		public void round (int decimals)
		{
			// Example with decimals 1: 12345.6 becomes 12.3456, rounds to 12.3 and scales back to
			// about 12300, with the usual float error.
			urx = (float)System.Math.Round(urx/1000f, decimals)*1000f;
			llx = (float)System.Math.Round(llx/1000f, decimals)*1000f;
			lly = (float)System.Math.Round(lly/1000f, decimals)*1000f;
			ury = (float)System.Math.Round(ury/1000f, decimals)*1000f;
		}

		public BBox fromMos()
		{
			BBox ret = this;
			
			ret.urx = ret.urx/1000f;
			ret.llx = ret.llx/1000f;
			ret.lly = ret.lly/1000f;
			ret.ury = ret.ury/1000f;
			
			return ret;

		}
	}
}
