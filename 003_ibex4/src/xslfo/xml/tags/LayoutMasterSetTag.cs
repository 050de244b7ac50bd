using xslfo.collections;
using xslfo.utils;

namespace xslfo.xml.tags
{
    ///<summary>
    ///a fo:layout-master-set tag. when we reach a start tag none of our tagstack objects exits
    ///</summary>
    ///<remarks>
    ///created 9/7/2008
    ///</remarks>
    internal class LayoutMasterSetTag : Tag
    {
        public override void start(XMLContext context, GenericMap attrs)
        {
            LayoutMasterSet lms = new LayoutMasterSet(context.rc);
            context.push(lms);
        }
    }
}
