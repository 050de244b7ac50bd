/*
 * Formatting-object node grouping embedded files; it adds nothing to its base class.
 */
namespace ibex4.formattingobjects {
	internal  class EmbeddedFilesNode : FormattingObject
	{
		public EmbeddedFilesNode(ibex4.renderer.RenderingContext rc) : base(rc)
		{

		}
	}
}
