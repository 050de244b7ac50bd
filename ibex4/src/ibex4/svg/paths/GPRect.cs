/*
 * A rectangle path part that reports its bounds into corner points shared across parts. The first
 * call sets the corners, and later calls only grow them. For example, x 1, y 2, width 3, height 4
 * gives corners (1,2) and (4,6).
 */
using System;

namespace ibex4.svg.paths
{
	internal class GPRect : ibex4.svg.paths.GPPart
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public GPRect( float ax, float ay, float awidth, float aheight ) {
			x = ax;
			y = ay;
			width = awidth;
			height = aheight;
		}

		override public void getContainingRect(SvgPoint top_left, SvgPoint bottom_right, Boolean first) 
		{
			if( first ) 
			{
				top_left.x = x;
				top_left.y = y;
				bottom_right.x = x + width;
				bottom_right.y = y + height;
				return;
			}
			
			top_left.x = System.Math.Min(top_left.x, x);
			top_left.y = System.Math.Min(top_left.y, y);
			bottom_right.x = System.Math.Max(bottom_right.x, x+width);
			bottom_right.y = System.Math.Max(bottom_right.y, y+height);			
		}
	} // end class GPRect
} // end namespace
