using ibex4.collections;
using ibex4.logical;

namespace ibex4.destinations.pdf
{
	// Records where a word was placed, in local coordinates, together with the
	// transform in effect, so that an Annotation can calculate its bounding box.
	internal class PlacementRecord
	{
		protected int _local_space_start_offset;
		protected int _local_space_before_offset;
		protected int _width;
		protected int _height;
		protected float _cachedFontSize;
		protected Transform _transform;

		public PlacementRecord (int local_space_start_offset, // microPostScript dimensions
		                        int local_space_before_offset,
		                        float font_size,
		                        int width,
		                        int height,
		                        Transform transform)
		{
			_local_space_start_offset = local_space_start_offset;
			_local_space_before_offset = local_space_before_offset;
			_cachedFontSize = font_size;
			_width = width;
			_height = height;
			_transform = transform;
		}

		public Transform getTransform ()
		{
			return _transform; // might be null
		}

		public int getLocalSpaceStartOffset ()
		{
			return _local_space_start_offset;
		}

		public int getLocalSpaceBeforeOffset ()
		{
			return _local_space_before_offset;
		}

		/// <summary>
		/// Width and height are stored as int and returned as float, so the values are always
		/// whole. updatePlacementRecordsFromTransforms casts them back to int without loss.
		/// </summary>
		public float getSourceAreaWidthMps ()
		{
			return _width;
		}

		public float getSourceAreaHeightMps ()
		{
			return _height;
		}

		public float getCachedFontSize ()
		{
			return _cachedFontSize;
		}

		/// <summary>
		/// Always 0; no shift is recorded.
		/// </summary>
		public float getBaselineShift ()
		{
			return 0.0f;
		}
	}
}
