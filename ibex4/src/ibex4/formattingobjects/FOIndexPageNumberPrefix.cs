/*
 * Index page-number prefix node; adds nothing beyond its constructor.
 */
using ibex4.renderer;

namespace ibex4.formattingobjects
{
    internal class FOIndexPageNumberPrefix : FOInlineWithByteOffsetForIndexing
    {
        public FOIndexPageNumberPrefix(RenderingContext rc) : base(rc)
        {
        }
    }
}
