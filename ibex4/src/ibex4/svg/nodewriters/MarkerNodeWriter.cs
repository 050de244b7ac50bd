using ibex4.svg.nodes;
using ibex4.svg.paths;

namespace ibex4.svg.nodewriters
{
	/// <summary>
	/// class for svg:marker element
	/// 
	/// a path is not required for this element.
	/// </summary>
	internal class MarkerNodeWriter : NodeWriter
	{
		public override IbexGraphicsPath getGraphicsPath(ibex4.renderer.RenderingContext rc, Node node)
		{
			// A marker draws only through paintMarker, so returning null here stops write_body
			// from filling or stroking it.
			return null;
		}
	}
}
