/*
 * Handles the footnote element as it is built in the XML tree. On attach, the new FOFootnote is
 * registered with the nearest ancestor that can hold footnotes, inherits attributes up to the
 * flow, and records its closest list block. On end, a footnote with no anchor is reported and
 * removed from its nearest container. The current page sequence is then marked as containing
 * footnotes.
 */
namespace ibex4.xml.tags {
    using ibex4.collections;
    using ibex4.fonts;
    using ibex4.fonts.generated;
    using ibex4.formattingobjects;
    using ibex4.interfaces;
    using ibex4.logging;
    using ibex4.properties;
    using ibex4.renderer;

    class FootnoteTag : AbstractBlockTag {
        protected override BlockLevelNode makeBlock(RenderingContext rc, XMLContext context, GenericMap attrs) {
            return new FOFootnote(rc);
        }

        public override void end(RenderingContext rc, XMLContext context) {
            // The checks below read the footnote from the top of the context stack, before
            // base.end runs.
            var current = context.peek();

            FOFootnote footnote = null;
            if (current != null && current is FOFootnote) {
                footnote = (FOFootnote)current;
            }

            if (footnote != null && !footnote.getAnchorExists()) {
                Logger.getLogger().warning("footnote at " + footnote.getXMLLocation() + " is missing mandatory <fo:inline> child before <fo:footnote-body>");
            }

            // If the user forgot to put an anchor in the footnote then just delete it.
            if (footnote != null && !footnote.getAnchorExists()) {
                // The search goes up from the footnote and stops at the first container that can
                // hold footnotes.
                for (var obj = current; obj != null; obj = obj.getParent()) {
                    if (obj is IContainFootnotesOrMarginalia) {
                        ((IContainFootnotesOrMarginalia)obj).deleteFootnote(footnote);
                        break;
                    }
                }
            }
            FOPageSequence fseq = rc.getCurrentPageSequence();
            // The page sequence is marked even when the footnote was just deleted.
            fseq.setContainsFootnotes(true);
            base.end(rc, context);
        }

        public override void attachChildObjectToParent(XMLContext context, BlockLevelNode block) {
            // Registration stops at the first container found. If there is none, no container
            // holds the footnote.
            for (var obj = block.getParent(); obj != null; obj = obj.getParent()) {
                if (obj is IContainFootnotesOrMarginalia) {
                    ((IContainFootnotesOrMarginalia)obj).addFootnote((FOFootnote)block);
                    break;
                }
            }
            block.appendInheritedAttributesUpToFlow();
            var cur = context.peek();
            // The closest list block is set only when a footnote is on top of the context stack.
            if (cur is FOFootnote) {
                var foot = (FOFootnote)cur;
                foot.setClosestAncestorListBlock(context.getContainingListBlock());
            }
        }
    }
}
