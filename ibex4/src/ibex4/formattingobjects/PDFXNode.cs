/*
 * Formatting-object node that only forwards its rendering context to the base.
 */
using ibex4.exceptions;
using ibex4.renderer;
using ibex4.constants;

namespace ibex4.formattingobjects {
	internal  class PDFXNode : FormattingObject
	{
		public PDFXNode(RenderingContext rc) : base(rc) {}
	}
}
