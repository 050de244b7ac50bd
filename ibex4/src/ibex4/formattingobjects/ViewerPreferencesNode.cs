/*
 * Formatting-object node with no members of its own beyond construction.
 */
using ibex4.exceptions;
namespace ibex4.formattingobjects {
	internal  class ViewerPreferencesNode : FormattingObject
	{
		public ViewerPreferencesNode(ibex4.renderer.RenderingContext rc) : base(rc) {}
	}
}
