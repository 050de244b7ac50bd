/*
 * Index page-number suffix node; adds nothing beyond its constructor.
 */
using ibex4.renderer;

namespace ibex4.formattingobjects
{
    internal class FOIndexPageNumberSuffix : FOInlineWithByteOffsetForIndexing
    {
        public FOIndexPageNumberSuffix(RenderingContext rc) : base(rc)
        {
        }
    }
}
