using xslfo.logical;
using xslfo.renderer;


namespace xslfo.xml.tags
{
    ///<summary>
    ///Corrseponds to a fo:layout-master-set element
    ///
    ///internally this is used so that we can check for errors with floats
    ///</summary>
    ///<remarks>
    ///created 9/7/2008
    ///</remarks>
    internal class LayoutMasterSet : ObjectWithAttributes
    {
        /// <summary>
        /// Adds no behaviour of its own; attribute handling comes from ObjectWithAttributes.
        /// </summary>
        public LayoutMasterSet(RenderingContext rc)
            : base(rc)
        {
        }
    }
}
