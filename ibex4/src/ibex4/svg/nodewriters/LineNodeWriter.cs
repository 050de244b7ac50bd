/*
 * Turns an svg:line node into an open two-point path from (x1,y1) to (x2,y2), which
 * NodeWriter.write_body strokes but never fills.
 */
using ibex4.svg.nodes;
using ibex4.svg.paths;
using ibex4.svg.brushes;

namespace ibex4.svg.nodewriters
{
	/// <summary>
	/// for a svg:line node
	/// </summary>
	internal class LineNodeWriter : NodeWriter
	{
		public override IbexGraphicsPath getGraphicsPath(ibex4.renderer.RenderingContext rc, Node node)
		{
			IbexGraphicsPath path = new IbexGraphicsPath();

			float x1 = node.getX1();
			float x2 = node.getX2();
			float y1 = node.getY1();
			float y2 = node.getY2();

			path.moveTo(x1, y1, false);
			path.lineTo(x2, y2, false);
			
			return path;
		}
	}
}
