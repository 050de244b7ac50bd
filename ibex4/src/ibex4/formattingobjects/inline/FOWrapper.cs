/*
 * Declares the wrapper inline, which takes all its behaviour unchanged from FOInline.
 */
using ibex4.collections;
using ibex4.renderer;

namespace ibex4.formattingobjects.inline
{
    internal class FOWrapper : FOInline
    {
        public FOWrapper(RenderingContext rc) : base(rc)
        {
        }
    }
}
