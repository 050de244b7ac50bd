/*
 * Builds the bookmark tree from start tags, using the XML context stack to find each element's
 * parent. The bookmark-tree handler parents its object to the document and registers it with the
 * rendering context. A bookmark must sit directly under a bookmark container and is appended to
 * it. A title must sit directly under a bookmark and becomes its title. Each OnStart ends by
 * pushing its new object, so nested elements find their parent by peeking.
 */
namespace ibex4.reading.bookmarks;

using System;
using formattingobjects;
using formattingobjects.inline;
using renderer;
using xml;

// we parse the bookmarks as if they were block-level formatting objects
// earned in the dom.
// each bookmark provides a GoTo operation and a title that goes on a tree
// in the PDF Document.

class BookmarkTreeEventHandler: XMLEventHandler
{
    public override void OnStart(RenderingContext rc, XMLEvent ev)
    {
        FOBookmarkTree formattingObject = new FOBookmarkTree(rc);

        formattingObject.setProperties_ZOrder_Parent(ev.attrs, ev.context, true);
    	formattingObject.setParent(rc.getDocument()); // tell the formattingObject its parent.
        rc.setBookmarkTree(formattingObject);

        ev.context.push(formattingObject);
    }
}

class BookmarkEventHandler: XMLEventHandler
{
    public override void OnStart(RenderingContext rc, XMLEvent ev)
    {
        FOBookmark formattingObject = new FOBookmark(rc);

        formattingObject.setProperties_ZOrder_Parent(ev.attrs, ev.context, true);
    	
        // The stack top is the enclosing element here because this bookmark is pushed only at the
        // end of OnStart.
        Object o = ev.context.peek();
        if( ! (o is AbstractBookmarkContainer)) {
            throw new Exception(formattingObject.getXMLLocation() + " found a bookmark but parent element is not a bookmark-tree or bookmark");
        }

        AbstractBookmarkContainer containerFO = (AbstractBookmarkContainer) o;
        containerFO.push_back(formattingObject);

        ev.context.push(formattingObject);
    }

    public override void OnEnd(RenderingContext rc, XMLContext context)
    {
        base.OnEnd (rc, context);
    }
}
class BookmarkTitleEventHandler: XMLEventHandler
{
    public override void OnStart(RenderingContext rc, XMLEvent ev)
    {
        FOBookmarkTitle formattingObject = new FOBookmarkTitle(rc);

        formattingObject.setProperties_ZOrder_Parent(ev.attrs, ev.context, true);

        Object o = ev.context.peek();
        if( ! (o is FOBookmark)) {
            throw new Exception(ev.context.getXMLLocation() + " found a bookmark-title but parent element is not a bookmark element");
        }

        FOBookmark containerFO = (FOBookmark) o;
        containerFO.setTitle(formattingObject);

        ev.context.push(formattingObject);
    }

    public override void OnEnd(RenderingContext rc, XMLContext context)
    {
        // Pops the title pushed in OnStart, where the bookmark handler defers to base.OnEnd
        // instead.
        context.pop();
    }

}
