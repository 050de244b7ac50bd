/*
 * Holds one ellipse segment of an SVG path: its centre, its width and height (used as half-extents
 * around the centre) and a pre-translation offset, and adds it to the path's bounding box.
 */
using System;

namespace ibex4.svg.paths {


	internal class GPEllipse : GPPart
	{
		//cx cy width height pre_translate_x pre_translate_y
		public float cx;
		public float cy;
		public float width;
		public float height;
		public float pre_translate_x;
		public float pre_translate_y;

		public GPEllipse(float acx, float acy, float awidth, float aheight, float apre_translate_x, float apre_translate_y)
		{
			cx = acx;
			cy = acy;
			width = awidth;
			height = aheight;
			pre_translate_x = apre_translate_x;
			pre_translate_y = apre_translate_y;
		}

		/// <summary>
		/// The box spans cx±width and cy±height, so cx=10 and width=4 give x from 6 to 14. The
		/// first call overwrites the box and later calls only widen it. The pre-translation is not
		/// applied here.
		/// </summary>
		public override void getContainingRect(SvgPoint top_left, SvgPoint bottom_right, bool first)
		{
			if (first)
			{
				top_left.x = cx - width;
				top_left.y = cy - height;
				bottom_right.x = cx + width;
				bottom_right.y = cy + height;
			}else
			{
				top_left.x = Math.Min(top_left.x, cx - width);
				top_left.y = Math.Min(top_left.y, cy - height);
				bottom_right.x = Math.Max(bottom_right.x, cx + width);
				bottom_right.y = Math.Max(bottom_right.y, cy + height);
			}
		}
	}
}
