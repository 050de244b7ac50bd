/*
 * Holds an element's attributes, adding nothing to ObjectWithAttributes.
 */
using xslfo.logical;
using xslfo.renderer;

namespace xslfo.formattingobjects
{
    internal class ColorProfile : ObjectWithAttributes
	{
		public ColorProfile(RenderingContext rc) : base(rc) {
		}
	}
}
