/*
 * Index page-citation range separator node; adds nothing beyond its constructor.
 */
using ibex4.renderer;

namespace ibex4.formattingobjects
{
    internal class FOIndexPageCitationRangeSeparator : FOInlineWithByteOffsetForIndexing
    {
        public FOIndexPageCitationRangeSeparator(RenderingContext rc) : base(rc)
        {
        }       
    }
}
