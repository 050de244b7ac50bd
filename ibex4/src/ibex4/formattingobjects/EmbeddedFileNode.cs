/*
 * Formatting-object node for an embedded file, with no behaviour beyond its base.
 */
using ibex4.exceptions;
namespace ibex4.formattingobjects {
	internal  class EmbeddedFileNode : FormattingObject
	{

		public EmbeddedFileNode(ibex4.renderer.RenderingContext rc) :
			base(rc)
		{

		}

	}
}
