/*
 * Span covering every column, whose NormalFlowReferenceArea children follow one another
 * vertically. Its height is the sum of the children's heights plus their space before and after.
 * Partial solutions and splitting both go to SolutionHelper, with a fresh
 * SolutionHelperAdaptor_SRA_All over this span.
 */
using System;

using ibex4.renderer;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.layout;
using ibex4.collections;
using ibex4.utils;

namespace ibex4.regions
{
    internal class SpanReferenceArea_All : SpanReferenceArea, ibex4.interfaces.SupportsPartialSolutions
    {
        public SpanReferenceArea_All(RenderingContext rc) : base(rc, eSpanType.all)
        {
        }

        /// <summary>
        /// Uses each child's current allocation height without recalculating it, unlike
        /// SpanReferenceArea_None. For example, children of 100 (space before 10, after 5) and 50
        /// give 165. Because bpd stays 0, content height equals allocation height. An empty span
        /// leaves content height untouched.
        /// </summary>
        public override void recalcOwnBPDAfterLockCheck(RenderingContext rc)
        {
            int bpd = 0;

            this.allocation_block_progression_dimension = bpd; // IMPORTANT - ensure the recalculation starts from zero

            if (GenericList.empty(this.m_children))
            {
                return;
            }

            foreach (NormalFlowReferenceArea allChild in this.m_children)
            {
                this.allocation_block_progression_dimension += (allChild.allocation_block_progression_dimension + allChild.space_before + allChild.space_after);
            }

            this.content_block_progression_dimension = this.allocation_block_progression_dimension - bpd;
        }

        override public void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, Solution sol, GetAreaContext context, System.Int32 current_column_number)
        {
            SolutionHelper sh = new SolutionHelper();
            SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_SRA_All(this);

            sh.createPartialSolutionsForVerticalLayout(rc, stack, sol, context, adaptor, current_column_number);
        }
        override public BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, FORegion region, Solution best, GenericList regionUnpositionedBlocks, System.Int32 current_column_number)
        {
            SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_SRA_All(this);
            SolutionHelper sh = new SolutionHelper();
            return sh.splitForVerticalLayout(rc, stack, region, best, adaptor, regionUnpositionedBlocks, current_column_number);
        }
        /// <summary>
        /// Always false, whatever the children hold.
        /// </summary>
        public override bool getColumnsAreUnbalanced()
        {
            return false;
        }
    }
}
