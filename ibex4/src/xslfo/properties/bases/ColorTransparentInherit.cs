/*
 * Colour property that also accepts an explicit "transparent", by overriding the allowTransparent
 * hook that the ColorInherit setSpecified checks.
 */
using xslfo;
using xslfo.constants;
using xslfo.renderer;
using torbera.logging;
using xslfo.color;

namespace xslfo.properties.bases
{
	internal abstract class ColorTransparentInherit : ColorInherit
	{
		public ColorTransparentInherit (RenderingContext rc) : base (rc)
		{
		}
		
		protected override bool allowTransparent()
		{
			return true;
		}
	} // class ColorTransparentInherit
} // namespace xslfo.properties.bases
