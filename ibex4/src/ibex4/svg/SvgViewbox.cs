using ibex4.regularex;

namespace ibex4.svg
{
	/// <summary>
	/// the viewBox of an element: the user space rectangle min_x, min_y, width,
	/// height that is fitted into the viewport.
	/// </summary>
	internal class SvgViewbox
	{
		public float min_x;
		public float min_y;
		public float width;
		public float height;

		public SvgViewbox( float aminx, float aminy, float awidth, float aheight )
		{
			min_x = aminx;
			min_y = aminy;
			width = awidth;
			height = aheight;
		}

		/// <summary>
		/// Parses a viewBox attribute, four numbers separated by white space and/or
		/// commas, for example "0 0 100 50" or "0,0,100,50". Missing numbers stay 0.
		/// </summary>
		public SvgViewbox( string viewbox )
		{
			string[] parts = RegexWrapper.getTokens(viewbox);
			float[] values = new float[4];
			for (int i = 0; i < values.Length && i < parts.Length; i++)
			{
				values[i] = SvgRect.parseToFloat(parts[i]);
			}
			min_x = values[0];
			min_y = values[1];
			width = values[2];
			height = values[3];
		}

		/// <summary>
		/// A width or height of zero or less leaves nothing to fit, so no scaling is
		/// done for it.
		/// </summary>
		public bool getIsEmpty()
		{
			return width <= 0 || height <= 0;
		}
	}
}
