/*
 * Colour property that accepts "transparent", the same answer ColorInherit already gives.
 */
using ibex4.renderer;

namespace ibex4.properties.bases
{
    internal abstract class ColorTransparentInherit : ColorInherit
    {
         public ColorTransparentInherit(RenderingContext rc) : base(rc)
        {
        }

        protected override bool getAllowTransparent()
        {
            return true;
        }

    }
}
