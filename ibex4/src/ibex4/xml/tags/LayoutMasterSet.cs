/*
 * Tag object for the layout master set that adds nothing to ObjectWithAttributes.
 */
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.xml.tags
{
    internal class LayoutMasterSet : ObjectWithAttributes
    {
        public LayoutMasterSet(RenderingContext rc)
            : base(rc)
        {
        }
    }
}
