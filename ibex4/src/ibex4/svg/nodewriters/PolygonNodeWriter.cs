using ibex4.svg.nodes;

namespace ibex4.svg.nodewriters
{
	/// <summary>
	/// A polygon is a polyline whose last point is joined back to its first point.
	/// </summary>
	internal class PolygonNodeWriter : PolylineNodeWriter
	{
		/// <summary>
		/// polygon node uses this function to overwride this virtual
		/// function to close the polygon shape
		/// </summary>
		/// <returns></returns>
		protected override bool getClosePath() { return true; }
	}
}
