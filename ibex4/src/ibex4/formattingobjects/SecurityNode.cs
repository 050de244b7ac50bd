/*
 * Formatting-object node that only forwards its rendering context to the base.
 */
namespace ibex4.formattingobjects {
	internal  class SecurityNode : FormattingObject
	{
		public SecurityNode(ibex4.renderer.RenderingContext rc) : base(rc) {}
	}
}
