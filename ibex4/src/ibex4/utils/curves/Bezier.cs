/*
 * Computes the two control points of a cubic Bezier curve that draws a rounded corner between two
 * points, in integer or float coordinates. The start and end points are swapped for
 * counter-clockwise corners, and the resulting control points are swapped back to match.
 */
using System;
using ibex4.logical;
using ibex4.svg;

namespace ibex4.utils.curves
{

	/// <summary>
	/// The two control points of a bezier curve.
	/// </summary>
	class BezierResult
	{
		/// <summary>
		/// The two control points, written by calculateControlPoints.
		/// </summary>
		public XY control1 = new XY();
		public XY control2 = new XY();
	}

	/// <summary>
	/// The two control points of a bezier curve, in floating point.
	/// </summary>
	class BezierResultF
	{
		public SvgPoint control1 = new SvgPoint();
		public SvgPoint control2 = new SvgPoint();
	}

	/// <summary>
	/// Only static methods. The private constructor prevents instances.
	/// </summary>
	class Bezier 
	{


		private Bezier() {
				
		}

		/// <summary>
		/// The result is cut to int, so fractions are lost. For example, clockwise from (0,0) to
		/// (100,100) with radius 100 gives control1 (0,55) and control2 (44,100).
		/// </summary>
		public static BezierResult calculateControlPoints(bool clockwise, XY start, XY end, int radius)
		{
			BezierResult result = new BezierResult();
			double x1 = start.ax; double y1 = start.ay; double x2 = end.ax; double y2 = end.ay;

			// Counter-clockwise corners are computed as clockwise from end to start.
			if(!clockwise) {
				x1 = end.ax; y1 = end.ay; x2 = start.ax; y2 = start.ay;
			}
			double cx1 = x1, cy2 = y2;
			double cx = cx1, cy = cy2, tempcx;
			double distance = radius;

			double sqrt = Math.Sqrt(2.0);
			// The factor (4√2−7)/3 is about −0.448, so the offset is about −0.448 times the
			// radius.
			tempcx = (distance * ((4 * sqrt) - 7))/3; 
			cx = tempcx + x1;
			double maxx = Math.Max(x1, x2);
			double minx = Math.Min(x1, x2);
			// If the offset leaves the x range of the two points, its sign is flipped. In the
			// example, −44.8 becomes 44.8.
			if(!(minx <= cx && cx <= maxx)) {
				cx = -tempcx + x1;
			}
			// The factor 4(√2−1)/3 is about 0.552 of the radius, the usual factor for
			// approximating a quarter circle.
			double tempradius = (4 * distance * (sqrt - 1))/3;
			cy = tempradius + y1;
			double maxy = Math.Max(y1, y2);
			double miny = Math.Min(y1, y2);
			if(!(miny <= cy && cy <= maxy)) {
				cy = -tempradius + y1;
			}

			result.control1 = new XY();
			result.control2 = new XY();

			if(clockwise) {
				result.control1.ax = (int)cx1;
				result.control1.ay = (int)cy;
				result.control2.ax = (int)cx;
				result.control2.ay = (int)cy2;
			} else {
				result.control2.ax = (int)cx1;
				result.control2.ay = (int)cy;
				result.control1.ax = (int)cx;
				result.control1.ay = (int)cy2;
			}

			return result;
		}


		/// <summary>
		/// Same calculation in float coordinates, with no rounding of the results.
		/// </summary>
		public static BezierResultF calculateControlPoints(bool clockwise, SvgPoint start, SvgPoint end, float radius)
		{
			BezierResultF result = new BezierResultF();
			float x1 = start.x; float y1 = start.y; float x2 = end.x; float y2 = end.y;

			if (!clockwise)
			{
				x1 = end.x; y1 = end.y; x2 = start.x; y2 = start.y;
			}
			float cx1 = x1, cy2 = y2;
			float cx = cx1, cy = cy2, tempcx;
			float distance = radius;

			double sqrt = Math.Sqrt(2.0);
			tempcx = (float)(distance * ((4 * sqrt) - 7)) / 3;
			cx = tempcx + x1;
			float maxx = Math.Max(x1, x2);
			float minx = Math.Min(x1, x2);
			if (!(minx <= cx && cx <= maxx))
			{
				cx = -tempcx + x1;
			}
			float tempradius = (float)(4 * distance * (sqrt - 1)) / 3;
			cy = tempradius + y1;
			float maxy = Math.Max(y1, y2);
			float miny = Math.Min(y1, y2);
			if (!(miny <= cy && cy <= maxy))
			{
				cy = -tempradius + y1;
			}

			result.control1 = new SvgPoint();
			result.control2 = new SvgPoint();

			if (clockwise)
			{
				result.control1.x = cx1;
				result.control1.y = cy;
				result.control2.x = cx;
				result.control2.y = cy2;
			}
			else
			{
				result.control2.x = cx1;
				result.control2.y = cy;
				result.control1.x = cx;
				result.control1.y = cy2;
			}

			return result;
		}
	}

	
}
