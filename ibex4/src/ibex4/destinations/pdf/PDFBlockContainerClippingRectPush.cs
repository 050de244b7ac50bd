namespace ibex4.destinations.pdf
{
	using ibex4.logical;
	using ibex4.renderer;
	using ibex4.utils;

	/// <summary>
	/// Like PDFClippingRectPush without inversion; it always works on a copy, so each write starts
	/// from the same rectangle.
	/// </summary>
	class PDFBlockContainerClippingRectPush : GraphicObject
	{
		private ClipRect _clip_rect = new ClipRect();
		
		public PDFBlockContainerClippingRectPush(int offset_start_edge, int offset_before_edge,
			int inline_p_d, int block_p_d)
		{
			_clip_rect.left = offset_start_edge;
			_clip_rect.inline_progression_dimension = inline_p_d;
			_clip_rect.top = offset_before_edge;
			_clip_rect.block_progression_dimension = block_p_d;
		}
		
		// Works on a copy of the clip rectangle so the stored one is left untouched
		public override void writeAsPDF(RenderingContext rc, TextState pts)
		{
			
			int inverter;
			ClipRect cr = new ClipRect();

			cr.left = _clip_rect.left;
			cr.top = _clip_rect.top;
			cr.block_progression_dimension = _clip_rect.block_progression_dimension;
			cr.inline_progression_dimension = _clip_rect.inline_progression_dimension;
			// The bottom y in upward coordinates; for example top 200 and height 300 give -500.
			inverter = -cr.top - cr.block_progression_dimension;
			
			if (_transform != null)
			{
				Transform border_edge_transform = _transform;
				XY tl = new XY(cr.left, -cr.top);								// lhs, top
				XY br = new XY(cr.left + cr.inline_progression_dimension, inverter);
																				// rhs, bottom

				// Translate the points which make up the corners of the bounding rectangle...
				border_edge_transform.transformPoint(tl);
				border_edge_transform.transformPoint(br);

				// And reconstitute the clip rectangle to account for the translation
				cr.left = tl.ax;
				cr.top = tl.ay;
				cr.inline_progression_dimension = br.ax - tl.ax;
				// The height is the top minus the bottom, kept positive under transforms that
				// leave the y axis upwards.
				cr.block_progression_dimension = tl.ay - br.ay;
			}

			ClippingPath cp = new ClippingPath(rc);

			cp.dontPushGraphicsState().rect(cr.left,
				cr.top, cr.inline_progression_dimension,
				cr.block_progression_dimension).clip();
			// Pushes the state that PDFClippingRectPop later pops.
			pts.pushGraphicsState(rc);
			pts.renderGraphicsPath(rc, cp, null);
		}
	}
}
