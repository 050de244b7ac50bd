/*
 * An attribute-carrying object with no behaviour of its own beyond its base class.
 */
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.formattingobjects
{
    internal class FOInitialPropertySet : ObjectWithAttributes
    {
        public FOInitialPropertySet(RenderingContext rc)
            : base(rc)
        {
        }
    }
}
