/*
 * Declares the bidi-override inline, which adds nothing to what it inherits from FOInline.
 */
using ibex4.renderer;

namespace ibex4.formattingobjects.inline
{
    internal class FOBidiOverride : FOInline
    {
        public FOBidiOverride(RenderingContext rc) : base(rc)
        {
        }
    }
}
