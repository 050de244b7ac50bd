using ibex4.svg.paths;

namespace ibex4.svg
{
	/// <summary>
	/// represents either a straight line or an elliptical arc, with a maximum
	/// size of 180 degrees. Actually this isn't line at all, per se.
	/// </summary>
	internal class SvgSegment
	{
		public SvgPoint start;
		public SvgPoint end;

		/// <summary>
		/// The points are stored as given, with no checks.
		/// </summary>
		public SvgSegment( SvgPoint st, SvgPoint nd ) 
		{
			start = st;
			end = nd;
		}
	}
}
