/*
 * Finds the points where a block's children can be broken across the available space, and then
 * splits the block at the point the caller chose. It handles children stacked one after another
 * and children placed side by side. The createPartialSolutions methods walk the children held by a
 * SolutionHelperAdaptor and add Solution objects to the caller's solution. A child that only
 * partly fits is handed to its own getPartialSolutions. The split methods take the chosen Solution
 * and build a head object of the block's class that holds the accepted children plus the split-off
 * piece of the child that was cut. The adaptor supplies the children, the Solution subclass and
 * the class-specific checks, so the same steps serve several kinds of block.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.formattingobjects.tables;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.logging;
using ibex4.renderer;
using ibex4.regions;
using ibex4.utils;

namespace ibex4.layout {

    /// <summary>
    /// Has no fields: every method works only on its arguments, so a fresh instance can be made
    /// wherever one is needed, as the empty-block case does.
    /// </summary>
    internal class SolutionHelper {

        /// <summary>
        /// Builds a solution that takes the whole block in one piece, whose cumulative BPD is where
        /// the block's bottom sits measured from the region's top. Example: an offset of 120 and a
        /// block height of 0 give 120.
        /// </summary>
        public Solution makeSolForEmptyBlock(AreaStack stack, SolutionHelperAdaptor adaptor, ObjectWithAttributes block) {
            Solution sol = adaptor.getClassSpecificSolution();
            sol.setCumulativeBPD(
                block.getCumulativeOffsetFromRegionV(stack) + block.allocation_block_progression_dimension,
                block.getIsAbsolutelyPositioned());
            sol.accept_entire_element = true;
            return sol;
        }

        /// <summary>
        /// Returns true when the span covers all columns or the flow area is in column 0. A null
        /// flow area inside a span that does not cover all columns gives false.
        /// </summary>
        private bool getAtTopOfFirstOrOnlyColumn(SpanReferenceArea sra, NormalFlowReferenceArea nra) {
            if (sra is SpanReferenceArea_All)
                return true;
            if (nra != null && nra.getColumnNumber() == 0)
                return true;
            return false;
        }

        /// <summary>
        /// Decides which break must end the current solution before a child with the given
        /// break-before. At the top of a page and at the top of a column the rules are the same. A
        /// column break is already satisfied there and gives none. page_before gives none only when
        /// the sub-region has a single span area and this is the top of the first or only column.
        /// even_page and odd_page first need the page parity to match and then follow the
        /// page_before rule. Away from the top, the break-before is returned unchanged.
        /// </summary>
        private break_type getTerminatingBreakType(SubRegion mra, SpanReferenceArea sra, NormalFlowReferenceArea nra,
            bool at_top_of_page, bool at_top_of_column, break_type break_type_before, bool current_page_is_even) {

            break_type result = break_type.none;

            // At the top, a break kind not tested below, such as page_after or none, falls through
            // and gives none.
            if (at_top_of_page) {
                if (break_type_before == break_type.column) {
                    result = break_type.none;
                } else if (break_type_before == break_type.page_before) {
                    // When there are several span areas, the page break is kept even at the top of
                    // one of them.
                    if (mra.getSpanReferenceAreaCount() > 1) {
                        result = break_type.page_before;
                    } else if (this.getAtTopOfFirstOrOnlyColumn(sra, nra)) {
                        result = break_type.none;
                    } else {
                        result = break_type.page_before;
                    }
                } else if (break_type_before == break_type.even_page) {
                    // Example: page 3 is odd, so an even-page break is still needed. On page 4 the
                    // page_before rules decide.
                    if (!current_page_is_even) {
                        result = break_type.even_page;
                    } else if (mra.getSpanReferenceAreaCount() > 1) {
                        result = break_type.even_page;
                    } else if (this.getAtTopOfFirstOrOnlyColumn(sra, nra)) {
                        result = break_type.none;
                    } else {
                        result = break_type.even_page;
                    }
                } else if (break_type_before == break_type.odd_page) {
                    if (current_page_is_even) {
                        result = break_type.odd_page;
                    } else if (mra.getSpanReferenceAreaCount() > 1) {
                        result = break_type.odd_page;
                    } else if (this.getAtTopOfFirstOrOnlyColumn(sra, nra)) {
                        result = break_type.none;
                    } else {
                        result = break_type.odd_page;
                    }
                }
            } else if (at_top_of_column) {
                if (break_type_before == break_type.column) {
                    result = break_type.none;
                } else if (break_type_before == break_type.page_before) {
                    if (mra.getSpanReferenceAreaCount() > 1) {
                        result = break_type.page_before;
                    } else if (this.getAtTopOfFirstOrOnlyColumn(sra, nra)) {
                        result = break_type.none;
                    } else {
                        result = break_type.page_before;
                    }
                } else if (break_type_before == break_type.even_page) {
                    if (!current_page_is_even) {
                        result = break_type.even_page;
                    } else if (mra.getSpanReferenceAreaCount() > 1) {
                        result = break_type.even_page;
                    } else if (this.getAtTopOfFirstOrOnlyColumn(sra, nra)) {
                        result = break_type.none;
                    } else {
                        result = break_type.even_page;
                    }
                } else if (break_type_before == break_type.odd_page) {
                    if (current_page_is_even) {
                        result = break_type.odd_page;
                    } else if (mra.getSpanReferenceAreaCount() > 1) {
                        result = break_type.odd_page;
                    } else if (this.getAtTopOfFirstOrOnlyColumn(sra, nra)) {
                        result = break_type.none;
                    } else {
                        result = break_type.odd_page;
                    }
                }
            } else if (break_type_before == break_type.column) {
                result = break_type.column;
            } else {
                result = break_type_before;
            }
            return result;
        }

        /// <summary>
        /// Adds to sol one child solution for each point where the block's children could be broken
        /// within the space left in context (mps). Children that fit are accepted whole. Children
        /// held by keeps, orphans, widows or rowspans are gathered into a keep group, and each
        /// still gets a solution that carries a keep count or strength. The first child that does
        /// not fit is handed, if it can be split, to its own getPartialSolutions with the space
        /// that remains. A break found on the way ends the walk and is recorded on the last
        /// solution added.
        /// </summary>
        public void createPartialSolutionsForVerticalLayout(RenderingContext rc, AreaStack stack, Solution sol, 
                GetAreaContext context,
                SolutionHelperAdaptor adaptor, int current_column_number) {

            ObjectWithAttributes block = adaptor.getBlock();
            FORegion region = stack.getRegion();

            adaptor.preprocess();

            // When widows and orphans forbid a split, the block gets no partial solutions unless
            // its first widows+orphans lines alone are taller than the region. Example: widows 2
            // and orphans 2 with four lines of 14 give 56, and a region of 50 lets the split go
            // ahead. A block with one child or fewer, or with no region, always returns here.
            if (adaptor.getWidowsOrphansPreventSplit(context.clipping)) {
                bool throw_it = false;
                if (adaptor.getChildElementsSize() > 1) {
                    // must be enough content to satisfy orphans + widows, if any
                    int widows = block.getWidows();
                    int orphans = block.getOrphans();
                    int i = 0;
                    int lineheights = 0;
                    // Summing stops at the first child that is not a line, so only the leading
                    // lines count.
                    for (; i < widows+orphans && i < adaptor.getChildElementsSize(); i++) {
                        ObjectWithAttributes obj = adaptor.getChildElementAt(i);
                        if (! (obj is FOLine))
                            break;
                        lineheights += obj.allocation_block_progression_dimension;
                    }
                    if (region != null && lineheights > region.allocation_block_progression_dimension)
                        throw_it = true;
                }
                if (!throw_it)
                    return;
            }

            // An empty block is not walked; it is offered as a single whole-element solution.
            if (adaptor.empty()) {
                SolutionHelper heh = new SolutionHelper();
                sol.addChild(heh.makeSolForEmptyBlock(stack, adaptor, adaptor.getBlock()));
                return;
            }

            // mps is the space available for this block's children.
            int mps = context.getMps();
            bool header_is_fo_table_header = adaptor.getHeadersAreFixed();
            bool forcesplit = adaptor.getAlwaysUseSplitCode();
            break_type bt = break_type.none;
            // child_block_index counts the children already committed to a solution. keepwithnext
            // holds the children after them that were accepted only as part of a keep group. The
            // next child to examine is always at child_block_index + keepwithnext.size().
            GenericList keepwithnext = new GenericList();
            // This value only ever grows. It sums the height of every child placed in this call,
            // leaving out absolutely positioned ones, so it is the part of mps already used and
            // not just the height of the pending keep group.
            int keepwithnext_size = 0;
            int child_block_index = 0;
            int reset_keepwithnext_size = 0;
            Solution child_block_sol = null;
            NormalFlowReferenceArea nra = stack.getNormalFlowReferenceArea();
            SpanReferenceArea sra = stack.getSpanReferenceArea();
            SubRegion mra = stack.getSubRegion();
            int current_page = rc.getPageNumberPhysical();
            // The physical page parity decides whether even-page and odd-page breaks are already
            // satisfied.
            bool current_page_is_even = (current_page % 2) == 0;

            if (adaptor.getChildElementsSize() < 1)
                return;

            // Counts how many further children must stay with the current one because of
            // row-spanning cells with keep-together. It drops by one for each child placed.
            int unsatisfied_rowspan_requirement = 0;
            adaptor.populateWidowOrphanValues(context);
            // Stays true while every child so far is a line, which is when the orphan rule
            // applies.
            bool first_pass_flag = true;
            // True when the block has not been split yet. It is passed to each child's
            // getAdditionalCostIfLastElementOnPage.
            bool dothis = !block.getHasBeenSplit();
            BlockOrInlineLevelNode child_block = null;
            // With forcesplit set, no child is fitted whole and control goes straight to the split
            // attempt after the loop, starting at child 0.
            while (
                    !forcesplit
        && (adaptor.getChildElementsSize() - (child_block_index + keepwithnext.size()) > 0)) {

                break_type break_type_before = break_type.none;
                break_type break_type_after = break_type.none;
                ObjectWithAttributes next_child_block = null;

                int idx = child_block_index + keepwithnext.size();
                child_block = (BlockOrInlineLevelNode)adaptor.getChildElementAt(idx);
                // next_child_block stays null for the last child. Its keep-with-previous settings
                // affect whether a break may follow the current child.
                if ((idx + 1) < adaptor.getChildElementsSize())
                    next_child_block = adaptor.getChildElementAt(idx+1);

                int ah = child_block.allocation_block_progression_dimension;

                int additionalCostIfLastElementOnPage =
                    child_block.getAdditionalCostIfLastElementOnPage(dothis);

                // For block-level children, the height includes the space before and after, and
                // their break-before and break-after are read.
                if (child_block is BlockLevelNode) {
                    BlockLevelNode bch = (BlockLevelNode)child_block;
                    ah += bch.space_before;
                    ah += bch.space_after;
                    break_type_before = bch.getPageOrColumnBreakBefore();
                    int span = child_block.getSpan();
                    // A child spanning several columns that would run past the last column forces
                    // a page break. Example: with 3 columns, current column 2 and span 2, 2 + 2 >
                    // 3, so break_type_before becomes page_before. A span of int.MaxValue is left
                    // alone.
                    if (span > 1 && span < int.MaxValue
                        && region.getColumnCount() > 1
                        && (current_column_number + span > region.getColumnCount())) {
                        break_type_before = break_type.page_before;
                    }
                    break_type_after = bch.getPageOrColumnBreakAfter(); 
                }

                // Absolutely positioned children take no flow height and always count as fitting.
                if (child_block.getIsAbsolutelyPositioned()) {
                        ah = 0;
                }

                bool at_top_of_page = context.getAtTopOfPage();
                bool at_top_of_column = context.getAtTopOfColumn();

                // Check break here
                bt = getTerminatingBreakType(mra, sra, nra,
                    at_top_of_page, at_top_of_column,
                    break_type_before, current_page_is_even);

                bool exactfit = false;
                if (child_block.getIsAbsolutelyPositioned()) {
                    exactfit = true;
                } else {
                    // Tests the space already used, plus this child, plus the extra cost charged
                    // if it ends the page. Example: mps 100, 40 used, height 30 and cost 5 give
                    // 100 >= 75, so it fits.
                    exactfit = mps >= (keepwithnext_size + ah + additionalCostIfLastElementOnPage);

                    // A table row may grow when its cells take their full height, so the row is
                    // tested again with that height. Example, continuing: newmps is 25 and a full
                    // height of 55 > 30 gives 100 >= 100, which still fits; a full height of 56
                    // would fail.
                    if (exactfit && child_block is FOTableRow) {
                        FOTableRow rch = (FOTableRow)child_block;
                        int newmps = mps - (keepwithnext_size + ah + additionalCostIfLastElementOnPage);
                        int full = rch.getHeightWithFullHeightCells(rc, newmps);
                        if (full > ah) {
                            exactfit = mps >= (keepwithnext_size + full + additionalCostIfLastElementOnPage);
                        }
                    }
                }

                // A pending break or a child that does not fit ends the walk. Without a break,
                // that child goes to the split attempt after the loop.
                if (break_type.none != bt || !exactfit) {
                    break;
                }

                // The current block should fit without any need to split it
                bool force_new_sol = false;
                if (reset_keepwithnext_size > 0 && ah < reset_keepwithnext_size) {
                    force_new_sol = false;
                    reset_keepwithnext_size -= ah;
                } else if (context.getAtTopOfPage()) {
                    force_new_sol = true;
                } else if (unsatisfied_rowspan_requirement > 0) {
                    force_new_sol = false;
                } else if (first_pass_flag && (child_block is FOLine) && (idx + 1 < context.orphans)) {
                    force_new_sol = false;
                } else if (adaptor.getRemainingLinesAreNotEnoughForWidows(idx)) {
                    force_new_sol = false;
                } else {
                    // Recomputes the rowspan requirement from cells with keep-together, keeping
                    // the larger of the old count and the new one.
                    int r = adaptor.getPendingRowspanForCellsWhichHaveKeepTogether(rc,
                        child_block, context.getMps());
                    if (r > 0)
                        unsatisfied_rowspan_requirement
                            = System.Math.Max(unsatisfied_rowspan_requirement, r);
                    if (unsatisfied_rowspan_requirement > 0) {
                        force_new_sol = false;
                    } else if (child_block.getHasKeepWithNextWithinPageOrColumn()) {
                        force_new_sol = false;
                    } else if (null != next_child_block
                        && next_child_block.getKeepWithPrevStrength() != 0) {
                        force_new_sol = false;
                    } else {
                        force_new_sol = true;
                    }
                }

                if (force_new_sol) {
                    // A block that fits may still contain a column or page break inside it;
                    // finding one turns this step into break handling. Other break kinds returned
                    // here are ignored.
                    if (child_block is BlockLevelNode) {
                        BlockLevelNode bch = (BlockLevelNode)child_block;
                        break_type x = PositionAndSplitHelper.containsChildrenWithPageOrColumnBreaks(rc,
                            bch, at_top_of_page, at_top_of_column);
                        if (break_type.column == x) {
                            bt = x;
                        } else if (break_type.page_before == x) {
                            bt = x;
                        } else if (break_type.page_after == x) {
                            bt = x;
                        }
                    }
                    if (break_type.none == bt) {
                        // Commits the group. The solution lists the committed prefix
                        // (child_block_index children), then the keep group, then this child, and
                        // the index moves past all of them. Its cumulative BPD is this child's
                        // bottom measured from the region's top.
                        child_block_sol = adaptor.getClassSpecificSolution();
                        child_block_sol.setCumulativeBPD(
                            (child_block.getCumulativeOffsetFromRegionV(stack) + child_block.allocation_block_progression_dimension),
                            child_block.getIsAbsolutelyPositioned());
                        child_block_sol.addFullyAcceptedBlocks(adaptor, child_block_index);
                        child_block_sol.addFullyAcceptedBlocks(keepwithnext, keepwithnext.size());
                        child_block_index += keepwithnext.size();
                        keepwithnext.clear();
                        child_block_sol.addFullyAcceptedBlock(child_block);
                        child_block_index++;
                        sol.addChild(child_block_sol);

                        // keepwithnext was just cleared, so the first branch applies at the top of
                        // a page in a column after the first, and it carries only a keep strength.
                        // Otherwise the keep count is 1 when this child keeps with next within the
                        // page or column, or the next child keeps with previous within the column,
                        // and 0 in other cases.
                        bool handled = false;
                        if (context.getAtTopOfPage()
                            && (null == keepwithnext || GenericList.empty(keepwithnext))
                            && nra != null
                            && nra.getColumnNumber() > 0
                            ) {
                            child_block_sol.keep_with_next_or_prev_strength = child_block.getKeepWithNextStrength();
                            handled = true;
                        }
                        if (!handled) {
                            child_block_sol.keep_with_next_blocks_count = keepwithnext.size();
                            if (child_block.getKeepWithNextOnPageOrColumn()) {
                                child_block_sol.keep_with_next_blocks_count++;
                            } else if (next_child_block != null && next_child_block.getKeepWithPrevWithinColumn()) {
                                child_block_sol.keep_with_next_blocks_count++;
                            } 
                        }
                        reset_keepwithnext_size = 0;

                    } else {
                        // Handles a break inside the child. Its partial solutions are built in a
                        // copy of the context, under a solution that lists the accepted prefix and
                        // the keep group first. child_block_index is not advanced, and the break
                        // found then ends the loop and is stored on the last solution.
                        GetAreaContext ac2 = new GetAreaContext(context);
                        ac2.setMps(mps);
                        ac2.setAtTopOfPage(context, sol);
                        ac2.parent = block;
                        adaptor.populateWidowOrphanValues(ac2);
                        Solution child_block_sol2 = adaptor.getClassSpecificSolution();
                        child_block_sol2.addFullyAcceptedBlocks(adaptor, child_block_index);
                        child_block_sol2.addFullyAcceptedBlocks(keepwithnext, keepwithnext.size());
                        SupportsPartialSolutions pss = (SupportsPartialSolutions)child_block;
                        pss.getPartialSolutions(rc, stack, child_block_sol2, ac2, current_column_number);
                        if (child_block_sol2.getSubSolutionCount() > 0) {
                            sol.addChild(child_block_sol2);
                            context.setAtTopOfPage(false).setAtTopOfColumn(false);
                        }

                    }

                } else {
                    // Not a break point: the child joins the keep group but still gets a solution.
                    // That solution lists everything accepted so far and is marked with the group
                    // size as its keep count, and with the stronger of this child's keep-with-next
                    // and the next child's keep-with-previous.
                    keepwithnext.push_back(child_block);
                    child_block_sol = adaptor.getClassSpecificSolution();
                    child_block_sol.setCumulativeBPD(
                        (child_block.getCumulativeOffsetFromRegionV(stack) + child_block.allocation_block_progression_dimension),
                        child_block.getIsAbsolutelyPositioned());
                    child_block_sol.keep_with_next_blocks_count = keepwithnext.size();
                    child_block_sol.addFullyAcceptedBlocks(adaptor, child_block_index);
                    child_block_sol.addFullyAcceptedBlocks(keepwithnext, keepwithnext.size());
                    // Set to one less than the current rowspan requirement, which counts this
                    // child as placed.
                    child_block_sol.unsatisfied_rowspan_requirement = unsatisfied_rowspan_requirement - 1;
                    int ki = child_block.getKeepWithNextStrength();
                    int kp = 0;
                    if (null != next_child_block) {
                        kp = next_child_block.getKeepWithPrevStrength();
                    }
                    child_block_sol.keep_with_next_or_prev_strength = System.Math.Max(ki, kp);
                    // Lines inside the orphan range (idx < orphans on the first pass) or the widow
                    // range get a keep strength of at least 999999.
                    if (first_pass_flag && (child_block is FOLine) && (idx < context.orphans)) {
                        child_block_sol.keep_with_next_or_prev_strength
                            = System.Math.Max(child_block_sol.keep_with_next_or_prev_strength, 999999);
                    } else if (adaptor.getRemainingLinesAreNotEnoughForWidows(idx)) {
                        child_block_sol.keep_with_next_or_prev_strength
                            = System.Math.Max(child_block_sol.keep_with_next_or_prev_strength, 999999);
                    }
                    sol.addChild(child_block_sol);
                }
                // Once any child has been placed, the walk is no longer at the top of the page or
                // the column.
                context.setAtTopOfPage(false).setAtTopOfColumn(false);
                if (! child_block.getIsAbsolutelyPositioned()) {
                    keepwithnext_size += ah;
                }

                // A break-after ends the walk after this child has been placed, and it becomes the
                // terminating break.
                if (break_type.none != break_type_after) {
                    // can't put another block on the current page
                    bt = break_type_after;
                    break;
                }
                if (break_type.none != bt) {
                    break;
                }

                if (unsatisfied_rowspan_requirement > 0)
                    unsatisfied_rowspan_requirement--;

                // first_pass_flag clears at the first child that is not a line and is never set
                // again.
                if (first_pass_flag && !(child_block is FOLine)) {
                    first_pass_flag = false;
                }
            }

            // The break type goes on the last child solution, so the break follows that solution;
            // no split is attempted.
            if (bt != break_type.none) {
                if (null != sol) {
                    if (sol.getSubSolutionCount() > 0) {
                        Solution last = (Solution)sol.getSubSolutions().last();
                        last.terminating_break_type = bt;
                    }
                }
                return;
            }

            // Children remain after the walk. The first of them, which either did not fit or was
            // reached because forcesplit was set, is offered for splitting if the adaptor allows
            // it.
            if ((adaptor.getChildElementsSize() > (child_block_index + keepwithnext.size()))) {

                int idx = child_block_index + keepwithnext.size();
                child_block = (BlockOrInlineLevelNode)adaptor.getChildElementAt(idx);

                if (!adaptor.getTypeCannotBeSplit(child_block)
                    && adaptor.shouldTryAndSplitRow(rc, child_block_index, keepwithnext.size(), mps, context)) {
                    // A child that cannot produce partial solutions is logged, and no split
                    // solution is added for it.
                    if (!(child_block is SupportsPartialSolutions)) {
                        Logger.getLogger().info(child_block.GetType().Name + " does not support SupportsPartialSolutions");
                        return;
                    }
                    SupportsPartialSolutions pss = (SupportsPartialSolutions)child_block;
                    GetAreaContext ac = new GetAreaContext(context);
                    // The split child gets only the space left after the children placed above it,
                    // and a table row also loses the last-on-page cost. Example: mps 500, 420 used
                    // and a cost of 10 give the row 70.
                    ac.setMps(mps - keepwithnext_size);
                    if (child_block is FOTableRow)
                        ac.reduceMpsBy(
                            child_block.getAdditionalCostIfLastElementOnPage(dothis));
                    ac.setAtTopOfPage(context, sol);
                    ac.parent
                        = block;
                    adaptor.populateWidowOrphanValues(ac);
                    Solution ch_sol = adaptor.getClassSpecificSolution();
                    ch_sol.addFullyAcceptedBlocks(adaptor, child_block_index);
                    ch_sol.addFullyAcceptedBlocks(keepwithnext, keepwithnext.size());
                    // When any child is placed before it, the split child is not at the top of the
                    // page.
                    if (child_block_index + keepwithnext.size() > 0) {
                        ac.setAtTopOfPage(false);
                    }
                    int adjust = 0;
                    pss.getPartialSolutions(rc, stack, ch_sol, ac, current_column_number);
                    // The split solution is added only if the child produced at least one
                    // sub-solution.
                    if (ch_sol.getSubSolutionCount() > 0) {
                        if (false == header_is_fo_table_header
                            && false == forcesplit
                            && child_block is FOTableRow) {

                            FOTableRow tableRow = (FOTableRow)child_block;
                            int header_height = 0;
                            int footer_height = 0;
                            if (idx > 0) {
                                FOTableRow prevtableRow = (FOTableRow)adaptor.getChildElementAt(idx - 1);
                                header_height = prevtableRow.getPrevailingHeaderHeight();
                                footer_height = prevtableRow.getPrevailingFooterHeight();
                            }

                            int header_height_now = tableRow.getPrevailingHeaderHeight();
                            int footer_height_now = tableRow.getPrevailingFooterHeight();
                            adjust = footer_height_now + header_height_now - header_height + footer_height;
                        }
                        sol.addChild(ch_sol);
                        context.setAtTopOfPage(false);
                    }
                }
            }
        }

        /// <summary>
        /// Marks the new head as a middle part if the block was already split, and as the head part
        /// otherwise.
        /// </summary>
        private static void setLeadingTrailingFlagsOnHead(ObjectWithAttributes block, ObjectWithAttributes head) {
            if (block.getHasBeenSplit()) {
                head.setPart(ibex4.constants.ePart.middle);
            } else {
                head.setPart(ibex4.constants.ePart.head);
            }
        }

        /// <summary>
        /// Moves the fully accepted children of best from the front of the adaptor into head. Each
        /// one is reparented and, when the adaptor asks for it, removed from the region's
        /// unpositioned list. The loop stops early if the adaptor runs out. If best has
        /// sub-solutions, the first one guides the split of the child that is now first in the
        /// adaptor, and the returned piece is appended to head. Returns true only when that child
        /// split produced a piece.
        /// </summary>
        private bool performSimpleSplit(RenderingContext rc, AreaStack stack, FORegion region,
                    Solution best, SolutionHelperAdaptor adaptor, GenericList regionUnpositionedBlocks, 
                    BlockLevelNode head, int current_column_number) {

            bool split_done_flag = false;

            for (int i = 0; !adaptor.empty() && i < best.fully_accepted_blocks_collection.size(); i++) {
                ObjectWithAttributes ch = adaptor.remove_first();
                adaptor.addChildElementToHeadElement(head, ch);
                ch.setParent(head);
                if (adaptor.updateUnpositionedBlockList())
                    regionUnpositionedBlocks.remove(ch);
            }

            if (best.getSubSolutionCount() > 0) {

                GenericList children = best.getSubSolutions();
                Solution bestForChild = (Solution)children.first();

                ObjectWithAttributes newChildBlock = adaptor.first();
                if (newChildBlock is BlockLevelNode) {
                    BlockLevelNode childBlock = (BlockLevelNode)newChildBlock;
                    BlockLevelNode newChildBlock2 = childBlock.split(rc, stack, region, bestForChild, regionUnpositionedBlocks, current_column_number);
                    if (newChildBlock2 != null) {
                        adaptor.addChildElementToHeadElement(head, newChildBlock2);
                        newChildBlock2.setParent(head);
                        split_done_flag = true;
                    }
                }

            }
            return split_done_flag;
        }

        /// <summary>
        /// Splits the block at best. head is a new object of the same class, initialised from block
        /// and marked as a head or middle part. The accepted children and any split piece move into
        /// head, and the children still in the adaptor are not moved. Footnotes are moved to head
        /// before the float removal and the post-split processing, which are told whether a child
        /// was split.
        /// </summary>
        public BlockLevelNode splitForVerticalLayout(RenderingContext rc, AreaStack stack,
                    FORegion region, Solution best, SolutionHelperAdaptor adaptor, GenericList regionUnpositionedBlocks, int current_column_number) {

            ObjectWithAttributes block = adaptor.getBlock();
            bool split_done_flag = false;

            // Clone this object.
            BlockLevelNode head = adaptor.createObjectOfSameClass(rc);

            head.initialiseHead(block);
            setLeadingTrailingFlagsOnHead(block, head);

            if (block is FOBlock) {
                split_done_flag = performSimpleSplit(rc, stack, region, best, adaptor,
                       regionUnpositionedBlocks, head, current_column_number);
            } else {
                split_done_flag = performSimpleSplit(rc, stack, region, best, adaptor,
                       regionUnpositionedBlocks, head, current_column_number);
            }

            if (head != null) {
                adaptor.moveFootnotes(head);
                adaptor.postSplitFloatRemoval(rc, stack, region, head);
                adaptor.postSplitProcessing(rc, stack, region, head, split_done_flag, current_column_number);
            }
            return head;
        }

        /// <summary>
        /// Builds one grouping solution in which every child is tried against the same full space
        /// mps, as for children placed side by side. A child that fits and has no inner break is
        /// accepted whole; any other child adds its own partial solutions. If any child adds none,
        /// the method returns without adding the group, so the block is offered only when every
        /// child can be handled.
        /// </summary>
        public void createPartialSolutionsForHorizontalLayout(RenderingContext rc, AreaStack stack, 
                Solution sol, 
                GetAreaContext context,
                SolutionHelperAdaptor adaptor, int current_column_number) {

            ObjectWithAttributes block = adaptor.getBlock();
            adaptor.preprocess();

            if (adaptor.empty()) {
                return;
            }

            // If any child cannot be split, no partial solution is offered at all.
            if (!adaptor.getAllElementsCanBeSplit(rc, context)) {
                return;
            }

            bool atTopOfPageThisTime;
            int mps = context.getMps();
            GetAreaContext ac2 = new GetAreaContext(context);
            ac2.setMps(mps);
            ac2.setAtTopOfPage(context, sol);
            Solution grsol = adaptor.getClassSpecificSolution();
            // The block itself is enumerated, and each item is cast to BlockLevelNode.
            foreach (BlockLevelNode bln in (System.Collections.IEnumerable)block) {
                int ah = bln.allocation_block_progression_dimension;
                if (ah <= ac2.getMps()) {
                    atTopOfPageThisTime = context.getAtTopOfPage();
                    bool atTopOfColumnThisTime = context.getAtTopOfColumn();

                    break_type bt = PositionAndSplitHelper.containsChildrenWithPageOrColumnBreaks(rc,
                        bln, atTopOfPageThisTime, atTopOfColumnThisTime);

                    if (break_type.none == bt) {
                        Solution child_column_sol = adaptor.getClassSpecificSolutionForChild(bln);
                        child_column_sol.setCumulativeBPD(
                            (bln.getCumulativeOffsetFromRegionV(stack) + ah), false);
                        child_column_sol.accept_entire_element = true;
                        child_column_sol.addFullyAcceptedBlock(bln);
                        grsol.addChild(child_column_sol);
                    } else {
                        int countBefore = grsol.getSubSolutionCount();
                        bln.getPartialSolutions(rc, stack, grsol, ac2, current_column_number);
                        if (grsol.getSubSolutionCount() == countBefore) {
                            return;
                        }
                    }
                } else {
                    int countBefore = grsol.getSubSolutionCount();
                    bln.getPartialSolutions(rc, stack, grsol, ac2, current_column_number);
                    if (grsol.getSubSolutionCount() == countBefore) {
                        return;
                    }
                }
            }

            sol.addChild(grsol);
        }

        /// <summary>
        /// Builds the head for a side-by-side split. Each child that has its own sub-solution in
        /// best is split by that solution, and the piece is added to head; children without one
        /// contribute nothing. Footnotes are then moved and post-split processing runs, without the
        /// float removal done in the vertical case.
        /// </summary>
        public BlockLevelNode splitForHorizontalLayout(RenderingContext rc, AreaStack stack,
                FORegion region, Solution best,
                SolutionHelperAdaptor adaptor, GenericList regionUnpositionedBlocks, int current_column_number) {

            ObjectWithAttributes block = adaptor.getBlock();

            // Clone this object.
            BlockLevelNode head = adaptor.createObjectOfSameClass(rc);

            head.initialiseHead(block);
            setLeadingTrailingFlagsOnHead(block, head);

            bool split_done_flag = false;
            if (best.getSubSolutionCount() > 0) {

                for (int k = 0; k < adaptor.getChildElementsSize(); k++) {
                    BlockLevelNode child_block = (BlockLevelNode)adaptor.getChildElementAt(k);

                    Solution bestForChild = best.getSubsolutionFor(child_block);

                    if (bestForChild == null) {
                        // we know that this block should be discarded
                    } else {
                        ObjectWithAttributes ma = child_block.split(rc, stack, region, bestForChild, regionUnpositionedBlocks, current_column_number);
                        adaptor.addChildElementToHeadElement(head, ma);
                    }
                }
            }

            if (head != null) {
                adaptor.moveFootnotes(head);
                adaptor.postSplitProcessing(rc, stack, region, head, split_done_flag, current_column_number);
            }

            return head;
        }

        /// <summary>
        /// Starts the recursive collection with an empty list and returns it.
        /// </summary>
        private GenericList getListOfSplitObjectsFromSolution(Solution sol) {

            GenericList list = new GenericList();
            getListOfSplitObjectsFromSolution(sol, list);
            return list;
        }

        // Add only those objects which are split, and which have sub-solutions
        private void getListOfSplitObjectsFromSolution(Solution sol, GenericList list) {
            // A solution that accepts nothing or the entire element adds nothing, and its
            // descendants are not visited. Neither are those of a solution with no block being
            // split. The result is in pre-order, so a parent's block comes before its descendants'
            // blocks.
            if (sol.accept_nothing)
                return;
            if (sol.accept_entire_element)
                return;
            object block = sol.getBlockBeingSplit();
            if (block != null) {
                if (sol.getSubSolutionCount() > 0 || false == GenericList.empty(sol.fully_accepted_blocks_collection)) {
                    list.push_back(block);
                }
                GenericList children = sol.getSubSolutions();
                if (false == GenericList.empty(children)) {
                    foreach (Solution s in children) {
                        getListOfSplitObjectsFromSolution(s, list);
                    }
                }
            }

        }

    } // class
} // ns
