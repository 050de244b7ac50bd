/*
 * A circle path part that widens a bounding box shared by several parts. When first is set, it
 * overwrites the corners with its own enclosing square; otherwise it only grows them. A circle at
 * (5,5) with radius 2 gives corners (3,3) and (7,7).
 */
using System;

namespace ibex4.svg.paths
{
	internal class GPCircle : ibex4.svg.paths.GPPart
	{
		public float cx;
		public float cy;
		public float r;

		public GPCircle( float acx, float acy, float ar ) {
			cx = acx;
			cy = acy;
			r = ar;
		}

		override public void getContainingRect(SvgPoint top_left, SvgPoint bottom_right, Boolean first) 
		{
			if( first ) 
			{
				top_left.x = cx - r;
				top_left.y = cy - r;
				bottom_right.x = cx + r;
				bottom_right.y = cy + r;
				return;
			}
			
			top_left.x = System.Math.Min(top_left.x, cx - r);
			top_left.y = System.Math.Min(top_left.y, cy - r);
			bottom_right.x = System.Math.Max(bottom_right.x, cx + r);
			bottom_right.y = System.Math.Max(bottom_right.y, cy + r);			
		}
	} // end class GPCircle
} // end namespace
