/*
 * Computes the two corner points of a placed box and applies the transform to them once, in the
 * constructor, for Annotation's bounding box. y is negated so that offsets measured down the page
 * become smaller y values.
 */
using ibex4.collections;
using ibex4.logical;

namespace ibex4.destinations.pdf
{
	internal class TransformedPlacementRecord
	{
		private int _local_space_offset_start;
		private int _local_space_offset_before;
		private int _width;
		private int _height;
		private float _font_size;

		private XY _top_left;
		private XY _bottom_right;

		public TransformedPlacementRecord (int local_space_offset_start,
		                                   int local_space_offset_before,
		                                   float font_size,
		                                   int width,
		                                   int height,
		                                   Transform word_transform)
		{
			_local_space_offset_start = local_space_offset_start;
			_local_space_offset_before = local_space_offset_before;
			_font_size = font_size;
			_width = width;
			_height = height;
			// Example: with start 1000, before 2000, width 5000 and height 12000, the corners are
			// (1000,-2000) and (6000,-14000).
			_top_left = new XY (_local_space_offset_start, -_local_space_offset_before);
			_bottom_right = new XY (_local_space_offset_start + _width, -_local_space_offset_before - _height);
			// With no transform, the corners stay in local coordinates.
			if (word_transform != null) {
				word_transform.transformPoint(_top_left);
				word_transform.transformPoint(_bottom_right);
			}
		}
		public XY getTopLeft ()
		{
			return _top_left;
		}
		public XY getBottomRight ()
		{
			return _bottom_right;
		}
	}
}
