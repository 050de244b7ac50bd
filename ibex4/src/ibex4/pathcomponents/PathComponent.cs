/*
 * Defines the base of all path drawing commands and a factory that caches SetStrokingColor
 * commands. The factory returns the same instance for any colour already used as a map key.
 * execute draws a command, and skipParams steps over its path parameters; by default it consumes
 * none.
 */
using ibex4.logical;
using ibex4.destinations.pdf;
using ibex4.renderer;
using ibex4.collections;
using ibex4.color;

namespace ibex4.pathcomponents {
	internal class PathComponentFactory {
		private GenericMap _set_stroking_color = new GenericMap();

		public SetStrokingColor getSetStrokingColor(FOColour color) {
			if (_set_stroking_color.Contains(color)) {
				return (SetStrokingColor)_set_stroking_color.getObject(color);
			}
			SetStrokingColor sc = new SetStrokingColor(color);
			_set_stroking_color.setObject(color, sc);
			return sc;
		}
	}
	internal abstract class PathComponent {
		public abstract void execute(RenderingContext rc, PointPath path, TextState ts);
		public virtual void skipParams(PointPath path) { }
	}
}
