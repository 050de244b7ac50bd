namespace ibex4.xml.tags {
    using ibex4.formattingobjects;
    using ibex4.renderer;

    class MarginaliaBodyTag : AbstractBlockTag {
        protected override BlockLevelNode makeBlock(RenderingContext rc, XMLContext context, collections.GenericMap attrs) {
            return new FOMarginaliaBody(rc);
        }

        public override void attachChildObjectToParent(XMLContext context, BlockLevelNode block) {
            // The body is linked to the nearest enclosing marginalia; if there is none, it is
            // attached to nothing.
            for (var obj = block.getParent(); obj != null; obj = obj.getParent()) {
                if (obj is FOMarginalia) {
                    ((FOMarginalia)obj).setBody((FOMarginaliaBody)block);
                    return;
                }
            }
        }
    }
}
