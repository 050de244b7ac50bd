using ibex4.svg.nodes;
using ibex4.svg.paths;

namespace ibex4.svg.nodewriters
{
	/// <summary>
	/// for a svg:circle node we simply write the attributes as a path and pass 
	/// to the caller
	/// </summary>
	internal class CircleNodeWriter : NodeWriter
	{
		public override IbexGraphicsPath getGraphicsPath(ibex4.renderer.RenderingContext rc, Node node)
		{
			IbexGraphicsPath path = new IbexGraphicsPath();

			// The circle is centred at cx,cy and uses the radius from r.
			path.circle(node.getCX(), node.getCY(), node.getR().getFloat());

			return path;
		}
	}
}
