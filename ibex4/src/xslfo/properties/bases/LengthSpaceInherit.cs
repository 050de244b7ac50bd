/*
 * An abstract Space compound base whose percentage reference is chosen by the caller or defaults
 * to width.
 */
using xslfo.constants;
using xslfo.renderer;

namespace xslfo.properties.bases
{
	internal abstract class LengthSpaceInherit : xslfo.properties.compound.Space
	{
		public LengthSpaceInherit(RenderingContext rc, ePercentRefersTo ep) : base(rc, ep)
		{}

		public LengthSpaceInherit(RenderingContext rc) : base(rc, ePercentRefersTo.width)
		{}
	}
}
