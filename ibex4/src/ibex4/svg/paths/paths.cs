/*
 * Defines the part kinds a path stores: cubic curves, elliptic arcs, move and line points, a
 * shared close marker and text runs. Each one contributes to a bounding box through
 * getContainingRect, where first=true overwrites the box and false only widens it. Parts with a
 * definite end point expose it through IGetFinalPoint, which is used for marker placement. Close
 * and text parts leave the box unchanged.
 */
using System;

namespace ibex4.svg.paths {
	/// <summary>
	/// Stores the start point, the end point and two control points. The four-point constructor
	/// keeps the end point object by reference.
	/// </summary>
	internal class GPCurveTo : GPPoint, IGetFinalPoint {
		public float start_x;
		public float start_y;
		public SvgPoint end;
		public float x1;
		public float y1;
		public float x2;
		public float y2;

		public GPCurveTo(float astart_x, float astart_y, float aend_x, float aend_y, float ax1, float ay1, float ax2, float ay2) {
			start_x = astart_x;
			start_y = astart_y;
			end = new SvgPoint(aend_x, aend_y);
			x1 = ax1;
			y1 = ay1;
			x2 = ax2;
			y2 = ay2;
		}

		public GPCurveTo(SvgPoint astart, SvgPoint aend, SvgPoint control1, SvgPoint control2) {
			start_x = astart.x;
			start_y = astart.y;
			end = aend;
			x1 = control1.x;
			y1 = control1.y;
			x2 = control2.x;
			y2 = control2.y;
		}

		/// <summary>
		/// Only the two end points count, so start (0,0) and end (10,0) give a zero-height box
		/// whatever the control points are.
		/// </summary>
		public override void getContainingRect(SvgPoint top_left, SvgPoint bottom_right, bool first) {
			float x = Math.Min(start_x, end.x);
			float width = Math.Abs(start_x - end.x);
			float y = Math.Min(start_y, end.y);
			float height = Math.Abs(start_y - end.y);

			if (first) {
				top_left.x = x;
				top_left.y = y;
				bottom_right.x = x + width;
				bottom_right.y = y + height;
			}else {
				top_left.x = Math.Min(top_left.x, x);
				top_left.y = Math.Min(top_left.y, y);
				bottom_right.x = Math.Max(bottom_right.x, x + width);
				bottom_right.y = Math.Max(bottom_right.y, y + height);
			}
		}

		public SvgPoint getFinalPoint() {
			return end;
		}
	}

	/// <summary>
	/// Stores the arc's start and end points together with the radii, rotation and flags.
	/// </summary>
	internal class GPEllipticArcTo : GPPoint, IGetFinalPoint {
		public float rx;
		public float ry;
		public float x_axis_rotation;
		public bool large_arc_flag;
		public bool sweep_flag;
		public SvgPoint start;
		public SvgPoint end;

		public GPEllipticArcTo(SvgPoint astart, float arx, float ary, float ax_axis_rotation, bool alarge_arc_flag, bool asweep_flag,
							   SvgPoint aend) {
			rx = arx;
			ry = ary;
			x_axis_rotation = ax_axis_rotation;
			large_arc_flag = alarge_arc_flag;
			sweep_flag = asweep_flag;
			start = astart;
			end = aend;
		}

		public SvgPoint getFinalPoint() {
			return end;
		}

		public override void getContainingRect(SvgPoint top_left, SvgPoint bottom_right, bool first) {
			float x = Math.Min(start.x, end.x);
			// The box is the lower endpoint corner widened by one radius or the endpoint span each
			// way, whichever is larger, not the full arc extent.
			float width = Math.Max(rx, Math.Abs(start.x - end.x));
			float y = Math.Min(start.y, end.y);
			float height = Math.Max(ry, Math.Abs(start.y - end.y));

			if (first) {
				top_left.x = x;
				top_left.y = y;
				bottom_right.x = x + width;
				bottom_right.y = y + height;
			}else {
				top_left.x = Math.Min(top_left.x, x);
				top_left.y = Math.Min(top_left.y, y);
				bottom_right.x = Math.Max(bottom_right.x, x + width);
				bottom_right.y = Math.Max(bottom_right.y, y + height);
			}
		}
	}

	internal abstract class GPPoint : GPPart {
		protected GPPoint() {
		}
	}

	/// <summary>
	/// Moves and lines are single points, so their box is just that point.
	/// </summary>
	internal abstract class GPSimplePoint : GPPoint, IGetFinalPoint {
		public float x;
		public float y;

		/// <summary>
		/// A new point is returned on each call, so changing it does not alter the part.
		/// </summary>
		public SvgPoint getFinalPoint() {
			return new SvgPoint(x, y);
		}

		public override void getContainingRect(SvgPoint top_left, SvgPoint bottom_right, bool first) {
			if (first) {
				top_left.x = x;
				top_left.y = y;
				bottom_right.x = x;
				bottom_right.y = y;
			}else {
				top_left.x = Math.Min(top_left.x, x);
				top_left.y = Math.Min(top_left.y, y);
				bottom_right.x = Math.Max(bottom_right.x, x);
				bottom_right.y = Math.Max(bottom_right.y, y);
			}
		}

		protected GPSimplePoint() {
		}
	}

	internal class GPMoveTo : GPSimplePoint {
		public GPMoveTo(float ax, float ay) {
			x = ax;
			y = ay;
		}
	}

	internal class GPLineTo : GPSimplePoint {
		public GPLineTo(float ax, float ay) {
			x = ax;
			y = ay;
		}
	}

	internal class GPClosePath : GPPart {
		/// <summary>
		/// The class holds no state, so this one instance can be pushed for every closed subpath.
		/// </summary>
		public static GPClosePath INSTANCE = new GPClosePath();

		public override void getContainingRect(SvgPoint top_left, SvgPoint bottom_right, bool first) {
		}
	}

	/// <summary>
	/// A text run at a fixed position. The path sets its length after construction, in mps divided
	/// by 1000.
	/// </summary>
	internal class GPText : GPPart {
		private float x;
		private float y;
		private string buffer;
		private float length_px;
		private string decoration;

		public GPText(float ax, float ay, string buff, string deco) {
			x = ax;
			y = ay;
			buffer = buff;
			decoration = deco;
		}

		public void setLen(float alen) {
			length_px = alen;
		}

		public float getLen() {
			return length_px;
		}

		public string getDecoration() {
			return decoration;
		}

		/// <summary>
		/// Text adds nothing, so text runs never widen the path's bounds.
		/// </summary>
		public override void getContainingRect(SvgPoint top_left, SvgPoint bottom_right, bool first) {
		}

		public float getX() {
			return x;
		}

		public float getY() {
			return y;
		}

		public string getBuffer() {
			return buffer;
		}
	}
}
