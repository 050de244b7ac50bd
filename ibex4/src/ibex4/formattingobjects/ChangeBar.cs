/*
 * Base for the begin and end markers of a change bar. As block-level nodes they take part in
 * layout but have no children that could force a split, and they skip post-layout expansion and
 * alignment.
 */
namespace ibex4.formattingobjects
{
    using ibex4.collections;
    using ibex4.renderer;

    internal abstract class ChangeBar : BlockLevelNode
    {
        public ChangeBar(RenderingContext rc) : base(rc)
        {
        }

        /// <summary>
        /// No children need splitting for this node to split.
        /// </summary>
        public override object getHorizontalChildrenWhichWouldNeedToSplitForThisToSplit()
        {
            return null;
        }

        /// <summary>
        /// A change bar begin or end never splits.
        /// </summary>
        public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, ibex4.regions.FORegion region, ibex4.layout.Solution best, GenericList regionUnpositionedBlocks, int current_column_number)
        {
            return null;
        }

        /// <summary>
        /// Nothing to expand or align.
        /// </summary>
        public override void performPostLayoutExpansionAndAlignment(RenderingContext rc)
        {
        }
    }
}
