/*
 * Adapts the block-container to the shared splitting helper: it builds new block containers for
 * split parts, appends block-level children to a block-container head, and supplies a
 * BlockContainerSplittingSolution bound to the adapted container as the class-specific solution.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.interfaces;
using ibex4.layout;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.formattingobjects
{
    class SolutionHelperAdaptor_FOBlockContainer : SolutionHelperAdaptor_BlockWithBlockLevelChildren
    {
        FOBlockContainer _bc;
        public SolutionHelperAdaptor_FOBlockContainer(FOBlockContainer cell) : base(cell){ _bc = cell; }
        public override void preprocess()
        {
            int rot = _bc.getReferenceOrientation();
            if (rot != 90)
                return;
        }
        public override BlockLevelNode createObjectOfSameClass(RenderingContext rc) { return new FOBlockContainer(rc); }
        public override void addChildElementToHeadElement(BlockLevelNode head, ObjectWithAttributes child)
        {
            // A head that is not a block container, or a child that is not a block-level node, is
            // dropped without any error.
            if (!(head is FOBlockContainer) || !(child is BlockLevelNode))
                return;
            FOBlockContainer bc = (FOBlockContainer)head;
            bc.push_back((BlockLevelNode)child);
        }
        public override Solution getClassSpecificSolution() { return new BlockContainerSplittingSolution(_bc); }
    }
}
