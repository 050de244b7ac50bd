/*
 * Lays out a flow of blocks into the main reference area of a multi-column region. Consecutive
 * blocks with equal specified span are grouped, and each group gets its own span reference area.
 * Span-all groups are formatted as a single column by the one-column subformatter. Other groups
 * are filled column by column, with each column's overflow becoming the next column's input;
 * groups other than the last first search, through trial layouts on cloned blocks, for a shorter
 * depth that fits them. Afterwards, empty span areas are pruned and trailing blocks bound by keeps
 * are moved back into the overflow. Every area pushed on the AreaStack is popped by the same
 * method before it returns.
 */
using System;
using ibex4.collections;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.layout;
using ibex4.logical;
using ibex4.regions;
using ibex4.renderer;
using ibex4.visitors;

namespace ibex4.formatters
{
	internal class Formatter2ColNoFootnotes
	{
		/// <summary>
		/// Handed to the one-column subformatter when it is constructed.
		/// </summary>
		private int _master_region_height;
		private FormatHelper _helper;
		private Formatter1ColNoFootnotes _subformatter;
		private SolutionSet _solution_set = new SolutionSet();

#region Constructors


		public Formatter2ColNoFootnotes (int master_region_height)
	   	{
			this._master_region_height = master_region_height;

			_helper = new FormatHelper();
			_subformatter = new Formatter1ColNoFootnotes(this._master_region_height);
		}


#endregion



		/// <summary>
		/// Splits blocks into runs whose specified span compares equal to the previous block's
		/// span. For example, spans none, none, all, none give three sets: [b1, b2], [b3], [b4]. An
		/// empty input gives an empty list.
		/// </summary>
		private GenericList getSRASets (GenericList blocks)
		{
			GenericList sets = new GenericList();
			GenericList current_set = null;

			BlockOrInlineLevelNode previous_block = null;
			foreach (BlockLevelNode block in blocks) {
				if (previous_block == null) {
					current_set = new GenericList();
					current_set.push_back(block);
					sets.push_back(current_set);
				} else {
					if (previous_block.get(Ids.SPAN).getSpecifiedWithUnits().Equals(block.get(Ids.SPAN).getSpecifiedWithUnits())) {
						current_set.push_back(block);
					} else {
						current_set = new GenericList();
						current_set.push_back(block);
						sets.push_back(current_set);
					}
				}
				previous_block = block;
			}
			return sets;
		}

		/// <summary>
		/// The main reference area is pushed for the whole run and popped at the end. Blocks that
		/// are not placed, including every span set after the one that stopped the run, are
		/// appended to overflow.
		/// </summary>
		public FormattingResult format(RenderingContext rc, FORegion region, AreaStack stack, GenericList blocks, int available_b_p_d, Spacing spacing, GenericList overflow)
		{
			Spacing applied_initial_spacing =	(Spacing) spacing.Clone();

			// SRA sets are groups of consecutive blocks with the same specified span
			GenericList sra_sets = getSRASets(blocks);
		
			MainReferenceArea main_ref_area = region.getMainReferenceArea();
			stack.push(main_ref_area);
		
			GenericList current_overflow = new GenericList();
		
			SpanReferenceArea sra = null;
			bool is_first_nra = true;
			bool is_first_col = true;
		
			FormattingResult fr = new FormattingResult();

			int sra_number = 0;
			foreach (GenericList sra_set in sra_sets) {
				// Compares by reference with the last set; only the last set skips the
				// column-balancing search in positionSpanNone.
				bool is_last_sra = (sra_set == sra_sets.last());

				BlockLevelNode block = (BlockLevelNode) sra_set.first();

				// Each set starts from its own copy of the incoming spacing, so spacing changes
				// made while laying out one set do not carry into the next.
				Spacing sra_spacing = (Spacing) spacing.Clone();

				if (block.isSpanAll()) {
					fr = positionSpanAll(rc, stack, sra_set, sra_spacing, current_overflow, is_first_nra, is_first_col, sra_number);
					sra = fr.sra;
				}
				else {
					fr = positionSpanNone(rc, stack, sra_set, sra_spacing, current_overflow, is_last_sra, is_first_nra, sra_number);
					sra = fr.sra;
				}
				// Only a span area with positive height clears the top-of-page and top-of-column
				// flags and adds to the main area's used height, so that later sets are placed
				// below it.
				if (sra.allocation_block_progression_dimension > 0) {
					is_first_nra = false;
					is_first_col = false;
					main_ref_area.cumulative_block_progression_dimension += sra.allocation_block_progression_dimension;
				}
				// Continues to the next set only when this set left no overflow and did not end in
				// a page break; otherwise the overflow and all remaining sets from sra_number on
				// go to the caller.
				if (!(GenericList.empty(current_overflow) && !fr.getIsAPageBreak())) {

					if (!GenericList.empty(current_overflow)) {
						overflow.add_range(current_overflow);
					}

					_helper.addAllRemainingSRASetsToOverflow(sra_sets, sra_number, overflow);
					break;
				}
				sra_number++;
			}

			if (!main_ref_area.empty())
			{
				// Prune any empty SRAs

				GenericList nonempty_sras = new GenericList();
				foreach (SpanReferenceArea the_sra in main_ref_area)
				{
					if (the_sra.getHasAnyBlocks())
					{
						nonempty_sras.push_back(the_sra);
					}
				}
				// Rebuilds the main area only when at least one span area had no blocks.
				if (GenericList.size(nonempty_sras) != main_ref_area.size())
				{
					main_ref_area.clear();
					main_ref_area.add_range(nonempty_sras);
				}

				if (!main_ref_area.empty()) {
					// Returns true when trailing kept blocks were pulled off the page into the
					// front of overflow.
					bool have_moved_kept_block = removeKeptSpanReferenceAreas(rc, main_ref_area, overflow);

					// Only set the overflow flag to true if one has not already been set
					// by code above.   This is important to handle chapter last page which
					// violates the normal flow (because of join with ditto)
					if (have_moved_kept_block && fr != null && !fr.overflow) {
						fr.overflow = true;
					}
				}
				
			}

			stack.pop();

			return fr;
		}			
						
						
	   	/// <summary>
	   	/// Creates a span-all area and a single normal flow area, pushing both, then forces a
	   	/// score-cut layout into the sub region's remaining depth (allocated minus cumulative).
	   	/// Both areas are popped before returning, and the span area is attached to the result for
	   	/// format.
	   	/// </summary>
	   	private FormattingResult positionSpanAll (RenderingContext rc, AreaStack stack, GenericList blocks, Spacing spacing, GenericList overflow, bool at_top_of_page, bool at_top_of_column, int sra_number) {
		
			SpanReferenceArea sra = _helper.createSRA_All(rc, stack);
			_helper.positionSRA(rc, stack, sra);
			stack.push(sra);
		
			NormalFlowReferenceArea nra = _helper.createNRA(rc, stack, 0);
			stack.push(nra);
		
			FORegion col_region = stack.getRegion();
			SubRegion col_area = stack.getSubRegion();
		
			int current_column_number = 0;
			FormattingResult fr = _subformatter.format_score_cut(rc,
			                                                     col_region,
			                                                     stack,
			                                                     blocks,
			                                                     col_area.allocation_block_progression_dimension - col_area.cumulative_block_progression_dimension,
			                                                     spacing,
			                                                     overflow,
																 true,	// it is a score cut, so force it
			                                                     at_top_of_page,
			                                                     at_top_of_column,
			                                                     sra_number,
				current_column_number);
		
			stack.pop();
			stack.pop();

			fr.sra = sra;
		
			return fr;
		}




   	/// <summary>
   	/// A set that is not the last in the flow is a candidate for the depth search; the last set is
   	/// laid out at full remaining depth.
   	/// </summary>
   	private FormattingResult positionSpanNone (RenderingContext rc, AreaStack stack, GenericList blocks, Spacing spacing, GenericList overflow, bool is_last_sra, bool at_top_of_page, int sra_number)
	   	{
	   		SubRegion main_ref_area = stack.getSubRegion();

			int current_cumulative_block_progression_dimension = main_ref_area.cumulative_block_progression_dimension;
	   		int current_allocation_block_progression_dimension = main_ref_area.allocation_block_progression_dimension;

	   		bool rearrangement_candidate = ! is_last_sra;
			if (rearrangement_candidate) {
			   return positionSpanNone_Rearrange(rc, stack, blocks, spacing, overflow, is_last_sra, at_top_of_page, sra_number);
			} else {
			   return positionSpanNone_NoRearrange(rc, stack, blocks, spacing, overflow, at_top_of_page, sra_number);
			}
	   	}
	   
	   	/// <summary>
	   	/// Lays out the columns using all the remaining depth of the current sub region.
	   	/// </summary>
	   	private FormattingResult positionSpanNone_NoRearrange (RenderingContext rc, AreaStack stack, GenericList blocks, Spacing spacing, GenericList overflow, bool at_top_of_page, int sra_number) {
	   		SubRegion main_ref_area = stack.getSubRegion();

			int current_cumulative_block_progression_dimension = main_ref_area.cumulative_block_progression_dimension;
	   		int current_allocation_block_progression_dimension = main_ref_area.allocation_block_progression_dimension;
		   	int available_b_p_d = current_allocation_block_progression_dimension - current_cumulative_block_progression_dimension;	   		
		   	FormattingResult fr = layoutEachColumn(rc, stack, available_b_p_d, blocks, spacing, overflow, at_top_of_page, sra_number);
		   	return fr;
	   	}
	   
	   
	   	/// <summary>
	   	/// Runs one trial layout at depth avail_this_attempt on copies of the blocks and spacing,
	   	/// with a throwaway overflow list. If the trial overflowed or left keep-with-next blocks,
	   	/// the depth is too small and becomes data.av_min; otherwise it becomes data.av_max and can
	   	/// be recorded with its column balance. Returns the laid-out copies so the caller can read
	   	/// their positions.
	   	/// </summary>
	   	private GenericList positionSpanNone_Rearrange_OneAttempt (RenderingContext rc, AreaStack stack, GenericList blocks, Spacing spacing, GenericList overflow, bool is_last_sra, bool at_top_of_page, int sra_number, int avail_this_attempt, SubRegion main_ref_area, AttemptData data, GenericList attempts, bool record_this_attempt) {
		   	GenericList blocks_clone = clone(blocks);
		   	Spacing spacing_clone = (Spacing) spacing.Clone();

		   	GenericList test_overflow = new GenericList();


			// The caller's flag is replaced: a trial counts as top of page only for the first span
			// set.
			at_top_of_page = (sra_number == 0);

			FormattingResult result2 = layoutEachColumn(rc, stack, avail_this_attempt, blocks_clone, spacing_clone, test_overflow, at_top_of_page, sra_number);
			SpanReferenceArea test_sra = result2.sra;

			// Removes the last child of the sub region so that the trial layout does not stay in
			// the main area.
			main_ref_area.remove_last();
			
		   	if (!GenericList.empty(test_overflow) || result2.keep_with_next_blocks_count > 0) {
			   	data.av_min = avail_this_attempt;
		   	}
		   	else {
			   	data.av_max = avail_this_attempt;
				if (record_this_attempt && attempts != null) {
				   	RearrangeAttempt recorded_attempt = new RearrangeAttempt(avail_this_attempt);
					if (result2 != null && result2.sra != null) {
					   	recorded_attempt.left_col_is_smaller = result2.sra.getColumnsAreUnbalanced();
				   	}
				   	attempts.push_back(recorded_attempt);
			   	}
		   	}
		   	return blocks_clone;
	   	}

	   	/// <summary>
	   	/// Searches for a column depth no greater than the remaining space at which the set fits.
	   	/// Sets containing children with breaks skip the search and are laid out directly.
	   	/// </summary>
	   	private FormattingResult positionSpanNone_Rearrange (RenderingContext rc, AreaStack stack, GenericList blocks, Spacing spacing, GenericList overflow, bool is_last_sra, bool at_top_of_page, int sra_number) {
		   	
	   		SubRegion main_ref_area = stack.getSubRegion();

			int current_cumulative_block_progression_dimension = main_ref_area.cumulative_block_progression_dimension;
	   		int current_allocation_block_progression_dimension = main_ref_area.allocation_block_progression_dimension;
		   	int available_b_p_d = current_allocation_block_progression_dimension - current_cumulative_block_progression_dimension;	   		

			ContainsChildrenWithBreaksVisitor cc_visitor = new ContainsChildrenWithBreaksVisitor(true, true, at_top_of_page);
			blocks.accept(cc_visitor);
		
			if (cc_visitor.getResult())
			{
				FormattingResult fr = layoutEachColumn(rc, stack, available_b_p_d, blocks, spacing, overflow, at_top_of_page, sra_number);
				return fr;
				
			}
			else {
				GenericList attempts = new GenericList();

				// Each phase takes at most 30 steps, and steps closer together than 6000 units end
				// the phase.
				int current_attempt = 30;
				int max_range = 6000;

				bool left_col_needs_adjustment = false;

				// 2 phases
				// Try to use bifurcation to find the one or more depths that allow both text
				// fragments to fit in the columns.   Just needs to succeed once.   This will
				// create a range of answers  
				// Phase 1 is to use ordinary bifurcation
				// Phase 2 is to use bifurcation, but with a different method to find midpoints
				//
				// If neither succeed, do a binary search to try to squeeze it in.
				for (int phase = 0; phase < 2; phase++) {
					
					// Both phases restart from the full range [0, available_b_p_d], but the
					// attempts recorded in either phase share one list.
					int avail_this_attempt = available_b_p_d;					
					AttemptData data = new AttemptData();
					
					int prev_attempt = 0;
					data.av_min = 0;
					data.av_max = available_b_p_d;

					for (int step = 0; step < current_attempt; step++) {
						
						if (phase == 0) {

							// phase 1
							avail_this_attempt = data.av_min + (data.av_max - data.av_min)/2;						
						}
						else {
						
							// phase 2
							float bias = 1.3f;
							// When the range is wider than 18000, phase 2 moves toward the upper
							// end instead of halving. For example, with available 100000 the first
							// phase 1 try is 50000, and the first phase 2 try is 100000/1.3 =
							// 76923.
							if (data.av_max - data.av_min > 3*max_range) {
								avail_this_attempt = data.av_min + (int) ((data.av_max - data.av_min)/bias);
							}
							else {
								avail_this_attempt = data.av_min + (data.av_max - data.av_min)/2;
							}
						}
						
						// On the first step prev_attempt is 0, so this test ends the phase only if
						// the first try is below 6000.
						if (Math.Abs(avail_this_attempt - prev_attempt) < max_range) {
							break;
						}
						// Depths below 12000 are not tried.
						if (avail_this_attempt < 0.5 * 24000) {
							break;
						}
						positionSpanNone_Rearrange_OneAttempt(rc, stack, blocks, spacing, overflow, is_last_sra, at_top_of_page, sra_number, avail_this_attempt, main_ref_area, data, attempts, true);
						prev_attempt = avail_this_attempt;
					}
					// Sets the flag if any successful attempt so far, from either phase, left the
					// left column not smaller than the right.
					foreach (RearrangeAttempt attempt in attempts) {
						if (! attempt.left_col_is_smaller) {
							left_col_needs_adjustment = true;
				   		}
			   		}
			   		
				}

				// Reached also when no attempt succeeded. One unrecorded trial at unlimited depth
				// measures the blocks; if their total content height is below available × (columns
				// + 1), each block's top offset in (available/2, available × (columns + 1)] is
				// retried as a depth. For example, with available 200000 and 2 columns the total
				// must be under 600000, and offsets from 100001 to 600000 are tried.
				if (left_col_needs_adjustment == false) {
					FORegion the_region = stack.getRegion();
					int column_count = 1;
					if (the_region != null) {
						column_count = the_region.getColumnCount();
					}

					// Since that failed for some number of tries, let's see if there is an extension
					AttemptData data3 = new AttemptData();
					data3.av_min = 0;
					data3.av_max = available_b_p_d;
					GenericList clone_of_considered_options = positionSpanNone_Rearrange_OneAttempt(rc, stack, blocks, spacing, overflow, is_last_sra, at_top_of_page, sra_number, Int32.MaxValue, main_ref_area, data3, null, false);

					if (! GenericList.empty(clone_of_considered_options)) {

						int total_depth = 0;
						foreach (ObjectWithAttributes block in clone_of_considered_options) {
							total_depth += block.content_block_progression_dimension;
						}
						
						if (total_depth < available_b_p_d * (column_count + 1)) {
							GenericList depth_candidates_to_try = new GenericList();
							foreach (ObjectWithAttributes block in clone_of_considered_options) {
								int depth = block.allocation_offset_top_edge;
								
								if (depth > available_b_p_d/2 && depth <= available_b_p_d * (column_count + 1)) {
									depth_candidates_to_try.push_back(depth);
								}
							}
							
							foreach (int depth_to_try in depth_candidates_to_try) {
								positionSpanNone_Rearrange_OneAttempt(rc, stack, blocks, spacing, overflow, is_last_sra, at_top_of_page, sra_number, depth_to_try, main_ref_area, data3, attempts, true);
							}
							
						}
					}
					
					
				}
				
				// No depth fitted. For the first span set the layout simply runs and lets the cut
				// happen. Otherwise a full-depth trial decides between laying out normally and
				// sending the whole set to overflow.
				if (GenericList.empty(attempts)) {
					if (sra_number == 0) {
						// at top of page, just lay it out and let the cut happen.
						FormattingResult fr = layoutEachColumn(rc, stack, available_b_p_d, blocks, spacing, overflow, at_top_of_page, sra_number);
						return fr;		
					}

					GenericList blocks_clone = clone(blocks);
					Spacing spacing_clone = (Spacing) spacing.Clone();

					GenericList test_overflow = new GenericList();

					at_top_of_page = (sra_number == 0);

					FormattingResult result2 = layoutEachColumn(rc, stack, available_b_p_d, blocks_clone, spacing_clone, test_overflow, at_top_of_page, sra_number);
					
					main_ref_area.remove_last();
					// Pending keep-with-next blocks move the entire set into overflow and empty
					// blocks, returning the trial result flagged as overflow.
					if (result2.keep_with_next_blocks_count > 0) {
						overflow.add_range(blocks);
						blocks.clear();
						result2.overflow = true;
						return result2;
					} else {
						FormattingResult fr = layoutEachColumn(rc, stack, available_b_p_d, blocks, spacing, overflow, at_top_of_page, sra_number);
						return fr;		
					}


				}
			   else {
			   	// from the set of candidates,
			   	// we have a range of answers in min -> max
			   	// choose a test answer that is between them, and it must't be unbalanced
					
				int left_col_match_depth = available_b_p_d;

				int min_left_col_match_depth = available_b_p_d;

				bool left_col_unbalanced = false;
				foreach (RearrangeAttempt attempt in attempts) {
					if (!attempt.left_col_is_smaller) {
						min_left_col_match_depth = Math.Min(min_left_col_match_depth, attempt.depth);
						left_col_unbalanced = true;
					}
					left_col_match_depth = Math.Min(left_col_match_depth, attempt.depth);
				}

				int use_depth;
				use_depth = left_col_match_depth;
				if (left_col_unbalanced) {
					use_depth = min_left_col_match_depth;
				}

				FormattingResult fr = layoutEachColumn(rc, stack, use_depth, blocks, spacing, overflow, at_top_of_page, sra_number);
				return fr;
			   }
			   
		   	}
	   	}


		/// <summary>
		/// Builds a new list of per-block clones so that trial layouts are run on the copies
		/// instead of on the caller's blocks.
		/// </summary>
		private GenericList clone(GenericList blocks)
		{
			GenericList blocks_clone = new GenericList();
			foreach (BlockLevelNode block in blocks) {
				BlockOrInlineLevelNode block_clone = (BlockLevelNode) block.Clone();
				blocks_clone.push_back(block_clone);
			}
			return blocks_clone;
		}


		// Layout the region one column at a time
	   	private FormattingResult layoutEachColumn(RenderingContext rc, AreaStack stack, int available_b_p_d, GenericList blocks, Spacing spacing, GenericList overflow, bool at_top_of_page, int sra_number) {
	   		FORegion the_region = stack.getRegion();

	   		SubRegion subregion = stack.getSubRegion();

			SpanReferenceArea_None sra_none = _helper.createSRA_None(rc, stack);
			_helper.positionSRA(rc, stack, sra_none);
			stack.push(sra_none);
		
			int column_count = the_region.getColumnCount();
		
			GenericList blocks_to_process = new GenericList(blocks);

			FormattingResult fr = new FormattingResult();
		
	  		int keep_with_next_blocks_count = 0;	
			for (int j = 0; j < column_count; j++) {
				GenericList column_overflow = new GenericList();
				NormalFlowReferenceArea nra = _helper.createNRA_MultiColumn(rc, stack, j, true);
				stack.push(nra);
				bool its_a_score_cut = true;

				FormattingResult fr_sub = _subformatter.format_score_cut_impl(rc,
				                                                              the_region,
				                                                              stack,
				                                                              blocks_to_process,
				                                                              available_b_p_d,
				                                                              spacing,
				                                                              column_overflow,
				                                                              true,
				                                                              true,
				                                                              at_top_of_page,
				                                                              its_a_score_cut,
				                                                              sra_number,
					j
					);

				// Keeps the largest keep-with-next count of any column; this value overrides the
				// per-column values set below when the method returns.
				keep_with_next_blocks_count = Math.Max(keep_with_next_blocks_count, fr_sub.keep_with_next_blocks_count);
				
				stack.pop();
				
				if (GenericList.empty(column_overflow)) {
					fr.terminating_break_type = fr_sub.terminating_break_type;
					fr.keep_with_next_blocks_count = fr_sub.keep_with_next_blocks_count;
					break;
				}
			   	// A page-type break leaves the remaining columns empty and sends everything after
			   	// the break to the caller.
			   	if (fr_sub.terminating_break_type == break_type.odd_page
				   || fr_sub.terminating_break_type == break_type.even_page
				   || fr_sub.terminating_break_type == break_type.page_before
				   || fr_sub.terminating_break_type == break_type.page_after
				  ) {
				   	overflow.add_range(column_overflow);
					fr.terminating_break_type = fr_sub.terminating_break_type;
					fr.keep_with_next_blocks_count = fr_sub.keep_with_next_blocks_count;
					break;
			   	}
				else {				
					if (j+1 < column_count) {
						blocks_to_process.clear();
						blocks_to_process.add_range(column_overflow);
					}
					else {
						overflow.add_range(column_overflow);
						fr.terminating_break_type = fr_sub.terminating_break_type;
						fr.keep_with_next_blocks_count = fr_sub.keep_with_next_blocks_count;
						break;
					}
				}
			}
		
			stack.pop();

			fr.sra = sra_none;
			fr.keep_with_next_blocks_count = keep_with_next_blocks_count;
		
			return fr;
		}


		/// <summary>
		/// Gathers every positioned block in span, column and flow order, then walks backward from
		/// the last one. A block is moved if it keeps with the next block, or if the block after it
		/// keeps with the previous one; for the last block, the block after it is the first
		/// overflow block. The walk stops at the first block that is not moved.
		/// </summary>
		private bool removeKeptSpanReferenceAreas (RenderingContext rc, MainReferenceArea main_ref_area, GenericList overflow)
		{

            // In this method, we do sanity check similar to what is performed
            // in section 4.6.4.3 of the XSL DIS.   


            // No reason to do anything if there are no overflow blocks
            if (GenericList.empty(overflow)) {
                return false;
            }

            // No reason to do anything if there are no more than spans in
            // which we could move a block from.
            if (main_ref_area.size() < 2) {
                // With fewer than two span areas there is nothing to move from.
                return false;
            }

            // References to all the kept blocks will go here
			GenericList moved_block_candidates = new GenericList();
			
			foreach (SpanReferenceArea sra in main_ref_area) {
                if (sra.empty()) {
                    // nothing to do here -- don't want some empty span from 
                    // crashing this method
					continue;
				}

				foreach (NormalFlowReferenceArea nra in sra){
					GenericList blocks = new GenericList();
					nra.getPositionedBlocks(blocks);
					if (!GenericList.empty(blocks)) {
						foreach (BlockLevelNode block in blocks) {
							LinkStructure ls = new LinkStructure();
							ls.block = block;
							ls.nra = nra;
							ls.sra = sra;	
							moved_block_candidates.push_back(ls);
						}
					}
				}
			}
		
			if (GenericList.empty(moved_block_candidates)) {
				return false;
			}
		
			GenericList moved_block_links = new GenericList();

			// For example, with positioned A, B, C and overflow D: C is moved when D keeps with
			// previous, B is moved when it keeps with next, and the walk stops at A when B does
			// not keep with previous. The moved blocks are pushed to the front in the order C then
			// B, giving overflow B, C, D.
			for (int j = moved_block_candidates.size()-1; j >= 0; j--) {
				LinkStructure ls = (LinkStructure) moved_block_candidates.getAt(j);
				if (j == moved_block_candidates.size() - 1) {
					// last block -- need to see if it has keep
					if (ls.block.getHasKeepWithNextWithinPageOrColumn()) {
						moved_block_links.push_back(ls);
					}
					else {
						ObjectWithAttributes first_overflow = (ObjectWithAttributes) overflow.first();
						if (first_overflow == null) {
							// no rearrangement possible
							return false;
						}

						if (first_overflow.getHasKeepWithPrevWithinPageOrColumn())
						{
							moved_block_links.push_back(ls);
						}
						else
						{
							// no rearrangement possible
							return false;
						}
					}
				}
				else {
				  // Only movable things go here

				  if (ls.block.getHasKeepWithNextWithinPageOrColumn()) {
					ls.keep_with_next = true;
					moved_block_links.push_back(ls);
				  }
				  else {
					LinkStructure ls_next = (LinkStructure) moved_block_candidates.getAt(j+1);
					if (!ls_next.block.getHasKeepWithPrevWithinPageOrColumn()) {
						break;				
					}

					ls_next.keep_with_prev = true;
					moved_block_links.push_back(ls);
				  }
				  
				}
			}

			// If every positioned block would move, nothing would stay on the page, so no blocks
			// are moved.
			if (GenericList.size(moved_block_links) == GenericList.size(moved_block_candidates)) {
			   // couldn't move any
			   return false;
		   	}

			bool rearrangement_accomplished = false;

			foreach (LinkStructure ls in moved_block_links) {
				ls.nra.removePositionedBlock(ls.block);
				overflow.push_front(ls.block);
				rearrangement_accomplished = true;
			}
				
			return rearrangement_accomplished;
		}
	}
}
