namespace ibex4.destinations.pdf
{
	using ibex4.logical;
	using ibex4.renderer;
	using ibex4.utils;

	/// <summary>
	/// Sets a rectangular clip and pushes a graphics state that a later PDFClippingRectPop must
	/// pop.
	/// </summary>
	class PDFClippingRectPush : GraphicObject
	{
		private bool _invert;
		private ClipRect _clip_rect = new ClipRect();

		/**
			Constructor
			
			The clipping path is the rectangle created by offset_start_edge,
			offset_before_edge, offset_start_edge+inline_p_d, offset_before_edge+block_p_d.

			If the element clipped has a transform, its top left and bottom right corners
			are transformed when the path is written, and the clip rectangle is rebuilt
			from them; invert flips the sign of the bottom edge before it is transformed.
		*/
		public PDFClippingRectPush(int offset_start_edge, int offset_before_edge,
			int inline_p_d, int block_p_d, bool invert)
		{
			_clip_rect.left = offset_start_edge;
			_clip_rect.inline_progression_dimension = inline_p_d;
			_clip_rect.top = offset_before_edge;
			_clip_rect.block_progression_dimension = block_p_d;
			_invert = invert;
		}

		public override void writeAsPDF(RenderingContext rc, TextState pts)
		{
			int inverter;
			XY clip_top_left;
			XY clip_bottom_right;
			ClipRect clip_rect = _clip_rect;

			// We need to transcribe the clipping rectangle's coordinates from its element's region's coordinate
			// system into the reference area's (relatively) arbitrary coordinate system.
			if (_transform != null)
			{
				// The bottom edge as a y value in the flipped coordinates; for example top 1000
				// and height 500 give -1500, or 1500 when inverted.
				inverter = -_clip_rect.top - _clip_rect.block_progression_dimension;

				if (_invert)
				{
					inverter *= -1;
				}

				// The y values are negated because the transform works with y increasing upwards.
				clip_top_left = new XY(_clip_rect.left, -_clip_rect.top);
				clip_bottom_right = new XY(_clip_rect.left + _clip_rect.inline_progression_dimension, inverter);

				_transform.transformPoint(clip_top_left);
				_transform.transformPoint(clip_bottom_right);

				// The transformed corners are written into a new rectangle; the stored one is kept.
				clip_rect = new ClipRect();
				clip_rect.left = clip_top_left.ax;
				clip_rect.top = clip_top_left.ay;
				clip_rect.inline_progression_dimension =
					clip_bottom_right.ax - clip_top_left.ax;
				// The top y is minus the bottom y, so the height stays positive while the
				// transform keeps the y axis upwards.
				clip_rect.block_progression_dimension =
					clip_top_left.ay - clip_bottom_right.ay;
			}

			ClippingPath cp = new ClippingPath(rc);

			// The clip path does not push a state itself; the explicit push just below provides
			// the one that the pop removes.
			cp.dontPushGraphicsState().rect(clip_rect.left,
				clip_rect.top, clip_rect.inline_progression_dimension,
				clip_rect.block_progression_dimension).clip();

			pts.pushGraphicsState(rc);
			pts.renderGraphicsPath(rc, cp, null);
		}
	}
}
