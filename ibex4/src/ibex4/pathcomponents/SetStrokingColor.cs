/*
 * Sets the stroking colour. PathComponentFactory shares one instance for each colour key.
 */
using ibex4.color;
using ibex4.collections;
using ibex4.destinations.pdf;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.pathcomponents {
	internal class SetStrokingColor : PathComponent {
		private FOColour _color;

		public SetStrokingColor(FOColour color) {
			_color = color;
		}

		public override void execute(RenderingContext rc, PointPath path, TextState ts) {
			ts.setStrokingColor(rc, _color);
		}
	}
}
