namespace ibex4.reading.bookmarks;

using formattingobjects;
using intermediateformat;
using renderer;
using xml;
using formattingobjects.inline;
using creation;


// these read the bookmark entries in the intermediate format
// so that they can be put into the pdf document

class BookmarkTreeReader: XMLEventReader
{
    protected override IFIterator getIterator(IntermediateFormat iform)
    {
        return iform.getBookmarkTreeIterator();
    }

    public BookmarkTreeReader()
    {
        // Maps each element name in the bookmark-tree part of the intermediate format to the
        // handler that builds its object.
        _eventMap.Add("bookmark-tree", new BookmarkTreeEventHandler());
        _eventMap.Add("bookmark", new BookmarkEventHandler());
        _eventMap.Add("bookmark-title", new BookmarkTitleEventHandler());
    }

    protected override void characters(RenderingContext rc, XMLContext context, string text)
    {
        // get current chunk:
        object obj = context.peekWrapper();         

        // Character data counts only inside a bookmark title; text anywhere else in the tree is
        // dropped.
        if (obj is FOBookmarkTitle) {
            CharacterProcessor.characters(rc, context, text);
        }
    }
}
