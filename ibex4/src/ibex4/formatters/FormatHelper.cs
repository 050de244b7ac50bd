/*
 * Lays out a region's flow in nested areas: a span reference area goes under the region's
 * sub-region, a normal flow reference area under the span, and the blocks under that. The
 * AreaStack must already hold the region, the sub-region and, for most methods, the span and the
 * flow area, because every method reads its areas from the stack rather than from parameters.
 * step1_format places blocks until they overflow, createSolutionSet and step2_generateSolutions
 * build the candidate break points, and chooseBestSolutionInTree or getBestAttempt picks one that
 * splitAtBestSolution then applies, sending leftover blocks to an overflow list. The column-break
 * flag is shared state: it is written by the break search and read straight after it inside
 * createSolutionSet.
 */
using System;
using ibex4.collections;
using ibex4.constants;
using ibex4.destinations.pdf;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.layout;
using ibex4.logical;
using ibex4.logging;
using ibex4.regions;
using ibex4.renderer;
using ibex4.utils;
using ibex4.visitors;

namespace ibex4.formatters
{
	/// <summary>
	/// Holds no per-region data apart from the break flag, so a single instance can serve repeated
	/// layout passes over the same stack.
	/// </summary>
	internal class FormatHelper
	{
		/// <summary>
		/// Set by getContainsChildrenWithPageOrColumnBreaks and only meaningful until the next call
		/// to it; createSolutionSet reads it to choose between a column-break and a page-break
		/// result.
		/// </summary>
		bool _last_break_found_is_column_break;
		/// <summary>
		/// Shared by chooseBestSolutionInTree and trim, so the solution that gets scored and the
		/// one that gets trimmed go through the same evaluator.
		/// </summary>
		readonly SolutionEvaluator _solution_evaluator = new SolutionEvaluator();

		/// <summary>
		/// Puts the span at its parent's origin with zero block extent and gives it the parent's
		/// inline widths; its block extent is recalculated later from the children that get pushed
		/// into it (see the end of step1_format).
		/// </summary>
		private void setSRAPositionFromMRA(SpanReferenceArea sra, SubRegion main_reference_area)
		{
			sra.allocation_offset_top_edge = 0;
			sra.allocation_offset_left_edge = 0; // = rel. to parent
			sra.allocation_block_progression_dimension = 0;

			sra.allocation_inline_progression_dimension = main_reference_area.allocation_inline_progression_dimension;

			sra.content_offset_top_edge = 0; // rel. to parent
			sra.content_offset_left_edge = 0; // rel. to parent
			sra.content_block_progression_dimension = 0;
			sra.content_inline_progression_dimension = main_reference_area.content_inline_progression_dimension;

		}


		/// <summary>
		/// Needs the sub-region already on the stack; the new span is appended as that sub-region's
		/// last child but is not pushed onto the stack, so the caller must push it before createNRA
		/// can find it.
		/// </summary>
		public SpanReferenceArea createSRA_All(RenderingContext rc, AreaStack stack)
		{
			FORegion region = stack.getRegion();
			SubRegion main_reference_area = stack.getSubRegion();
			SpanReferenceArea sra = new SpanReferenceArea_All(rc);
			sra.setAreaFieldsAndColorsFrom(main_reference_area, true /* Set size */, false /* no position */).setParent(main_reference_area);
			// Together with the zero offsets set below, this makes the span's position relative to
			// its parent area.
			sra.transform_basis = transformation_basis.parent_object;

			this.setSRAPositionFromMRA(sra, main_reference_area);


			// Add SRA to MRA
			main_reference_area.push_back(sra);

			return sra;
		}

		/// <summary>
		/// Matches createSRA_All step for step apart from the concrete span type, which is also the
		/// declared return type so callers get the specific class.
		/// </summary>
		public SpanReferenceArea_None createSRA_None(RenderingContext rc, AreaStack stack)
		{
			FORegion region = stack.getRegion();
			SubRegion main_reference_area = stack.getSubRegion();
			SpanReferenceArea_None sra = new SpanReferenceArea_None(rc);
			sra.setAreaFieldsAndColorsFrom(main_reference_area, true /* Set size */, false /* no position */).setParent(main_reference_area);
			sra.transform_basis = transformation_basis.parent_object;

			this.setSRAPositionFromMRA(sra, main_reference_area);


			// Add SRA to MRA
			main_reference_area.push_back(sra);

			return sra;
		}

		/// <summary>
		/// Builds a full-width flow area for one column of the current span; it is appended as the
		/// span's last child, and splitAtBestSolution later relies on that when it removes the
		/// span's last child.
		/// </summary>
		public NormalFlowReferenceArea createNRA(RenderingContext rc, AreaStack stack, int colno)
		{
			SpanReferenceArea sra = stack.getSpanReferenceArea();
			NormalFlowReferenceArea nra = new NormalFlowReferenceArea(rc);
			nra.setAreaFieldsAndColorsFrom(sra, true /* Set size */, false /* no position */).setParent(sra);
			nra.transform_basis = transformation_basis.parent_object;

			// General position rules 
			nra.allocation_offset_top_edge = 0;
			nra.allocation_offset_left_edge = 0; // = rel. to parent
			nra.allocation_block_progression_dimension = 0;
			nra.allocation_inline_progression_dimension = sra.allocation_inline_progression_dimension;

			// Content
			nra.content_rotation_ccw_degrees = 0;
			nra.content_offset_top_edge = 0; // rel. to parent
			nra.content_offset_left_edge = 0; // rel. to parent
			// Starts at zero and is filled in by recalculate_own_block_progression_dimension after
			// blocks are placed.
			nra.content_block_progression_dimension = 0; // set during layout
			nra.content_inline_progression_dimension = sra.content_inline_progression_dimension;

			// copy attributes to this area from object which owns this FlowOrStatic from
			AbstractFlowOrStaticContent foosc = rc.getCurrentFlowOrStaticContent();
			// When no flow or static content is current, the area keeps only what
			// setAreaFieldsAndColorsFrom copied from the span.
			if (foosc != null)
			{
				nra.appendAttributesFrom(foosc);
			}

			// Stores colno so the area can later report which column it belongs to through
			// getColumnNumber.
			nra.setColumnNumber(colno);

			// Add NRA to SRA
			sra.push_back(nra);

			return nra;
		}

		/// <summary>
		/// Only the main reference area is visited, so anchors sitting anywhere else in the region
		/// are not collected; the returned list is empty when the main flow has no anchors.
		/// </summary>
		public GenericList getListOfFoonoteIdsWithAnchorsPlacedInRegion(FORegion real_region)
		{
			GenericList many = new GenericList();
			IVisitor visitor = new GetFootnoteAnchorsNumbersInRegionVisitor(many);
			real_region.getMainReferenceArea().accept(visitor);
			return many; // may be empty
		}

		/// <summary>
		/// Returns true when footnotes are still unpositioned after this pass, which tells the
		/// caller that another pass is needed.
		/// </summary>
		public bool layoutFootnotesIfAny(RenderingContext rc, AreaStack stack, GenericList pendingFootnotesGoHere, int min_y_for_anchors)
		{
			FORegion r = stack.getRegion();
		    // Footnotes whose anchor is not on this page or an earlier one are moved to the
		    // pending list first, so layoutFootnotes only places footnotes that belong here.
		    if (r.hasUnpositionedFootnotes())
		    {
		        // If the foonote IS NOT pending AND does NOT refer to an anchor in this or a previous masterpass, then move it to pending
		        r.moveFootnotesToPendingIfAnchorNotOnThisOrPriorPage(pendingFootnotesGoHere);

		        // Do the regular footnotes for this region.
		        r.layoutFootnotes(rc, null, stack);
		    }
			return r.hasUnpositionedFootnotes(); // some are still not fitted, so there must be a later pass
		}


		/// <summary>
		/// Scores every solution in the set and trims the winner; a null winner goes through trim
		/// without effect.
		/// </summary>
		public Solution chooseBestSolutionInTree(RenderingContext rc, int real_region_b_p_d, FORegion working_region, SolutionSet sol_set, FormattingResult result_of_layout)
		{
			Solution best = _solution_evaluator.chooseBest(rc, real_region_b_p_d, working_region, sol_set);
			trim(best);
			return best;
		}


		/// <summary>
		/// Places the span directly below the block extent the sub-region has already used, so a
		/// new span starts after the earlier spans. Column index 0 is passed because spans cross
		/// columns.
		/// </summary>
		public void positionSRA(RenderingContext rc, AreaStack stack, SpanReferenceArea sra)
		{
			FORegion region = stack.getRegion();
			SubRegion mra = stack.getSubRegion();
			int start_at = mra.cumulative_block_progression_dimension;
			int start_here = 0;

			LayoutManager.position_child_block(rc, stack, sra, start_at, start_here);
		}

		/// <summary>
		/// Places blocks one by one into the flow area on the stack, keeping a running total of
		/// used block extent, and stops after the first block that overflows. For each block, the
		/// resolved space-before plus the block's measured extent is checked against what is left.
		/// Example: with 1000 available and 700 used, a block with space_before 50 and extent 200
		/// needs 250, which is no more than the 300 left, so it is accepted and the total becomes
		/// 950; a next block with space_before 60 would exceed the remaining 50 and set overflow.
		/// </summary>
		public FormattingResult step1_format(RenderingContext rc, AreaStack stack, GenericList blocks, int availableInBlockProgressionDimension,
				Spacing spacing, int sra_number, int current_column_number_zerobased)
		{

			FormattingResult result = new FormattingResult();
			
			// An empty list only sets the flag; the loop then runs zero times and the area extents
			// are still recalculated below.
			if (GenericList.empty(blocks))
			{
				result.no_content = true;
			}

			FORegion region = stack.getRegion();
			SubRegion mra = stack.getSubRegion();
			SpanReferenceArea sra = stack.getSpanReferenceArea();
			NormalFlowReferenceArea nra = stack.getNormalFlowReferenceArea();

			int space_before = 0;
			int block_progression_dimension = 0;
			BlockLevelNode previous_child = null;

			bool do_keep_with = false;
			// in MCOL, sra can be not same span (in MCOL) [one column can be all, other three or four]
			if (do_keep_with && region.getColumnCount() > 1)
			{
				SpanReferenceArea sra_before_this_one = mra.getSpanReferenceAreaBeforeThisOne(sra);

				if ((sra_before_this_one != null)
						&& (!sra_before_this_one.empty())
						&& (!sra_before_this_one.empty()))
				{
					// Find out which column we're in, on the one BEFORE.
					NormalFlowReferenceArea nra_in_previous_sra = null;
					if (sra_before_this_one is SpanReferenceArea_All)
					{
						// we are in the first column after an MCOL across all
						nra_in_previous_sra = sra_before_this_one.last();
					}
					else
					{
						foreach (NormalFlowReferenceArea nra1 in sra_before_this_one)
						{
							if (nra1.getColumnNumber() == nra.getColumnNumber())
							{
								nra_in_previous_sra = sra_before_this_one.last();
							}
						}
					}


					if (nra_in_previous_sra != null)
					{
						ObjectWithAttributes z = nra_in_previous_sra.last();

						if (z is BlockLevelNode)
						{
							BlockLevelNode b = (BlockLevelNode)z;

							// last child of this NFRA (in MCOL same as S_C_B_R_P_D)
							previous_child = b;

							// Do keep-with processing for MCOL
							if (previous_child != null)
							{
								// if no active space-after, create one based on conditionality and precedence
								spacing.updateSpaceAfterCurrentBlock(previous_child);

								if ((sra_before_this_one != null) && (!sra_before_this_one.getIsSameSpanTypeAs(sra)) && !spacing.requestedSpaceAfterRetain
										&& !spacing.requestedSpaceAfterForced)
								{
								}
							}
						}
					} // nra_in_previous_sra != null
				}
			} // span has changed



			// The loop ends on the first overflow or after the last block, and nothing from that
			// point on is pushed into the flow area.
			int space_before_offset_index = 0;
			while (!result.overflow && blocks.size() > space_before_offset_index)
			{
				// We must "offset space-before" because it depends on what preceded it, which we don't
				// know until we've gone from RM to FO.

				BlockLevelNode this_block = (BlockLevelNode)blocks.getAt(space_before_offset_index);

				// Traits are computed and both spaces reset before every placement, so no spacing
				// left over from an earlier layout of the same block is reused.
				this_block.calcTraits();

				this_block.space_after = 0;
				this_block.space_before = 0;

				// The block is pushed before it is measured, so a block that turns out to overflow
				// is still a child of the flow area when the loop ends.
				nra.push_back(this_block);

				bool is_abs_positioned = this_block.getIsAbsolutelyPositioned();

				int parents_block_progression_dimension_limit = this_block.getBlockProgressionDimensionLimit();
				bool discard_overflow = this_block.getDiscardOverflow(rc);

				// An absolutely positioned block is placed at the current offset with a fresh
				// Spacing; it adds nothing to the running total and never becomes previous_child,
				// so spacing between in-flow siblings ignores it.
				if (is_abs_positioned)
				{
					LayoutManager.position_child_block(rc, stack, this_block, block_progression_dimension, current_column_number_zerobased);
					this_block.position_child_blocks(rc, stack, parents_block_progression_dimension_limit, discard_overflow, new Spacing(true), current_column_number_zerobased);
					this_block.recalculate_own_block_progression_dimension(rc);
				}
                else
                {
                    if (!result.overflow)
                    {
                        // Space-before is resolved against the last in-flow block that was
                        // accepted, not simply the block that comes before it in the list.
                        spacing.update(previous_child, this_block, previous_child == null); // ignored for first child of formatting object
                        this_block.space_before = spacing.getResolvedSpace();
                        LayoutManager.position_child_block(rc, stack, this_block, block_progression_dimension, current_column_number_zerobased); // ran only if this->overflow is false

						// Continue setting up this BlockLevelArea
						Spacing inner_spacing = spacing.spawnChild(this_block);
						this_block.position_child_blocks(rc, stack, parents_block_progression_dimension_limit, discard_overflow, inner_spacing, current_column_number_zerobased);
						spacing.absorbSpaceAfterFromLastChild(rc, inner_spacing, this_block);

						// Applies only to the final block: when its specified value reads
						// "retain", space_after takes a value from the same property group,
						// resolved through getMps against this block.
						if (space_before_offset_index + 1 == blocks.size())
						{
							// last child: apply retain
							String x = this_block.get((short)85).get(286).getSpecifiedWithUnits();
							if ("retain".Equals(x))
							{
								this_block.space_after = this_block.get((short)85).get(285).getMps(this_block);
							}
						}

						// Read after position_child_blocks has run, so this is the extent the
						// block has with its children laid out.
						int area_block_progression_dimension = this_block.allocation_block_progression_dimension;
						int bpd_available_here = availableInBlockProgressionDimension - block_progression_dimension;

						// Space-before alone not fitting always means overflow, even in a limited
						// region whose overflow is visible.
						if (this_block.space_before > bpd_available_here)
						{
							result.overflow = true;
						}
						else if ((this_block.space_before + area_block_progression_dimension) <= bpd_available_here) 
						{
							if (!this_block.getIsAbsolutelyPositioned())
							{
								block_progression_dimension += this_block.space_before;
								block_progression_dimension += area_block_progression_dimension;
								previous_child = this_block;
							}
						}
						else if (region.getIsLimited())
						{
							Visibility overflow = region.getVisibility(rc);
							if (overflow.visible)
							{
								// This is caused by a block being too large to fit
								block_progression_dimension += this_block.space_before;
								block_progression_dimension += this_block.allocation_block_progression_dimension;
								previous_child = this_block;

								// The warning is logged only when visibility was not set
								// explicitly and the settings ask for overflow logging.
								if (!overflow.setExplicitly)
								{
									if (rc.Settings.LogContentOverflow)
									Logger.getLogger().warning    
											("content overflow in region '" + region.getName()
													+ "', content will be visible, set overflow='hidden' on region to discard content");
								}
							} else
							{
								if (rc.Settings.LogContentOverflow)
								Logger.getLogger().warning    
										("content overflow in region '" + region.getName()
												+ "', content will be discarded, set overflow='visible' on region to retain content");
								result.overflow = true;
							}
						} else
						{
							result.overflow = true;
						}
					} // !overflow
				} // else
				++space_before_offset_index;
			}

			// Recalculating after the loop makes the flow area's and span's extents include every
			// block pushed, including one that overflowed.
			if (nra != null)
			{
				nra.recalculate_own_block_progression_dimension(rc);
			}

			if (sra != null)
			{
				sra.recalculate_own_block_progression_dimension(rc);
			}

			return result;
		}

		/// <summary>
		/// Returns whether a page break was found and leaves the column-break kind in the shared
		/// field. A block that is not IVisitable is never visited, so both results are whatever a
		/// fresh visitor reports.
		/// </summary>
		public bool getContainsChildrenWithPageOrColumnBreaks(
				FORegion region, ObjectWithAttributes block, bool at_top_of_page, int current_column_number)
		{
			ColumnOrPageBreakFindingVisitor visitor1 = new ColumnOrPageBreakFindingVisitor(region, at_top_of_page, current_column_number);

			if (block is IVisitable)
				((IVisitable)block).accept(visitor1);

			_last_break_found_is_column_break = visitor1.getBreakIsColumnBreak();
			return visitor1.getFoundPageBreak();
		}

		/// <summary>
		/// Always clears the set and adds an accept-nothing solution at the flow area's current
		/// offset, so the set is never empty. Then either the space-before does not fit (overflow,
		/// with only that solution), or the content fits or the region is limited (a whole-element
		/// solution, or child split points when there are breaks), or the block crosses the
		/// region's end (child split points, overflow). If none of these cases applies, the result
		/// stays undefined.
		/// </summary>
		public old_format_result createSolutionSet(RenderingContext rc, AreaStack stack, int available_b_p_d, SolutionSet sol_set,
			bool at_top_of_page, bool at_top_of_column, int current_column_number) 
		{
			FORegion fo_region = stack.getRegion();
			SpanReferenceArea sra = stack.getSpanReferenceArea();
			NormalFlowReferenceArea nra = stack.getNormalFlowReferenceArea();

			old_format_result result = old_format_result.undefined;

			sol_set.clear();
			Solution empty_solution = new NormalFlowReferenceAreaSplittingSolution(nra);
			empty_solution.setCumulativeBPD(nra.getCumulativeOffsetFromRegionV(stack), false);
			empty_solution.accept_nothing = true;
			empty_solution.at_top_of_page = at_top_of_page;
			sol_set.push_back(empty_solution);

			int content_block_progression_dimension = nra.content_block_progression_dimension;

			bool space_before_does_not_fit = 
				PositionAndSplitHelper.spaceBeforeDoesNotFit(nra.space_before, available_b_p_d);

			if (space_before_does_not_fit)
			{
				result = old_format_result.overflow;
			}
			else if (fo_region.getIsLimited() 
				|| PositionAndSplitHelper.blockFits(	rc, fo_region, content_block_progression_dimension, nra.space_before, available_b_p_d))
			{

				// Handle page- or column-break-before.
				if (getContainsChildrenWithPageOrColumnBreaks( 
						fo_region, nra, at_top_of_page, current_column_number))
				{
					Solution partial_solutions_from_children = new SpanReferenceAreaSplittingSolution(sra);

					GetAreaContext parent_region_parameters = 
						new GetAreaContext(available_b_p_d, at_top_of_page, at_top_of_column);

					nra.getPartialSolutions(rc, stack, 
						partial_solutions_from_children, 
						parent_region_parameters, 
						current_column_number);

					if (partial_solutions_from_children.getSubSolutionCount() > 0)
						sol_set.add_range(partial_solutions_from_children.getSubSolutions());

					// The flag was written by the break search in the condition above, so it
					// describes this flow area's first break.
					if (_last_break_found_is_column_break)
						result = old_format_result.column_break;
					else
						result = old_format_result.page_break;
				}
				else
				{
					// Example: a flow area at offset 120 with content extent 400 gives a
					// whole-element solution whose cumulative extent is 520.
					Solution fits = new NormalFlowReferenceAreaSplittingSolution(nra);
					fits.accept_entire_element = true;
					fits.keep_with_next_or_prev_strength = 0;    // hold (weakly)
					fits.setCumulativeBPD(nra.getCumulativeOffsetFromRegionV(stack)
							+ content_block_progression_dimension, false);
					sol_set.push_back(fits);
				}

			}
			else if (PositionAndSplitHelper.blockCrossesEndOfRegion())        // overflow
			{
				Solution partial_solutions_from_children_2 = new SpanReferenceAreaSplittingSolution(sra);

				GetAreaContext parent_region_parameters_2 = new GetAreaContext(available_b_p_d, at_top_of_page, at_top_of_column);

				nra.getPartialSolutions(rc, stack, partial_solutions_from_children_2, parent_region_parameters_2, current_column_number);

				if (partial_solutions_from_children_2.getSubSolutionCount() > 0)
					sol_set.add_range(partial_solutions_from_children_2.getSubSolutions());

				result = old_format_result.overflow;
			}

			return result;
		}

		/// <summary>
		/// Builds the solution set and, when floats are in use, checks whether a float anchored in
		/// any solution should shorten the usable extent. If it should, the set is rebuilt with the
		/// smaller extent and treated as top of page and top of column. Example: with 800 available
		/// and an anchor whose parent starts 300 into the region, the set is rebuilt with 300.
		/// </summary>
		public old_format_result step2_generateSolutions(RenderingContext rc, AreaStack stack, int avail_b_p_d, 
			SolutionSet sol_set, bool at_top_of_page, bool at_top_of_column, int current_column_number)
		{
			old_format_result result = createSolutionSet(rc, stack, avail_b_p_d, sol_set, at_top_of_page, at_top_of_column, current_column_number);
			if (!rc.getFloatsUsed())
			{
				return result;
			}

			if (GenericList.empty(sol_set))
			{
				return result;
			}

			FORegion fo_region = stack.getRegion();
			if (fo_region == null)
			{
				return result;
			}


		    // allow floats to shrink region for all changes
		    int new_avail_b_p_d = avail_b_p_d;
		    bool float_should_change_avalaible_b_p_d = false;
		    stack.getReferenceArea();

		    // scan for floats, but not the same ones we had.
		    GenericList all_floats = new GenericList();

		    // Scanning of further solutions stops once a qualifying float is found, though the
		    // remaining anchors of the current solution are still processed.
		    for (int x = 0; !float_should_change_avalaible_b_p_d && x < sol_set.size(); x++)
		    {
		        Solution solution = (Solution) sol_set.getAt(x);

		        // Looking only for IFloatAnchors,
		        GenericList many = new GenericList();
		        IVisitor visitor = new FloatAnchorCollectorVisitor(many);
		        solution.accept(visitor);

		        if (!GenericList.empty(many))
		        {
					GenericList float_anchors_bpd_0_not_retained_now = new GenericList();

		            foreach (IFloatAnchor oThis in many)
		            {
		                // Looking only for areas resulting from FOFloats with intrusive style
		                if (!all_floats.contains(oThis))
		                {
		                    all_floats.push_back(oThis);

		                    FOFloatBase fofloat = oThis.getFloat();
		                    if ((fofloat != null) && (fofloat.getFloatStyle() != float_style.before))
		                    {
		                        int this_float_bpd = fofloat.allocation_block_progression_dimension;
		                        int fo_region_bpd = fo_region.allocation_block_progression_dimension;

		                        // A float at least as tall as the region is only warned about and
		                        // never shortens the extent, since no smaller extent could fit it.
		                        if (this_float_bpd >= fo_region_bpd)
		                        {
		                            Logger.getLogger().warning("float at " + fofloat.getXMLLocation() + " is taller than containing region");
		                        }
		                        else
		                        {

		                            bool float_inside_this_region = TransformationHelper.getElementIsInsideRegion(fo_region, fofloat);

		                            if ((fo_region != null) && !float_inside_this_region)
		                            {
		                                float_should_change_avalaible_b_p_d = true;

										ObjectWithAttributes oa = (ObjectWithAttributes)oThis;

										// Check for resulting cumulative rotation in the float! #NOT# same as whole region at 0 r
										int cumulative_rotation_degrees_in_float = fofloat.getCumulativeRotationDegreesFromRegion();
										// A rotated float gives no bound on the extent; only
										// floats without rotation are measured below.
										if (cumulative_rotation_degrees_in_float != 0)
										{
											float_should_change_avalaible_b_p_d = true;
										}
										else
										{
											int this_float_cumulative_t_edge = oa.getCumulativeOffsetFromRegionV(null);
											// The cumulative top of the anchor minus its own top
											// offset gives its parent's offset. Example: 450 − 150
											// = 300, which caps the extent at 300.
											int float_offset_relative_to_float_parent = this_float_cumulative_t_edge - oa.allocation_offset_top_edge;
											if (float_offset_relative_to_float_parent == 0)
											{
												// When the parent sits at the region's top, the
												// float's own top offset is used as the bound
												// instead, but only when it is positive.
												if (fo_region_bpd > this_float_bpd)
												{
													if (fofloat.allocation_offset_top_edge > 0)
													{
														new_avail_b_p_d = Math.Min(new_avail_b_p_d, fofloat.allocation_offset_top_edge);
													}
													else
													{
														float_anchors_bpd_0_not_retained_now.push_back(fofloat);
													}
												}
											}

											if (float_offset_relative_to_float_parent > 0)
											{
												new_avail_b_p_d = Math.Min(new_avail_b_p_d, float_offset_relative_to_float_parent);
											}
										}
		                            }
		                        }
		                    }
		                }
		            }
		        }
		    }
		    // If this solution set contains a float anchor that is not contained by 
		    // the current reference area, then regenerate the solution set.

		    if (new_avail_b_p_d != avail_b_p_d)
		    {
		        sol_set.clear();
				result = createSolutionSet(rc, stack, 
					new_avail_b_p_d, sol_set, true /*at_top_of_page*/, true /*at_top_of_column*/, current_column_number);
		    }
		    return result;
		}


		// this puts the split code in one place, and
		// helps simplify the final layout methods
		public void splitAtBestSolution(RenderingContext rc, AreaStack stack, 
			GenericList overflow, Solution best, GenericList blocks, int current_column_number)
		{
			FORegion region = stack.getRegion();
			SubRegion main_reference_area = stack.getSubRegion();
			// Splitting and the overflow step work on blocks_copy, not on the blocks parameter
			// itself.
			GenericList blocks_copy = new GenericList(blocks);

			SpanReferenceArea sra = stack.getSpanReferenceArea();
			NormalFlowReferenceArea nra = stack.getNormalFlowReferenceArea();

			sra.remove_last();

			if (best.accept_entire_element)
			{
				sra.push_back(nra);
				blocks_copy.clear();
			}
			else if (best.accept_nothing)
			{
				if (overflow != null)
				{
					if (!blocks_copy.empty())
						overflow.add_range(blocks_copy);
				}
			}
			else
			{
				NormalFlowReferenceArea new_nra =
						(NormalFlowReferenceArea) 
						nra.split(rc, stack, 
								region,
								best,
							blocks_copy, current_column_number);

				sra.push_back(new_nra);

				if (overflow != null)
				{
					if (!blocks_copy.empty())
						overflow.add_range(blocks_copy);
				}
			}
			// The span's extent is recomputed because its last child was replaced or removed.
			sra.recalculate_own_block_progression_dimension(rc);
		}


		/// <summary>
		/// In a multi-column region the flow area gets column colno's left offset and the column
		/// width; otherwise it keeps the span's size. Passing false for add_to_sra returns an area
		/// that is not attached, so the caller decides where it goes.
		/// </summary>
		public NormalFlowReferenceArea createNRA_MultiColumn(RenderingContext rc, AreaStack stack, int colno, bool add_to_sra)
		{
			SpanReferenceArea sra = stack.getSpanReferenceArea();
			NormalFlowReferenceArea nra = new NormalFlowReferenceArea(rc);
			nra.setAreaFieldsAndColorsFrom(sra, true /* Set size */, false /* no position */).setParent(sra);
			nra.transform_basis = transformation_basis.parent_object;

			FORegion region = stack.getRegion();
			if (region.getIsMultiColumn())
			{
				int nra_left_offset = region.getXOffsetForColumn(colno);
				int nra_width = region.getColumnWidth(false);
				nra.allocation_offset_left_edge = nra_left_offset;
				nra.allocation_inline_progression_dimension = nra_width;
				nra.content_inline_progression_dimension = nra.allocation_inline_progression_dimension;
			}

			// copy attributes to this area from object which owns this FlowOrStatic from
			AbstractFlowOrStaticContent foosc = rc.getCurrentFlowOrStaticContent();
			if (foosc != null)
			{
				nra.appendAttributesFrom(foosc);
			}

			nra.allocation_block_progression_dimension = 0;
			nra.content_block_progression_dimension = 0;

			// Set column number in the NRA.
			nra.setColumnNumber(colno);

			if (add_to_sra)
				sra.push_back(nra);

			return nra;
		}


		/// <summary>
		/// Picks the highest sum of overall score and footnote bonus; because the comparison is
		/// strict, a tie keeps the earlier attempt, and an empty list gives null. Example: 10+0
		/// against 8+5 picks the second attempt, which totals 13.
		/// </summary>
		public Attempt getBestAttempt(GenericList possibles)
		{
			Attempt best = null;
			foreach (Attempt current in possibles)
			{
				if (best == null)
					best = current;
				else
				{
					if (best.solution.score_overall + best.additional_score_for_foonotes <
						current.solution.score_overall + current.additional_score_for_foonotes)
						best = current;
				}
			}
			return best;
		}


		/////////////////// Utils



	    public void trim(Solution solution)
	    {
            // A null solution is ignored, so callers can pass a chooseBest result without checking
            // it.
            if (solution == null)
		        return;
		    _solution_evaluator.trim(solution);
	    }



		/// <summary>
		/// Builds a one-column body region as tall as all columns together and one column wide, so
		/// content can be laid out as one long column. Example: three columns of height 600 and
		/// width 200 give a 1800 by 200 region. The main reference area is made to match it at the
		/// origin, while the footnote area gets the long height but the original region's full
		/// inline width.
		/// </summary>
		public FORegion buildLongRegion(RenderingContext rc, FORegion region)
		{
			FORegion long_region = new FORegionBody(rc,
				 "long-region", eRegionType.body, 1);

			long_region.setParent(region.getParent())
				.setAreaFieldsAndColorsFrom(region /* copy fg & bg color */, 
					true	/* set size */, 
					true	/* set rel. position */);
			long_region.constructChildAreas(rc);

			int long_height = region.allocation_block_progression_dimension * region.getColumnCount();

			long_region.allocation_block_progression_dimension = long_region.content_block_progression_dimension = long_height;
			long_region.allocation_inline_progression_dimension = long_region.content_inline_progression_dimension = region.getColumnWidth(false);

			MainReferenceArea mra = long_region.getMainReferenceArea();
			mra.setAreaFieldsAndColorsFrom(region.getMainReferenceArea(), true, false);
			mra.allocation_offset_top_edge = 0;
			mra.allocation_offset_left_edge = 0;
			mra.content_offset_top_edge = 0;
			mra.content_offset_left_edge = 0;
			mra.allocation_block_progression_dimension = mra.content_block_progression_dimension = long_region.allocation_block_progression_dimension;
			mra.allocation_inline_progression_dimension = mra.content_inline_progression_dimension = long_region.allocation_inline_progression_dimension;

			FootnoteReferenceArea fra = long_region.getFootnoteReferenceArea();
			fra.setAreaFieldsAndColorsFrom(region.getFootnoteReferenceArea(), true, false);
			fra.allocation_block_progression_dimension = fra.content_block_progression_dimension = long_height;
			fra.allocation_inline_progression_dimension = fra.content_inline_progression_dimension = region.allocation_inline_progression_dimension;

			return long_region;
		}



		/// <summary>
		/// Each entry after current_pos is itself a list, and its members are added to overflow one
		/// by one rather than as a nested list. Example: with four sets and current_pos 1, the
		/// contents of sets 2 and 3 are added; with current_pos at the last index, nothing is
		/// added.
		/// </summary>
		public void addAllRemainingSRASetsToOverflow(GenericList sra_sets, int current_pos, GenericList overflow)
		{
			// Add all remaining sra_sets to overflow, starting after current_pos
			for (int x = current_pos + 1; x < sra_sets.size(); x++)
			{
				GenericList leftover = (GenericList)sra_sets[x];
				overflow.add_range(leftover);
			}
		}


	}
}
