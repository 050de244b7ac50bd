/*
 * An inline formatting object that adds no behavior beyond FOInline.
 */
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.formattingobjects
{
    internal class FOBidiOverride : FOInline
    {
	public FOBidiOverride(RenderingContext rc) : base(rc) { }
    }
}
