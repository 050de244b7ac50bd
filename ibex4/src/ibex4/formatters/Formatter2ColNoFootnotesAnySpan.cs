/*
 * Lays out a list of block-level nodes into a region's main reference area as a sequence of span
 * reference areas. getSRASets splits the blocks into runs that agree on whether they span all
 * columns. Span-all runs go through a one-column pass of the Formatter1ColNoFootnotes
 * subformatter; other runs go through layoutEachColumn, which fills columns in turn and reshapes
 * later columns around blocks spanning several columns. A multi-column run that is not last is
 * balanced by trial layouts on cloned blocks that search for the smallest height that still fits.
 * The AreaStack is pushed and popped in matched pairs around each area, and leftover blocks go to
 * the caller's overflow list.
 */
using System;

using ibex4.collections;
using ibex4.constants;
using ibex4.layout;
using ibex4.formattingobjects;
using ibex4.logical;
using ibex4.renderer;
using ibex4.regions;
using ibex4.visitors;

namespace ibex4.formatters
{
    // This class will coordinate the formation of text frames - or columns, based upon Region.getColumnCount()
    // and a "score heuristic" that will try to find the best breaking points for columns
    // if the input text would overflow one page.

    // These frames or columns will always be grouped into a Span Reference Area (the area between
    // a "split" of columns and a following "split" of columns or a footnote) or into a Region reference area.

    // This class will create a SpanReferenceArea for the current run of blocks or columns - and within that SRA
    // create a NormalFlowText Area for each column.

    // The job of this class is to divide a list of blocks into NRAs, and to find the best breaking points for these
    // NRAs that preserve "page integrity" - that breaking mainly on implied page boundaries, keeping text properties stays
    // together, and to preserve table integrity wherever possible.

    // This version of the class will handle Span-All and "long" Spans that will require positioning that is unused for the SC.

    // This class serves to position Region columns and Span columns.

    class Formatter2ColNoFootnotesAnySpan
    {
        /// <summary>
        /// Only passed to the subformatter in the constructor.
        /// </summary>
        private int _master_region_height;
        private FormatHelper _helper;
        private Formatter1ColNoFootnotes _subformatter;
        private SolutionSet _solution_set = new SolutionSet();

        public Formatter2ColNoFootnotesAnySpan(int master_region_height)
        {
            _master_region_height = master_region_height;
            _helper = new FormatHelper();
            _subformatter = new Formatter1ColNoFootnotes(_master_region_height);
        }

        /// <summary>
        /// Groups consecutive blocks into runs, starting a new run only when the value read through
        /// span_property switches between "all" and anything else. For example, span values none,
        /// none, all, all, none give three runs: [none, none], [all, all], [none]. Any two
        /// non-"all" values count as the same.
        /// </summary>
        private GenericList getSRASets(GenericList blocks)
        {
            // The property id passed to block.get; the specified text of its value is compared
            // with "all".
            const short span_property = 141;

            GenericList sets = new GenericList();
            GenericList current = null;
            BlockOrInlineLevelNode previous = null;
            string previous_span_spec = "";

            // The foreach casts every element of blocks to BlockLevelNode.
            foreach (BlockLevelNode block in blocks)
            {
                if (previous == null)
                {
                    current = new GenericList();
                    current.push_back(block);
                    sets.push_back(current);
                    previous_span_spec = block.get(span_property).getSpecifiedWithUnits();
                }
                else
                {
                    string this_span_spec = block.get(span_property).getSpecifiedWithUnits();

                    bool new_group = false;
                    if ("all".Equals(previous_span_spec))
                    {
                        if ("all".Equals(this_span_spec))
                        {
                            new_group = false;
                        }
                        else
                        {
                            new_group = true; // block with span all comes after one that is not all
                        }
                    }
                    else
                    {
                        if ("all".Equals(this_span_spec))
                        {
                            new_group = true; // block with "NOT all" comes after one that is all
                        }
                        else
                        {
                            new_group = false; // same column count for this and the previous block
                        }
                    }

                    if (!new_group)
                    {
                        current.push_back(block);
                    }
                    else
                    {
                        current = new GenericList();
                        current.push_back(block);
                        sets.push_back(current);
                    }
                    previous_span_spec = this_span_spec;
                }
                previous = block;
            }
            return sets;
        }

        /// <summary>
        /// Pushes the main reference area for the whole call, then lays out each run in order. The
        /// height of each placed span area is added to the main area's cumulative height, so the
        /// next run starts below it. The loop stops at the first run that leaves overflow or ends
        /// in a page break. The result of the last run laid out is returned.
        /// </summary>
        public FormattingResult format(RenderingContext rc, FORegion region,
                                       AreaStack stack, GenericList blocks,
                                       int available_b_p_d, Spacing spacing, GenericList overflow)
        {
            // make a copy we can change
            Spacing lspacing = (Spacing)spacing.Clone();

            GenericList blockSets = getSRASets(blocks);

            MainReferenceArea MainReferenceArea = region.getMainReferenceArea();

            // Popped at the end of format, so the run layouts see the main area as their enclosing
            // area.
            stack.push(MainReferenceArea);

            GenericList common_overflow = new GenericList();

            SpanReferenceArea sra = null;
            bool first_sra_at_top_of_page = true;
            bool first_column_on_page = true;

            FormattingResult fr = new FormattingResult();

            int sra_number = 0;
            foreach (GenericList bTest in blockSets)
            {
                // A reference comparison marks the final run; only that run skips the height
                // search in positionSpanNotAll.
                bool is_last_sra = Object.ReferenceEquals(bTest, blockSets.last());
                BlockLevelNode first_in_group = (BlockLevelNode)bTest.first();

                // Each run starts from a fresh clone of the caller's spacing, so spacing changes
                // made by one run do not carry into the next.
                Spacing sspacing = (Spacing)spacing.Clone();

                if (first_in_group.isSpanAll())
                {
                    // Spacing changes, placement and overflow all come back through fr, and fr.sra
                    // is the area that was created.
                    fr = positionSpanAll(rc, stack, bTest, sspacing, common_overflow, first_sra_at_top_of_page, first_column_on_page, sra_number);
                    sra = fr.sra;
                }
                else
                {
                    fr = positionSpanNotAll(rc, stack, bTest, sspacing, common_overflow, is_last_sra, first_sra_at_top_of_page, sra_number);
                    sra = fr.sra;
                }

                // Only a run that took height clears the top-of-page flags, so after an empty run
                // the next run is still treated as first on the page.
                if (sra.allocation_block_progression_dimension > 0)
                {
                    first_sra_at_top_of_page = false;
                    first_column_on_page = false;
                    MainReferenceArea.cumulative_block_progression_dimension += sra.allocation_block_progression_dimension;
                }

                if (!GenericList.empty(common_overflow) || fr.getIsAPageBreak())
                {
                    if (!GenericList.empty(common_overflow))
                    {
                        overflow.add_range(common_overflow);
                    }
                    // The helper gets blockSets and the index of the run that stopped, so the runs
                    // from there on end up in overflow.
                    _helper.addAllRemainingSRASetsToOverflow(blockSets, sra_number, overflow);
                    break;
                }
                sra_number++;
            }

            // Drops span areas that received no blocks, and rebuilds the main area's contents only
            // when at least one was dropped.
            if (!MainReferenceArea.empty())
            {
                GenericList nonEmpty = new GenericList();
                foreach (SpanReferenceArea sra_test in MainReferenceArea)
                {
                    if (sra_test.getHasAnyBlocks())
                    {
                        nonEmpty.push_back(sra_test);
                    }
                }
                if (GenericList.size(nonEmpty) != MainReferenceArea.size())
                {
                    MainReferenceArea.clear();
                    MainReferenceArea.add_range(nonEmpty);
                }

                if (!MainReferenceArea.empty())
                {
                    // If trailing kept-together blocks were pulled back into overflow, the result
                    // is marked as overflowing even when the last run itself fitted.
                    bool has_removed_areas = removeKeptSpanReferenceAreas(rc, MainReferenceArea, overflow);

                    if (has_removed_areas)
                    {
                        if (fr != null)
                        {
                            if (!fr.overflow)
                            {
                                fr.overflow = true;
                            }
                        }
                    }
                }
            }
            // Matches the push of the main reference area at the start of format.
            stack.pop(); // target main reference area

            return fr;
        }

        /// <summary>
        /// Creates a span-all area holding a single reference area numbered column 0. The
        /// one-column subformatter then places the blocks in the height left in the sub-region,
        /// that is allocation minus cumulative. The sub-region is read after both pushes, so the
        /// new areas' widths and margins apply. The span area is attached to the result so format
        /// can measure its height.
        /// </summary>
        private FormattingResult positionSpanAll(RenderingContext rc, AreaStack stack,
                              GenericList blocks, Spacing spacing, GenericList overflow, bool at_top_of_page, bool at_top_of_column,
                                                 int sra_number)
        {
            SpanReferenceArea sra = _helper.createSRA_All(rc, stack);
            _helper.positionSRA(rc, stack, sra);

            stack.push(sra);
            NormalFlowReferenceArea nra = _helper.createNRA(rc, stack, 0);

            // push to pick up width information in the absence of actual columns - still need to account for side margins, etc.
            stack.push(nra);

            FORegion region = stack.getRegion();
            SubRegion available = stack.getSubRegion();

            // compress means to shrink (if possible) to fit into one column and not overflow past the end of the region
            int column_number = 0;
            FormattingResult return_me = _subformatter.format_score_cut(rc, region, stack, blocks, available.allocation_block_progression_dimension - available.cumulative_block_progression_dimension, spacing, overflow, true, at_top_of_page, at_top_of_column, sra_number, column_number);

            stack.pop();
            stack.pop();

            return_me.sra = sra;
            return return_me;
        }

        // lays out a run of blocks that do not span all columns
        private FormattingResult positionSpanNotAll(RenderingContext rc, AreaStack stack,
                               GenericList blocks_in, Spacing spacing, GenericList overflow, bool is_last_sra, bool at_top_of_page,
                               int sra_number)
        {
            SubRegion available = stack.getSubRegion();
            int prev_bpd = available.allocation_block_progression_dimension;
            int prev_total = available.cumulative_block_progression_dimension;

            // The last run on the page is filled column by column at the full remaining height;
            // earlier runs go through the search for the smallest height at which they still fit.
            if (is_last_sra)
            {
                // position the columns one after the other
                return positionSpanNotAll_NoRearrange(rc, stack, blocks_in, spacing, overflow, at_top_of_page, sra_number);
            }
            else
            {
                return positionSpanNone_Rearrange(rc, stack, blocks_in, spacing, overflow, is_last_sra, at_top_of_page, sra_number);
            }
        }

        // does the job of fitting each column one after the other
        private FormattingResult positionSpanNotAll_NoRearrange(RenderingContext rc, AreaStack stack,
                              GenericList blocks, Spacing spacing, GenericList overflow, bool at_top_of_page, int sra_number)
        {
            // Get SubRegion Details

            SubRegion available = stack.getSubRegion();
            // The height left below what earlier runs have already used in this sub-region.
            int avail = available.allocation_block_progression_dimension - available.cumulative_block_progression_dimension;

            // always call this function to layout the entire page - only one call to this.
            FormattingResult fr = layoutEachColumn(rc, stack, avail, blocks, spacing, overflow, at_top_of_page, sra_number);

            return fr;
        }



        /// <summary>
        /// Runs one trial layout at avail_this_attempt on cloned blocks, a cloned spacing and a
        /// private overflow list, so the real blocks and the caller's overflow are not changed. The
        /// trial span area is then removed from main_ref_area. A trial that overflows or ends with
        /// keep-with-next blocks raises data.av_min to this height. Otherwise it lowers data.av_max
        /// and, when recording, appends a RearrangeAttempt holding whether the columns came out
        /// unbalanced. Returns the cloned blocks as the trial laid them out.
        /// </summary>
        private GenericList positionSpanNone_Rearrange_OneAttempt(RenderingContext rc, AreaStack stack,
                              GenericList blocks, Spacing spacing, GenericList overflow, bool is_last_sra, bool at_top_of_page, int sra_number,
                              int avail_this_attempt, SubRegion main_ref_area, AttemptData data, GenericList attempts, bool record_this_attempt)
        {
            // setup within test

            GenericList tblocks = clone(blocks);
            Spacing tspacing = (Spacing)spacing.Clone();
            GenericList toverflow = new GenericList();
            // The parameter is recomputed here: only the first run on the page counts as being at
            // the top.
            at_top_of_page = (bool)(sra_number == 0);

            // With OK column count determined - try to put stuff into the right number of columns.
            FormattingResult fr = layoutEachColumn(rc, stack, avail_this_attempt, tblocks, tspacing, toverflow, at_top_of_page, sra_number);

            SpanReferenceArea sra = fr.sra;

            // clean-up section

            main_ref_area.remove_last();

            if (!GenericList.empty(toverflow) || (fr.keep_with_next_blocks_count > 0))
            {
                data.av_min = avail_this_attempt;
            }
            else
            {
                data.av_max = avail_this_attempt;
                if (record_this_attempt)
                {
                    if (attempts != null)
                    {
                        RearrangeAttempt av_attempt = new RearrangeAttempt(avail_this_attempt);
                        if(fr != null)
                            if (fr.sra != null)
                                av_attempt.left_col_is_smaller = fr.sra.getColumnsAreUnbalanced();

                        attempts.push_back(av_attempt);
                    }
                }
            }
            return tblocks;
        }

        /// <summary>
        /// Searches by trial layouts for the smallest height at which this run fits without
        /// overflow, then lays out the real blocks once at the chosen height. Two passes of up to
        /// 30 probes each narrow the range [av_min, av_max]: the first pass bisects, and the second
        /// probes nearer av_max. Each fitting probe is recorded in attempts, and those records
        /// decide the final height.
        /// </summary>
        private FormattingResult positionSpanNone_Rearrange(RenderingContext rc, AreaStack stack,
                              GenericList blocks_in, Spacing spacing, GenericList overflow, bool is_last_sra, bool at_top_of_page, int sra_number)
        {
            // Get SubRegion Details

            SubRegion available = stack.getSubRegion();
            int avail = available.allocation_block_progression_dimension - available.cumulative_block_progression_dimension;

            // if this regions has explicit breaks - then don't rearrange
            ContainsChildrenWithBreaksVisitor r_and_c = new ContainsChildrenWithBreaksVisitor(true, true, at_top_of_page);
            // The visitor is built with at_top_of_page. A true result skips the height search and
            // lays the run out once at the full remaining height.
            blocks_in.accept(r_and_c);

            if (r_and_c.getResult())
            {
                return layoutEachColumn(rc, stack, avail, blocks_in, spacing, overflow, at_top_of_page, sra_number);
            }

            // Column Length Approach -- Multiple Attempts!

            // at this point - we know we have "too many blocks" for the proposed columns
            GenericList attempts = new GenericList();

            // A cap on probes per pass; the step-size and minimum-height checks below can end a
            // pass sooner.
            const int max_iterations = 30;
            // The smallest change between successive probes worth trying. Three times this, 18000,
            // is the range above which the second pass uses the 1.3 divisor.
            int granularity_of_granularity = 6000;
            bool is_not_balanced_set_by_some_attempt = false;

            // Each pass restarts from the bounds [0, avail], but attempts accumulates across both
            // passes.
            for (int i = 0; i < 2; i++)
            {
                int avail_this_attempt = avail;

                AttemptData data = new AttemptData();
                int prev_test = 0;

                data.av_min = 0;
                data.av_max = avail;

                for (int j = 0; j < max_iterations; j++)
                {
                    if (i == 0)
                    {
                        // Bisection: with av_min 0 and av_max 60000 the first probe is 30000. If
                        // that probe fits, av_max becomes 30000 and the next probe is 15000.
                        avail_this_attempt = (data.av_min + ((data.av_max - data.av_min) / 2));
                    }
                    else
                    {
                        // Dividing the range by 1.3 puts the probe about 77% of the way up: av_min
                        // 0 and av_max 60000 give 46153. Ranges of 18000 or less fall back to
                        // bisection.
                        float golden_ratio_rev = 1.3f;
                        if ((data.av_max - data.av_min) > (granularity_of_granularity * 3 / 1))
                        {
                            avail_this_attempt = data.av_min + (int)((data.av_max - data.av_min) / golden_ratio_rev);
                        }
                        else
                        {
                            avail_this_attempt = data.av_min + ((data.av_max - data.av_min) / 2);
                        }
                    }

                    // Ends the pass when the probe moved less than 6000 from the previous one or
                    // fell below 12000. On the first probe prev_test is 0, so only the 12000 floor
                    // can stop it.
                    if ((Math.Abs(avail_this_attempt - prev_test) < granularity_of_granularity) ||
                        (avail_this_attempt < 12000))
                    {
                        break;
                    }

                    positionSpanNone_Rearrange_OneAttempt(rc, stack, blocks_in, spacing, overflow, is_last_sra, at_top_of_page, sra_number, avail_this_attempt, available, data, attempts, true);

                    prev_test = avail_this_attempt;
                }

                // Checked after each pass over all attempts so far; one attempt with
                // left_col_is_smaller false is enough to set the flag.
                foreach (RearrangeAttempt att in attempts)
                {
                    if (!att.left_col_is_smaller)
                    {
                        is_not_balanced_set_by_some_attempt = true;
                    }
                }
            }

            // When no recorded attempt has left_col_is_smaller false, including when there are no
            // attempts at all, one unrecorded trial is run at int.MaxValue. The top offsets of its
            // laid-out blocks that are at least half of avail then become further candidate
            // heights.
            if (!is_not_balanced_set_by_some_attempt)
            {
                // try each possible break

                AttemptData alt_data = new AttemptData();
                alt_data.av_min = 0;
                alt_data.av_max = avail;

                // unbounded both directions
                GenericList results = positionSpanNone_Rearrange_OneAttempt(rc, stack, blocks_in, spacing, overflow, is_last_sra, at_top_of_page, sra_number, int.MaxValue, available, alt_data, null, false);
                if (!GenericList.empty(results))
                {
                    GenericList linked_list = new GenericList();
                    foreach (ObjectWithAttributes osrn in results)
                    {
                        // For example, with avail 40000 a block at offset 25000 becomes a
                        // candidate and one at 15000 does not.
                        int test = osrn.allocation_offset_top_edge;

                        if (test >= (avail / 2))
                        {
                            linked_list.push_back(test);
                        }
                    }

                    foreach (int test in linked_list)
                    {
                        // These trials share alt_data, and each one that fits is appended to
                        // attempts.
                        positionSpanNone_Rearrange_OneAttempt(rc, stack, blocks_in, spacing, overflow, is_last_sra, at_top_of_page, sra_number, test, available, alt_data, attempts, true);
                    }
                }
            }

            // now that I have the results of the minumum heights that fit - determine what the smallest index is
            // to choose the final result

            if (GenericList.empty(attempts))
            {
                // No height fitted. The first run on the page is laid out at the full height as it
                // is, and its own overflow goes to the caller.
                if (sra_number == 0)
                {
                    FormattingResult fr = layoutEachColumn(rc, stack, avail, blocks_in, spacing, overflow, at_top_of_page, sra_number);

                    SpanReferenceArea sra = fr.sra;

                    return fr;
                }

                // For a later run, a trial on clones at the full height checks for trailing
                // keep-with-next blocks before the real blocks are touched; the trial area is
                // removed again.
                GenericList tblocks = clone(blocks_in);
                Spacing tspacing = (Spacing)spacing.Clone();
                GenericList toverflow = new GenericList();
                at_top_of_page = (bool)(sra_number == 0);

                // With OK column count determined - try to put stuff into the right number of columns.
                FormattingResult lr = layoutEachColumn(rc, stack, avail, tblocks, tspacing, toverflow, at_top_of_page, sra_number);

                available.remove_last();

                if (lr.keep_with_next_blocks_count > 0)
                {
                    // The whole run moves to overflow and the real list is emptied, so none of the
                    // run stays in this area. The trial result is returned marked as overflowing.
                    overflow.add_range(blocks_in);
                    blocks_in.clear();
                    lr.overflow = true;
                    return lr;
                }
                else
                {
                    FormattingResult fr = layoutEachColumn(rc, stack, avail, blocks_in, spacing, overflow, at_top_of_page, sra_number);

                    SpanReferenceArea sra = fr.sra;

                    return fr;
                }
            }
            else
            {
                // Picks the smallest fitting height among all attempts, but if any attempt has
                // left_col_is_smaller false, only those attempts count. For example, attempts
                // 30000 (true) and 34000 (false) give 34000; if both were true the result would be
                // 30000.
                int desired_balanced_height = avail;
                int desired_left_right_height = avail;

                foreach (RearrangeAttempt att in attempts)
                {
                    if (!att.left_col_is_smaller)
                    {
                        is_not_balanced_set_by_some_attempt = true;
                        desired_left_right_height = Math.Min(desired_left_right_height, att.depth);
                    }
                    desired_balanced_height = Math.Min(desired_balanced_height, att.depth);
                }

                if (is_not_balanced_set_by_some_attempt)
                {
                    desired_balanced_height = desired_left_right_height;
                }

                {
                    // The final layout uses the real blocks and the caller's overflow list at the
                    // chosen height.
                    FormattingResult fr = layoutEachColumn(rc, stack, desired_balanced_height, blocks_in, spacing, overflow, at_top_of_page, sra_number);
                    return fr;
                }
            }
        }

        /// <summary>
        /// Each block is cloned with its own Clone, so trial layouts position the copies rather
        /// than the real blocks.
        /// </summary>
        private GenericList clone(GenericList blocks)
        {
            GenericList cblocks = new GenericList();
            foreach (BlockLevelNode block in blocks)
            {
                BlockLevelNode cloned = (BlockLevelNode)(block.Clone());
                cblocks.push_back(cloned);
            }
            return cblocks;
        }

        /// <summary>
        /// Runs only when the page overflowed. Walks the positioned blocks of all span areas
        /// backwards from the last one and collects the trailing chain tied together by
        /// keep-with-next or keep-with-previous within page or column. The first overflow block's
        /// keep-with-previous also counts. The chain is removed from its reference areas and pushed
        /// to the front of overflow in its original order. Nothing is removed when overflow is
        /// empty, when there are fewer than two span areas, or when the chain covers every
        /// positioned block.
        /// </summary>
        private bool removeKeptSpanReferenceAreas(RenderingContext rc, MainReferenceArea main_ref_area, GenericList overflow)
        {
            if (GenericList.empty(overflow))
            {
                return false;
            }

            if (main_ref_area.size() < 2)
            {
                return false; // in the exceedingly improbable case that there is only one SpanReferenceArea 
            }

            GenericList all_blocks = new GenericList();
            foreach (SpanReferenceArea sra in main_ref_area)
            {
                if (!sra.empty())
                {
                    foreach (NormalFlowReferenceArea nra in sra)
                    {
                        GenericList nra_blocks = new GenericList();
                        nra.getPositionedBlocks(nra_blocks);
                        if (!GenericList.empty(nra_blocks))
                        {
                            foreach (BlockLevelNode block in nra_blocks)
                            {
                                LinkStructure ls = new LinkStructure();
                                ls.block = block;
                                ls.nra = nra;
                                ls.sra = sra;
                                all_blocks.push_back(ls);
                            }
                        }
                    }
                }
            }
            if (GenericList.empty(all_blocks))
            {
                return false;
            }

            GenericList break_me = new GenericList();
            for (int i = all_blocks.size() - 1; i >= 0; i--)
            {
                LinkStructure lS = (LinkStructure)all_blocks.getAt(i);

                if (i == all_blocks.size() - 1)
                {    // first checking last
                    if (lS.block.getHasKeepWithNextWithinPageOrColumn())
                    {
                        break_me.push_back(lS);
                    }
                    else
                    {
                        // The last positioned block stays on the page unless it keeps with next or
                        // the first overflow block keeps with previous.
                        ObjectWithAttributes owa = (ObjectWithAttributes)overflow.first();

                        if (owa == null)
                            return false;

                        if (owa.getHasKeepWithPrevWithinPageOrColumn())
                        {
                            break_me.push_back(lS);
                        }
                        else
                        {
                            return false; // not kept
                        }
                    }
                }
                else
                {
                    if (lS.block.getHasKeepWithNextWithinPageOrColumn())
                    {
                        lS.keep_with_next = true;
                        break_me.push_back(lS);
                    }
                    else
                    {
                        // A block without keep-with-next is still pulled if the block after it
                        // keeps with previous; otherwise the chain ends here.
                        LinkStructure nLS = (LinkStructure)all_blocks.getAt(i + 1);

                        if (!nLS.block.getHasKeepWithPrevWithinPageOrColumn())
                        {
                            break;
                        }
                        else
                        {
                            nLS.keep_with_prev = true;
                            break_me.push_back(lS);
                        }
                    }
                }
            }

            // If every positioned block is in the chain, removing them all would leave none, so
            // nothing is removed.
            if (GenericList.size(break_me) == GenericList.size(all_blocks))
                return false;

            bool has_removed = false;

            // Actually remove things
            foreach (LinkStructure ls in break_me)
            {
                ls.nra.removePositionedBlock(ls.block);
                // break_me runs from last to first, so pushing each one to the front restores
                // document order ahead of the existing overflow.
                overflow.push_front(ls.block);
                has_removed = true;
            }

            return has_removed;
        }

        /// <summary>
        /// Creates a multi-column span area and fills a list of constraints, each giving a column
        /// number, a top offset and a height. The subformatter places as much of the remaining
        /// blocks as fits in each constraint, and the leftovers feed the next constraint. The loop
        /// stops when a constraint leaves no overflow, when a page-type break ends a column, or at
        /// the last constraint, whose leftovers go to the caller's overflow. After each column that
        /// continues, the constraints to its right are reshaped around blocks that span more than
        /// one column.
        /// </summary>
        private FormattingResult layoutEachColumn(RenderingContext rc, AreaStack stack, int available_b_p_d, GenericList blocks, Spacing spacing, GenericList overflow, bool at_top_of_page, int sra_number)
        {
            FORegion FORegion = stack.getRegion();

            // Ask for the requested column count
            SubRegion available = stack.getSubRegion();

            // create the SpanReferenceArea to hold the results
            SpanReferenceArea_None sra = _helper.createSRA_None(rc, stack);
            _helper.positionSRA(rc, stack, sra);

            stack.push(sra);

            int column_count = FORegion.getColumnCount();

            // local copy to chomp through
            GenericList tblocks = new GenericList(blocks);
            FormattingResult fr = new FormattingResult();

            GenericList columnConstraints = new GenericList();

            // Each column starts with one constraint at offset 0 for the requested height.
            // Reshaping may later split or remove constraints, so the loop below rereads the list
            // size.
            for (int g = 0; g < column_count; g++)
            {
                SubRegionConstraint sc = new SubRegionConstraint();
                sc.column_number = g;
                sc.allocation_offset_top_edge = 0;
                sc.allocation_block_progression_dimension = available_b_p_d;
                columnConstraints.push_back(sc);
            }

            int max_keep_with_next_blocks_count = 0;

            int previous_column_number = -1;
            for (int i = 0; i < columnConstraints.size(); i++)
            {
                SubRegionConstraint sc = (SubRegionConstraint)columnConstraints.getAt(i);

                GenericList loverflow = new GenericList();
                NormalFlowReferenceArea nra = _helper.createNRA_MultiColumn(rc, stack, sc.column_number, false);

                // The area starts at the constraint's top offset, so a constraint left below a
                // spanning block begins beneath it.
                nra.allocation_offset_top_edge = sc.allocation_offset_top_edge;
                nra.content_offset_top_edge = 0;

                nra.setColumnNumber(sc.column_number);
                sra.push_back(nra);

                stack.push(nra);

                // force pop up the next column to a new page
                bool has_moved_right = false;
                // A constraint in a column further right than the last one counts as a fresh
                // column at the top of the page. A further constraint in the same column, left by
                // reshaping, does not.
                if (sc.column_number > previous_column_number)
                {
                    has_moved_right = true;
                    at_top_of_page = true;
                }

                FormattingResult score_cut_result = _subformatter.format_score_cut_impl(rc,
                                                              FORegion, stack, tblocks,
                                                              sc.allocation_block_progression_dimension, spacing, loverflow, true, true, at_top_of_page, has_moved_right, sra_number, sc.column_number);

                previous_column_number = sc.column_number;
                at_top_of_page = false;

                // The result reports the largest trailing keep-with-next count seen in any column,
                // which overrides the per-exit values set below.
                max_keep_with_next_blocks_count = Math.Max(max_keep_with_next_blocks_count, score_cut_result.keep_with_next_blocks_count);

                bool is_continues = false;
                // Did not flow - not sure why, but it seemed right at the time. 
                if (GenericList.empty(loverflow))
                {
                    // Everything fitted, so no later constraint is started.
                    fr.terminating_break_type = score_cut_result.terminating_break_type;
                    fr.keep_with_next_blocks_count = score_cut_result.keep_with_next_blocks_count;
                    stack.pop();
                    break;
                }
                else
                {
                    // A page-type break ends the whole layout at this column, even if more
                    // constraints remain.
                    if (score_cut_result.terminating_break_type == break_type.odd_page ||
                        score_cut_result.terminating_break_type == break_type.even_page ||
                        score_cut_result.terminating_break_type == break_type.page_before ||
                        score_cut_result.terminating_break_type == break_type.page_after)
                    {
                        // Breaks must occur at the end of a column
                        overflow.add_range(loverflow);
                        fr.terminating_break_type = score_cut_result.terminating_break_type;
                        fr.keep_with_next_blocks_count = score_cut_result.keep_with_next_blocks_count;
                        stack.pop();
                        break;
                    }

                    if ((i + 1) < columnConstraints.size())
                    {
                        // The next constraint continues with this column's leftovers only.
                        tblocks.clear();
                        tblocks.add_range(loverflow);
                        is_continues = true;
                    }
                    else
                    {
                        overflow.add_range(loverflow);
                        fr.terminating_break_type = score_cut_result.terminating_break_type;
                        fr.keep_with_next_blocks_count = score_cut_result.keep_with_next_blocks_count;
                        stack.pop();
                        break;
                    }
                }

                // reshape columns

                if (is_continues && (!sra.empty()))
                {
                    NormalFlowReferenceArea cNRA = sra.getNFRA_last();
                    // Reshaping uses the column just filled and its number, so only constraints in
                    // columns to its right change.
                    reshapeSubregions(rc, stack, columnConstraints, cNRA, sc.column_number);
                }

                stack.pop();
            }
            // Pops the span area pushed at the start; each exit path has already popped its column
            // area.
            stack.pop();

            fr.sra = sra;
            fr.keep_with_next_blocks_count = max_keep_with_next_blocks_count;
            return fr;
        }

        /// <summary>
        /// Cuts, from the constraints of columns to the right, the band occupied by blocks in the
        /// current column that span more than one column. Each block's extent runs from its offset
        /// to its bottom, plus retained or forced space after. That extent is compared with each
        /// constraint in columns current+1 through current+span-1. A constraint the block fully
        /// covers is removed, one that contains the block is split into the parts above and below
        /// it, and one that only overlaps is trimmed. Pieces under the 12000 tolerance are dropped.
        /// </summary>
        private void reshapeSubregions(RenderingContext rc, AreaStack stack, GenericList constraints, NormalFlowReferenceArea current_col, int current_column_number_zerobased)
        {

            // does not allow the one column to move across to the other
            GenericList remainingBlocks = new GenericList();
            FindBlockLevelBlocksWithSpanMoreThanOneVisitor fblSMTOv = new FindBlockLevelBlocksWithSpanMoreThanOneVisitor(rc, remainingBlocks);
            current_col.accept(fblSMTOv);

            // With no spanning blocks in this column, the constraints stay as they are.
            if (remainingBlocks.empty())
                return;

            FORegion FORegion = stack.getRegion();
            if (FORegion == null)
                return;

            foreach (object o in constraints)
            {
                SubRegionConstraint c = (SubRegionConstraint)o;
            }

            foreach (BlockLevelNode b in remainingBlocks)
            {
                int bPan = b.getSpan();
                // c1 to c2 is the block's column range. For example, a block in column 0 with span
                // 2 covers columns 0 and 1, and only column 1's constraints can change, because
                // columns at or left of the current one are skipped.
                int c1 = current_column_number_zerobased;
                int c2 = current_column_number_zerobased + bPan - 1;

                int tolerance = 12000;

                // The offset is measured from the region, the same origin used for the constraint
                // offsets.
                int from_offset_top = b.getCumulativeOffsetFromRegionV(stack);
                int to_bottom = from_offset_top + b.allocation_block_progression_dimension;

                // this space could flow - or could stay - and break the resulting allocator masks.
                Spacing spacing = new Spacing(true);
                spacing.updateSpaceAfterCurrentBlock(b);
                // Only retained or forced space after extends the occupied band.
                if (spacing.requestedSpaceAfterRetain || spacing.requestedSpaceAfterForced)
                {
                    to_bottom += spacing.requestedSpaceAfter;
                }

                // An index-based loop, because constraints are inserted and removed during the
                // scan; a removal continues without advancing I.
                int I = 0;
                while (I < GenericList.size(constraints))
                {
                    SubRegionConstraint c = (SubRegionConstraint)constraints.getAt(I);

                    if (c.column_number <= current_column_number_zerobased)
                    {
                        I++;
                        continue;
                    }

                    int lc = c.column_number;
                    if (lc > c2)
                    { // too far right
                        I++;
                        continue;
                    }

                    int rcol = lc;
                    if (rcol < c1)
                    { // too far left
                        I++;
                        continue;
                    }

                    // constraint or subset of constraint

                    int c_reduce_top = c.allocation_offset_top_edge;
                    int c_to_bottom = c_reduce_top + c.allocation_block_progression_dimension;

                    // There is no overlap when the block starts below the constraint or ends above
                    // it.
                    if (from_offset_top > c_to_bottom)
                    {
                        I++;
                        continue;
                    }

                    if (to_bottom < c_reduce_top)
                    {
                        I++;
                        continue;
                    }

                    // image above and below constraint
                    if (from_offset_top <= c_reduce_top && to_bottom >= c_to_bottom)
                    {
                        // The block covers the whole constraint, so the constraint is removed.
                        constraints.remove_at(I);
                        continue;
                    }

                    // image containment withing constraint
                    if (from_offset_top >= c_reduce_top && to_bottom <= c_to_bottom)
                    {

                        SubRegionConstraint neo_con = new SubRegionConstraint();
                        neo_con.allocation_offset_top_edge = c.allocation_offset_top_edge;
                        neo_con.allocation_block_progression_dimension = from_offset_top - c_reduce_top;
                        neo_con.column_number = c.column_number;

                        if (neo_con.allocation_block_progression_dimension > tolerance)
                        {
                            constraints.insert_before(c, neo_con);
                            I++;
                        }

                        c.allocation_offset_top_edge += to_bottom - c_reduce_top;
                        c.allocation_block_progression_dimension = c_to_bottom - to_bottom;

                        if (c.allocation_block_progression_dimension < tolerance)
                        {
                            constraints.remove(c);
                            continue;
                        }
                        I++;
                        continue;
                    }

                    // constraint is above image
                    if (from_offset_top <= c_reduce_top)
                    {
                        // The block overlaps the constraint's top: a constraint with top 20000 and
                        // height 60000 and a block ending at 40000 give top 40000 and height
                        // 40000.
                        int bottom = to_bottom - c_reduce_top;
                        c.allocation_block_progression_dimension -= bottom;
                        c.allocation_offset_top_edge += bottom;

                        if (c.allocation_block_progression_dimension < tolerance)
                        {
                            constraints.remove(c);
                            continue;
                        }
                        I++;
                        continue;
                    }

                    // constraint below image
                    if (to_bottom < c_to_bottom)
                    {
                        int bottom = from_offset_top - c_to_bottom;
                        c.allocation_block_progression_dimension -= bottom;

                        if (c.allocation_block_progression_dimension < tolerance)
                        {
                            constraints.remove(c);
                            continue;
                        }
                        I++;
                        continue;
                    }

                    I++;
                }


                foreach (object o in constraints)
                {
                    SubRegionConstraint c = (SubRegionConstraint)o;
                }
            }
        }
    }
}
