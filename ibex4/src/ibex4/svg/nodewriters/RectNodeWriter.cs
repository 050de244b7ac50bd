/*
 * Builds the outline of an svg:rect as one closed path of four straight edges joined by four cubic
 * corner curves, using control points from Bezier.calculateControlPoints; NodeWriter.write_body
 * then fills and strokes it.
 */
using ibex4.svg.nodes;
using ibex4.svg.paths;
using ibex4.utils.curves;

namespace ibex4.svg.nodewriters
{
	/// <summary>
	/// for a svg:rect node
	/// </summary>
	internal class RectNodeWriter : NodeWriter
	{
		public override IbexGraphicsPath getGraphicsPath(ibex4.renderer.RenderingContext rc, Node node)
		{
			IbexGraphicsPath path = new IbexGraphicsPath();

			float x = node.getX();
			float y = node.getY();
			float r_x = node.getRX();
			float r_y = node.getRY();
			float width = node.getWidth();
			float height = node.getHeight();

			// Each corner is set by two tangent points inset by rx along x and ry along y, e.g.
			// x=0, y=0, width=100, rx=10, ry=5 gives a top-right corner from (90,0) to (100,5);
			// only r_x is passed as the curve radius.
			SvgPoint p1 = new SvgPoint((x + width - r_x), (y));
			SvgPoint p2 = new SvgPoint((x + width), (y + r_y));
			BezierResultF result1 = Bezier.calculateControlPoints(false, p1, p2, r_x);

			SvgPoint p3 = new SvgPoint((x + width), (y + height - r_y));
			SvgPoint p4 = new SvgPoint((x + width - r_x), (y + height));
			BezierResultF result2 = Bezier.calculateControlPoints(true, p3, p4, r_x);

			SvgPoint p5 = new SvgPoint((x + r_x), (y + height));
			SvgPoint p6 = new SvgPoint((x), (y + height - r_y));
			BezierResultF result3 = Bezier.calculateControlPoints(false, p5, p6, r_x);

			SvgPoint p7 = new SvgPoint((x), (y + r_y));
			SvgPoint p8 = new SvgPoint((x + r_x), (y));
			BezierResultF result4 = Bezier.calculateControlPoints(true, p7, p8, r_x);

			// Each curveToCubic ends exactly where the next edge starts, so edges and corners join
			// without gaps and the last curve returns to the starting point (x+rx, y).
			path.moveTo((x + r_x), (y)) //top
				.lineTo((x + width - r_x), (y))
				.curveToCubic(new SvgPoint((x + width), (y + r_y)), result1.control1, result1.control2) //top-right

				.lineTo((x + width), (y + height - r_y)) // right
				.curveToCubic(new SvgPoint((x + width - r_x), (y + height)), result2.control1, result2.control2) // bottom right

				.lineTo((x + r_x), (y + height)) //bottom
				.curveToCubic(new SvgPoint((x), (y + height - r_y)), result3.control1, result3.control2) //bottom left

				.lineTo((x), (y + r_y)) // left
				.curveToCubic(new SvgPoint((x + r_x), (y)), result4.control1, result4.control2) //top left
				.closePath();

			return path;
		}
	}
}
