/*
 * Root of the bookmark tree; adds nothing beyond the inherited bookmark list.
 */
using ibex4.renderer;

namespace ibex4.formattingobjects
{
    class FOBookmarkTree : AbstractBookmarkContainer
    {
        public FOBookmarkTree(RenderingContext rc) : base(rc){ }
    }
}
