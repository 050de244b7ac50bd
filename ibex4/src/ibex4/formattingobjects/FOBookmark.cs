/*
 * A bookmark holding one title and, through its base class, an ordered list of nested bookmarks,
 * so bookmarks form a tree.
 */
using ibex4.formattingobjects.inline;
using ibex4.renderer;

namespace ibex4.formattingobjects
{
    /**
     * Bookmark objects define internal links in documents.
     */
    class FOBookmark : AbstractBookmarkContainer
    {
        FOBookmarkTitle _title;
        public FOBookmark(RenderingContext rc) : base(rc){ }
        public void setTitle(FOBookmarkTitle t) { _title = t; }
        public FOBookmarkTitle getTitle() { return _title; }
    }
}
