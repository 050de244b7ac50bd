/*
 * Holds the integer positions of the inner, middle and outer top, left, bottom and right edges,
 * and the radius of each of the four corners.
 */
namespace ibex4.utils
{
	/// <summary>
	/// Summary description for Corners.
	/// </summary>
	class Corners
	{
        public int inner_top, inner_left, inner_bottom, inner_right;
        public int outer_top, outer_left, outer_bottom, outer_right;
        public int middle_top, middle_left, middle_bottom, middle_right;

        public int radius_top_left, radius_top_right, radius_bottom_left, radius_bottom_right;
}
}
