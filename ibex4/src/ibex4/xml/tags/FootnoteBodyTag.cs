/*
 * Handles the footnote-body element. It creates an FOFootnoteBody and sets it as the body of the
 * nearest enclosing FOFootnote.
 */
namespace ibex4.xml.tags {
    using ibex4.formattingobjects;
    using ibex4.logical;
    using ibex4.renderer;

    class FootnoteBodyTag : AbstractBlockTag {
        protected override BlockLevelNode makeBlock(RenderingContext rc, XMLContext context, collections.GenericMap attrs) {
            return new FOFootnoteBody(rc);
        }

        public override void attachChildObjectToParent(XMLContext context, BlockLevelNode block) {
            // The walk goes up through the parents and stops at the first footnote. If there is no
            // footnote ancestor, the body is not attached anywhere.
            for (var obj = block.getParent(); obj != null; obj = obj.getParent()) {
                if (obj is FOFootnote) {
                    FOFootnote footnote = (FOFootnote)obj;
                    footnote.setBody((FOFootnoteBody)block);
                    return;
                }
            }
        }
    }
}
