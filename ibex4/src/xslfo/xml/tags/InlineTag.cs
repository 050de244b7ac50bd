/*
 * Handles the start and end tags of inline elements during parsing. start pushes a plain FOInline,
 * or a footnote anchor carrying the footnote number when the current object is a footnote, after
 * setting its properties. end inspects the object still on top of the stack. An anchor with no
 * content, or an inline with no text but property 221 set, is passed with its parent to the
 * current text destination and then put back on the stack before base.end runs.
 */
using xslfo.formattingobjects;
using xslfo.interfaces;
using xslfo.logical;
using xslfo.utils;
using xslfo.collections;

namespace xslfo.xml.tags {
    internal class InlineTag : Tag {
        public override void start(XMLContext context, GenericMap attrs) {
            FOInline fo = null;
            ObjectWithAttributes cur = context.peek();
            if (cur != null) {
                if (cur is FOFootnote) {
                    FOFootnote parent = (FOFootnote)cur;
                    FOInlineFootnoteAnchor iffn = new FOInlineFootnoteAnchor(context.rc, parent.getFootnoteNumber());
                    fo = iffn;
                }
                else {
                    fo = new FOInline(context.rc);
                }
            }
            else {
                fo = new FOInline(context.rc);
            }
            fo.setProperties_ZOrder_Parent(attrs, context);
            context.push(fo);
        }

        public override void end(XMLContext context) {
            ObjectWithAttributes popped = context.peek();
            if (popped is FOInline) {
                FOInline inline = (FOInline)popped;
                // Anchors are FOInline subclasses, as assigned to fo in start, so they are tested
                // first; an anchor that has content is left alone.
                if (popped is FOInlineFootnoteAnchor) {
                    FOInlineFootnoteAnchor iffn = (FOInlineFootnoteAnchor)popped;
                    if (!iffn.hasContent()) {
                        ITextDestination itd = context.peekTextDestination();
                        // The pop is temporary so that peek yields the parent for addText; pushing
                        // it back restores the stack for base.end.
                        ObjectWithAttributes owa = context.pop();
                        if (itd != null) {
                            itd.addText(iffn, context.peek());
                        }
                        context.push(owa);
                    }
                }
                else if (!inline.hasAnyText()) {
                    // id not empty, so link via annotation ....
                    if (inline.hasProperty(221)) {
                        ITextDestination itd = context.peekTextDestination();
                        // The same pop-and-restore as the anchor case, so the inline is added
                        // under its parent while the stack stays unchanged.
                        ObjectWithAttributes owa = context.pop();
                        if (itd != null) {
                            itd.addText(inline, context.peek());
                        }
                        context.push(owa);
                    }
                }
            }
            base.end(context);
        }
    }
}
