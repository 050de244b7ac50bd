/*
 * Formatting-object node that only forwards its rendering context to the base.
 */
namespace ibex4.formattingobjects {
	internal  class JavascriptNode : FormattingObject
	{
		public JavascriptNode(ibex4.renderer.RenderingContext rc) : base(rc) {}
	}
}
