/*
 * A formatting object that adds no members beyond its constructor.
 */
using ibex4.renderer;

namespace ibex4.formattingobjects
{
    class FOTitle : FormattingObject
    {
        public FOTitle(RenderingContext rc) : base(rc) { }
    }
}
