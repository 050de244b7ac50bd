/*
 * Sets the non-stroking (fill) colour. getColor lets callers read back the colour it carries.
 */
using ibex4.color;
using ibex4.destinations.pdf;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.pathcomponents {
	internal class SetFillColor : PathComponent {
		private FOColour _color;
		public SetFillColor(FOColour color) {
			_color = color;
		}

		public FOColour getColor() { return _color; }

		public override void execute(RenderingContext rc, PointPath path, TextState ts) {
			ts.setNonStrokingColor(rc, _color);
		}
	}
}
