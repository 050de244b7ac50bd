namespace ibex4.xml.tags {
    using ibex4.collections;
    using ibex4.formattingobjects;
    using ibex4.interfaces;
    using ibex4.renderer;

    /// <summary>
    /// Handles ibex:marginalia. Like a footnote, the note is attached to the nearest ancestor that
    /// holds footnotes or marginalia, which later copies it to the marginalia region.
    /// </summary>
    class MarginaliaTag : AbstractBlockTag {
        protected override BlockLevelNode makeBlock(RenderingContext rc, XMLContext context, GenericMap attrs) {
            return new FOMarginalia(rc);
        }

        public override void end(RenderingContext rc, XMLContext context) {
            FOPageSequence fseq = rc.getCurrentPageSequence();
            fseq.setContainsMarginalia(true);
            base.end(rc, context);
        }

        public override void attachChildObjectToParent(XMLContext context, BlockLevelNode block) {
            for (var obj = block.getParent(); obj != null; obj = obj.getParent()) {
                if (obj is IContainFootnotesOrMarginalia) {
                    ((IContainFootnotesOrMarginalia)obj).addMarginalia((FOMarginalia)block);
                    break;
                }
            }
            block.appendInheritedAttributesUpToFlow();
            ((FOMarginalia)block).setClosestAncestorListBlock(context.getContainingListBlock());
        }
    }
}
