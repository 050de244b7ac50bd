using ibex4.collections;
using ibex4.utils;
using ibex4.renderer;

namespace ibex4.xml.tags
{
    ///<summary>
    ///a fo:layout-master-set tag. when we reach a start tag none of our tagstack objects exits
    ///</summary>
    ///<remarks>
    ///created 9/7/2008
    ///</remarks>
    internal class LayoutMasterSetTag : Tag
    {
        public override void start(RenderingContext rc, XMLContext context, GenericMap attrs)
        {
            LayoutMasterSet lms = new LayoutMasterSet(rc);
            context.push(lms);
        }
    }
}
