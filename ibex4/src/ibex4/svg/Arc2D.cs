namespace ibex4.svg
{
	/// <summary>
	/// an elliptical arc given by its bounding box, start angle and extent.
	/// </summary>
	internal class Arc2D 
	{
		public float x;
		public float y;
		public float width;
		public float height;

		// in degrees;
		public float angle_start_degrees;
		public float angle_extent_degrees;
		public arc_types type;

		/// <summary>
		/// Angles are in degrees. All values are stored without checks.
		/// </summary>
		public Arc2D(float ax, float ay, float aw, float ah, float astart, float aextent, arc_types atype) 
		{
			type = atype;
			x = ax;
			y = ay;
			width = aw;
			height = ah;

			angle_start_degrees = astart;
			angle_extent_degrees = aextent;
		}
	}
}
