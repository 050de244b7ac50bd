using ibex4.svg.nodes;
using ibex4.svg.paths;

namespace ibex4.svg.nodewriters
{
	/// <summary>
	/// for a svg:ellipse node.
	/// 
	/// svg:ellipse is simple as it is drawn with 2 radii and a center point.
	/// </summary>
	internal class EllipseNodeWriter : NodeWriter
	{
		public override IbexGraphicsPath getGraphicsPath(ibex4.renderer.RenderingContext rc, Node node)
		{
			IbexGraphicsPath path = new IbexGraphicsPath();

			// The ellipse is built around the origin and then moved to cx,cy by a pre-translate,
			// so its own coordinates stay centred.
			path.ellipse(0.0f, 0.0f, node.getRX(), node.getRY(), node.getCX(), node.getCY());

			path.setPreTranslate(node.getCX(), node.getCY());

			return path;
		}
	}
}
