/*
 * Bezier curve command. The end point and both control points are fixed when the command is built,
 * not read from the path's parameters. That is why skipping it consumes nothing.
 */
using ibex4.destinations.pdf;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.pathcomponents {
	internal class CurveTo : PathComponent {
		private XY _control1;
		private XY _control2;
		private int _x;
		private int _y;
		public CurveTo(int x, int y, XY control1, XY control2) {
			_x = x;
			_y = y;
			_control1 = control1;
			_control2 = control2;
		}

		public int getX() { return _x; }
		public int getY() { return _y; }

		public override void execute(RenderingContext rc, PointPath path, TextState ts) {
			ts.bezierCurveToMps(rc, _x, _y, _control1, _control2);
		}
	}
}
