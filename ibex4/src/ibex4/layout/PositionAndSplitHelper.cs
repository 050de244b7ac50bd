using System;

using ibex4.collections;
using ibex4.constants;
using ibex4.formatters;
using ibex4.formattingobjects;
using ibex4.formattingobjects.tables;
using ibex4.logical;
using ibex4.logging;
using ibex4.regions;
using ibex4.renderer;
using ibex4.utils;
using ibex4.utils.helpers;
using ibex4.visitors;


namespace ibex4.layout
{
    /// <summary> This class helps out with the layout.  It hands
    /// the blocks of a region to the formatter matching the region's
    /// column count and whether the page sequence contains footnotes.
    /// It positions the before floats of a region and reduces the
    /// main reference area by their height.
    /// It also builds the splitting solutions for table cells.
    /// </summary>
    internal class PositionAndSplitHelper
    {

        /// <summary> Formats the blocks into the region of the area stack.
        /// Limited regions are formatted in a single column. Otherwise the
        /// before floats are positioned first and the blocks are then
        /// formatted in one or more columns, with or without footnotes.
        /// The formatting result is stored in the rendering context.
        /// </summary>
        /// <param name="stack">the area stack to put the resulting areas on.</param>
        /// <param name="overflow">the list to add overflow
        /// areas to.  For example, to put unfinished areas into.</param>
        /// <param name="blocks">the list of blocks to fill.</param>
        /// <param name="pendingFootnotesGoHere"> list which will be filled with  footnote bodies ( a sub list of blocks) </param>
        /// <param name="data_is_complete"> true if this region is the final region and nothing will fit no matter what</param>
        public void layout_region(AreaStack stack, GenericList overflow,
        RenderingContext rc, GenericList blocks, Spacing spacing, GenericList pendingFootnotesGoHere, bool data_is_complete)
        {
           
            // ok we have a list of blocks and a region
            FORegion region = stack.getRegion();
            // The region's content height, less any before floats, is the vertical space given to the formatters.
            int available = region.content_block_progression_dimension;

            // get the layout manager for the children
            if (region.getIsLimited())
            {
                // Limited regions skip before floats and footnotes and always use a single column.
                Formatter1ColNoFootnotes formatter1NoFoot1Col = new Formatter1ColNoFootnotes(region.allocation_block_progression_dimension);
                formatter1NoFoot1Col.formatMainReferenceArea(rc, region, stack, blocks, available, spacing, overflow, 0);
                return;
            }

            // Must run before formatting, because it moves the main reference area down and
            // shrinks it by the before-float height.
            MainReferenceArea mainRefBefore = region.getMainReferenceArea();
            int mainHeightBefore = (null != mainRefBefore) ? mainRefBefore.content_block_progression_dimension : 0;
            positionBeforeFloats(rc, stack, region);// positions before floats - may calculate extra height
            if (null != mainRefBefore)
            {
                available -= mainHeightBefore - mainRefBefore.content_block_progression_dimension;
            }

            FOPageSequence pageSeq = rc.getCurrentPageSequence();
            FormattingResult res = null;
            if (region.getColumnCount() == 1)
            {
                if (pageSeq.getContainsFootnotes())
                {
                    Formatter1ColFootnotes formatter = new Formatter1ColFootnotes(region.allocation_block_progression_dimension);
                    res = formatter.format(rc, region, stack, blocks, available, pendingFootnotesGoHere, spacing, overflow);
                }
                else
                {
                    Formatter1ColNoFootnotes formatter1NoFoot1Col = new Formatter1ColNoFootnotes(region.allocation_block_progression_dimension);
                    int current_column_number = 0;
                    res = formatter1NoFoot1Col.formatMainReferenceArea(rc, region, stack, blocks, available, spacing, overflow, current_column_number);
                }
            }
            else
            {
                if (pageSeq.getContainsFootnotes())
                {
                    Formatter2ColFootnotes formatter = new Formatter2ColFootnotes(region.allocation_block_progression_dimension);
                    res = formatter.format(rc, region, stack, blocks, available, spacing, overflow, pendingFootnotesGoHere);
                }
                else
                {
                    Formatter2ColNoFootnotes formatter = new Formatter2ColNoFootnotes(region.allocation_block_progression_dimension);
                    res = formatter.format(rc, region, stack, blocks, available, spacing, overflow);
                }
            }

            // Stored even when null, replacing any earlier result.
            rc.setLastFormattingResult(res);

        }


        public void layout_footnotes(AreaStack stack, GenericList overflow,
                RenderingContext rc, GenericList blocks, Spacing spacing, GenericList pendingFootnotesGoHere, bool data_is_complete)
        {

            // ok we have a list of blocks and a region
            FORegion region = stack.getRegion();
            int available = region.content_block_progression_dimension;

            Formatter1ColNoFootnotes formatter = new Formatter1ColNoFootnotes(region.allocation_block_progression_dimension);
            formatter.formatFootnoteReferenceArea(rc, region, stack, blocks, available, spacing, overflow);

        }


        private void positionBeforeFloats(RenderingContext rc, AreaStack existing_stack, FORegion region)
        {
            // The 3 passed here picks a fresh column in the new stack, so the floats do not share
            // a column with areas already on the existing stack.
            AreaStack want_a_clean_column_not_the_same_as_others_currently_in_existing_stack = new AreaStack(existing_stack, 3);
            // positions before floats area
            GenericList existing = region.getUnpositionedBeforeFloats();
            if (GenericList.empty(existing))
            {
                return;
            }
            // get the layout manager for the children
            Spacing spacing = new Spacing(true);
            int available = region.allocation_block_progression_dimension;
            Formatter1ColNoFootnotes formatter1Col = new Formatter1ColNoFootnotes(region.allocation_block_progression_dimension);
            GenericList overflow = new GenericList();
            int current_column_number = 0;
            formatter1Col.formatBeforeFloatReferenceArea(rc, region, want_a_clean_column_not_the_same_as_others_currently_in_existing_stack, existing, available, spacing, overflow, current_column_number);
            // If any float overflows, the main area is left unchanged and the unpositioned list is
            // not cleared, so the floats stay pending.
            if(!GenericList.empty(overflow))
            {
                return;
            }
            BeforeFloatReferenceArea beforeFloats = region.getBeforeFloatReferenceArea();
            if (null != beforeFloats)
            {
                beforeFloats.recalculate_own_block_progression_dimension(rc);
                int bfHeight = beforeFloats.allocation_block_progression_dimension;
                if (0!=bfHeight)
                {
                    MainReferenceArea mainRef = region.getMainReferenceArea();
                    if (null != mainRef)
                    {
                        // Shrinks the main area and moves its top edge down by the same amount.
                        // For example, a 100-high float turns a main area of 700 starting at 0
                        // into 600 starting at 100.
                        mainRef.allocation_block_progression_dimension -= bfHeight;
                        mainRef.content_block_progression_dimension -= bfHeight;
                        mainRef.allocation_offset_top_edge += bfHeight;
                    }
                }
            }
            // Cleared so the same floats are not positioned again.
            existing.clear();
        }

        public static bool blockFits(RenderingContext rc, FORegion region, int bpdOfBlock, int spaceBefore, int available)
        {
            // Space before counts against the available space. A limited region also accepts a
            // block that does not fit, provided the region is visible.
            bool blockFits = (spaceBefore + bpdOfBlock <= available);
            if (!blockFits && region.getIsLimited())
            {
                Visibility v = region.getVisibility(rc);
                blockFits = v.visible;
            }
            return blockFits;
        }
        public static bool spaceBeforeDoesNotFit(int spaceBefore, int available)
        {
            return spaceBefore > available;
        }

        public static bool blockCrossesEndOfRegion()
        { return true; }

        // region refers to the region being and possibly cut at the end by this block
        private void addSolutionsForAcceptingPartOfThisBlockToPageBreak(
            Solution sol, BlockLevelNode block, int remainingSpace)
        { }


        private void addSolutionsForAcceptingPartOfThisBlock(
            RenderingContext rc, AreaStack stack, Solution sol, BlockLevelNode block, int remainingSpace, 
            bool atTopOfPage, int current_column_number)
        {
            GetAreaContext gac = new GetAreaContext();
            gac.setMps(remainingSpace);
            gac.setAtTopOfPage(atTopOfPage);

            block.getPartialSolutions(rc, stack, sol, gac, current_column_number);
        }

// ------------ private functions above 
        public SolutionTree splitCell(RenderingContext rc, AreaStack stack, FORegion region, FOTableCell block, int remainingSpace, int current_column_number)
        {
            SolutionTree st = new SolutionTree();
            int lastOKKeepWithNextStrength = 0;
            int lastOKKeepWithPreviousStrength = 0;
            bool atTopOfPage = false; // dono - not in spec 1.1
            int bpdOfThisBlock = block.content_block_progression_dimension;

            if (spaceBeforeDoesNotFit(block.space_before, remainingSpace))
            { return st; }

            Solution accepting_all_of_this_block_sol = null;

            if (blockFits(rc, region, bpdOfThisBlock, block.space_before, remainingSpace))
            {
                accepting_all_of_this_block_sol = new RegionSplittingSolution(null);
                // It would be inefficient to turn a pagebreak etc but the efficient way is complex and dangerous
                // so we will do what is the simple thing which is to send the entire page to the next page
                break_type reason = containsChildrenWithPageOrColumnBreaks(rc, block, false, false);
                // A cell containing breaks gets only a solution with sub-solutions.
                // addSolutionsForAcceptingPartOfThisBlockToPageBreak adds none, so no whole-cell
                // solution is pushed in this case.
                if (reason != break_type.none)
                {
                    accepting_all_of_this_block_sol.keep_with_next_or_prev_strength = Math.Max(lastOKKeepWithNextStrength,
                                                    lastOKKeepWithPreviousStrength);
                    addSolutionsForAcceptingPartOfThisBlockToPageBreak(accepting_all_of_this_block_sol, block, remainingSpace);
                    if (accepting_all_of_this_block_sol.getSubSolutionCount() > 0)
                        st.solutions.push_back(accepting_all_of_this_block_sol);
                }
                else
                {
                    accepting_all_of_this_block_sol.addFullyAcceptedBlock(block);
                    accepting_all_of_this_block_sol.keep_with_next_or_prev_strength = Math.Max(lastOKKeepWithNextStrength,
                                                    lastOKKeepWithPreviousStrength);
                    // The cumulative height is the cell's offset from the region plus its own
                    // content height.
                    accepting_all_of_this_block_sol.setCumulativeBPD(block.getCumulativeOffsetFromRegionV(stack) +
                                                                        bpdOfThisBlock, block.getIsAbsolutelyPositioned());
                    st.solutions.push_back(accepting_all_of_this_block_sol);
                }

            }
            else
            {
                if (blockCrossesEndOfRegion())
                { // we don't have any other choice so accept part of the block or a next option of zero
                    RegionSplittingSolution sol = new RegionSplittingSolution(null);
                    addSolutionsForAcceptingPartOfThisBlock(rc, stack, sol, block, remainingSpace, atTopOfPage, current_column_number);
                    if (sol.getSubSolutionCount() > 0)
                        st.solutions.push_back(sol);
                }
            }
            return st;
        }

        /// <summary>
        /// Looks for page or column breaks among the descendants of the block, not on the block
        /// itself. Blocks that are not visitable report whatever the visitor's default is.
        /// </summary>
        public static break_type containsChildrenWithPageOrColumnBreaks(RenderingContext rc, ObjectWithAttributes block, bool at_top_of_page, bool at_top_of_column)
        {
            PageOrColumnBreakFindingVisitorExcludeTopLevel visitor = 
                new PageOrColumnBreakFindingVisitorExcludeTopLevel(block, at_top_of_page, at_top_of_column);
            if (block is ibex4.interfaces.IVisitable)
            {
                ((ibex4.interfaces.IVisitable)block).accept(visitor);
            }
            return visitor.getBreak();
        }

    }
}
