/*
 * Rectangle command with fixed bounds. The height is passed negated, so a height of 50 reaches the
 * text state as -50, measured from _top.
 */
using ibex4.destinations.pdf;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.pathcomponents {
	internal class Rect : PathComponent {
		public int _top;
		public int _left;
		public int _width;
		public int _height;
		public Rect(int top, int left, int width, int height) {
			_top = top;
			_left = left;
			_width = width;
			_height = height;
		}

		public override void execute(RenderingContext rc, PointPath path, TextState ts) {
			ts.rect(rc, _left, _top, _width, -_height);
		}
	}
}
