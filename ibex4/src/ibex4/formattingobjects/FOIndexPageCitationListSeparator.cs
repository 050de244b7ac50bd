/*
 * Index page-citation list separator node; adds nothing beyond its constructor.
 */
using ibex4.renderer;

namespace ibex4.formattingobjects
{
    internal class FOIndexPageCitationListSeparator : FOInlineWithByteOffsetForIndexing
    {
        public FOIndexPageCitationListSeparator(RenderingContext rc) : base(rc)
        {
        }       
    }
}
