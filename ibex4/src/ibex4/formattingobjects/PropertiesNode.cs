/*
 * Formatting-object node with no members of its own beyond construction.
 */
namespace ibex4.formattingobjects {
	internal  class PropertiesNode : FormattingObject
	{
		public PropertiesNode(ibex4.renderer.RenderingContext rc) : base(rc) {}
	}
}
