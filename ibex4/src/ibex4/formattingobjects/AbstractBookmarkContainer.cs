/*
 * Keeps an ordered list of child bookmarks for a formatting object, appended with push_back and
 * returned by getBookmarks as the same list.
 */
using ibex4.collections;
using ibex4.renderer;

namespace ibex4.formattingobjects
{
    abstract class AbstractBookmarkContainer : FormattingObject
    {
        GenericList _bookmarks = new GenericList();
        public AbstractBookmarkContainer(RenderingContext rc) : base(rc) { }
        public void push_back(FOBookmark b) { _bookmarks.push_back(b); }
        public GenericList getBookmarks() { return _bookmarks; }
    }
}
