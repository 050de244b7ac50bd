using ibex4.collections;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.layout;
using ibex4.logical;
using ibex4.regions;
using ibex4.renderer;
using ibex4.visitors;

namespace ibex4.formatters
{
	//---------------------------------------------------------------------------------
	//	We use a different class here (not just the Hyperformatter), because we have a completely different
	//	way of doing the analysis used to accommodate footnotes on the page.
	//	Ideally all documents would use this code, because it is more reliable than all the Hyperformatter
	//	culling and scoring.
	internal class Formatter2ColFootnotesAnySpan
	{
		/// <summary>
		/// Number of unpositioned footnotes found after the long-region layout; the attempt loop
		/// runs from 0 to this count inclusive.
		/// </summary>
		int _footnote_count;
		int _master_region_height;
		FormatHelper _helper;
		Formatter1ColNoFootnotes _subformatter_1col;
		Formatter2ColNoFootnotes _subformatter_2col;
		GenericList _working_set_blocks;
		/// <summary>
		/// Kept as a field because the attempt loop reads its footnote heights and reference area
		/// after formatToLongRegion returns.
		/// </summary>
		FORegion _long_region;

		//	We "skip" the score multipliers here, because there's little choice in the matter, due to where
		//	the "low" line is when there are extra large KWICs, for example.  We don't want to rule out a solution
		//	in which a footnote that doesn't have an anchor actually appear at the bottom.
		SolutionEvaluator _solution_evaluator = new SolutionEvaluator();

		//	over-ride the 2-col version
		SolutionSet _solution_set = new SolutionSet();

		//---------------------------------------------------------------------------------
		public Formatter2ColFootnotesAnySpan(int master_region_height)
		{
			_master_region_height = master_region_height;
			_helper = new FormatHelper();
			_subformatter_1col = new Formatter1ColNoFootnotes(_master_region_height);
			_subformatter_2col = new Formatter2ColNoFootnotes(_master_region_height);
		}

		//---------------------------------------------------------------------------------
		private void formatToLongRegion(RenderingContext rc,
			AreaStack incoming_stack,
			FORegion region, GenericList blocks)
		{
			// Single-column layout at long height, used only to measure footnote heights and block
			// offsets.
			_long_region = _helper.buildLongRegion(rc, region);

			AreaStack stack = new AreaStack(incoming_stack, 2);

			stack.push(_long_region).push(_long_region.getMainReferenceArea());

			SpanReferenceArea long_sra_all = _helper.createSRA_All(rc, stack);

			stack.push(long_sra_all);
			NormalFlowReferenceArea nra = _helper.createNRA(rc, stack, 0);
			stack.push(nra);

			GenericList overflow = new GenericList();

			//	stage the layout of text
			bool at_top_of_page = true; // this is the first (only) page
			bool at_top_of_column = true; // this is the first (only) 
			int sra_number = 0;
			int current_column_number = 0;
			// The no-cut call leaves blocks and overflow as they are, because this layout is
			// thrown away.
			_subformatter_1col.format_score_nocut(rc,
				_long_region,
				stack, blocks,
				_long_region.allocation_block_progression_dimension,
				new Spacing(true), overflow, false, at_top_of_page, at_top_of_column, sra_number, current_column_number);

			_working_set_blocks = makeWorkingSet(stack, _long_region, blocks);

			GenericList incoming_fn = new GenericList();
			// Footnotes must be laid out before the count is read, so the count below covers all
			// pending footnotes.
			_helper.layoutFootnotesIfAny(rc, stack, incoming_fn, 0);

			_footnote_count = _long_region.getCountOfUnpositionedFootnotes();

			//	validate - see test 3.6.9.1, where we end layout with a pending footnote from the LAST PAGE
			GenericList validate = _long_region.getUnpositionedFootnoteBlocks();
			GenericList expected = new GenericList();
			if (!GenericList.empty(validate))
			{
				var f1_footnote_nos = validate.subset(new SelectorPendingFromPreviousPage());
				foreach (FOFootnote fn in f1_footnote_nos)
				{
					expected.push_back(fn.getFootnoteNumber());
				}
			}
		}

		//---------------------------------------------------------------------------------
		private GenericList makeWorkingSet(AreaStack stack, FORegion long_region, GenericList blocks)
		{
			GenericList working_set = new GenericList();

			if (GenericList.empty(blocks))
			{
				return working_set;
			}

			//	the clones are parented to the first normal flow reference area of the long region
			//
			NormalFlowReferenceArea nra = long_region.getMainReferenceArea().getSRA_first().getNFRA_first();
			foreach (BlockLevelNode block in blocks)
			{
				// Offsets rise through the list, so the first block past the long region's height
				// ends the copy.
				if (block.getCumulativeOffsetFromRegionV(null) >= long_region.allocation_block_progression_dimension)
					break;

				// Each attempt works on clones, leaving the caller's blocks unchanged for the
				// final layout.
				BlockLevelNode clone = (BlockLevelNode)block.Clone();
				clone.setParent(nra);
				working_set.push_back(clone);
			}

			return working_set;
		}


		//---------------------------------------------------------------------------------
		private void calculateSolutions(RenderingContext rc,
			AreaStack stack, int attempt_available_b_p_d, SolutionSet attempt_solutions, int current_column_number)
		{
			FORegion body_region = stack.getRegion();
			SubRegion half_region = stack.getSubRegion();

			//	generate solutions for the working set
			#region calculate solutions
			bool first_of_page = true;
			// Top of page holds only for the first flow area overall, top of column for the first
			// in each span.
			foreach (SpanReferenceArea left_right_sra in half_region)
			{
				bool first_of_column = true;

				stack.push(left_right_sra); // enter the left/right column, the NRA will go 1 deeper

				#region for each left column and then right column

				foreach (NormalFlowReferenceArea nra in left_right_sra)
				{
					stack.push(nra);

					_helper.step2_generateSolutions(rc, stack,
						attempt_available_b_p_d, attempt_solutions,
						first_of_page, first_of_column, current_column_number);

					stack.pop();

					first_of_page = false;
					first_of_column = false;
				}

				#endregion

				stack.pop(); // for up a level for the next icteration
			}
			#endregion
		}

		//---------------------------------------------------------------------------------
		public FormattingResult format(
			RenderingContext rc,
			FORegion region, AreaStack incoming_stack, GenericList blocks,
			int available_b_p_d, Spacing spacing,
			GenericList overflow,
			GenericList pending_footnotes_go_here)
		{
			formatToLongRegion(rc, incoming_stack, region, blocks);

			Spacing incoming_spacing = (Spacing)spacing.Clone();

			//	the attempts made for each footnote count
			GenericList incoming = new GenericList();

			GenericList validate = _long_region.getUnpositionedFootnoteBlocks();
			GenericList expected = new GenericList();
			if (!GenericList.empty(validate))
			{
				// Earlier-page footnotes whose anchors already rendered are expected in every
				// attempt.
				var f1_footnote_nos = validate.subset(new SelectorPendingFromPreviousPageAndAnchorHasBeenRendered());
				foreach (FOFootnote fn in f1_footnote_nos)
				{
					expected.push_back(fn.getFootnoteNumber());
				}
			}

			//	TABLE
			for (int footnote_count = 0; footnote_count <= _footnote_count; footnote_count++)
			{
				//	1.0 the space left for the body once this many footnotes are placed
				int fn_height = _long_region.getHeightOfFootnotes(footnote_count);
				// Body height for this count; with a 700 region and 150 of footnotes, 550 is left.
				int av_ss = region.allocation_block_progression_dimension - fn_height;


				//	2.0 setup the working set
				GenericList working_set = makeWorkingSet(incoming_stack, _long_region, _working_set_blocks);

				// A fresh working region per attempt stops attempts from sharing laid-out areas.
				FORegion working_region = new FORegionBody(rc, "working-set", eRegionType.body, region.getColumnCount());
				working_region.setParent(region.getParent()).setAreaFieldsAndColorsFrom(region, false, true);

				MainReferenceArea work_mra = working_region.getMainReferenceArea();
				work_mra.setAreaFieldsAndColorsFrom(region.getMainReferenceArea(), false, true);
				work_mra.allocation_block_progression_dimension = av_ss;

				// Unlike the other variant, this stack is built from the working region alone, not
				// over the incoming stack.
				AreaStack stack = new AreaStack(working_region);

				//	0.0 For 2-col, output here will be used to find the best FOOTNOTE count (probably 0),
				//	but is not used for anything else.
				GenericList attempt_overflow = new GenericList();

				//	1.0 use 2-col formatting, which also calculates all possible solutions for the working set
				//		because of the way we code for span="all", everything will be formatted into a single column
				//		but we will still get 2 marker lines for column 1
				_subformatter_2col.format(rc,
					working_region,
					stack, working_set, av_ss,
					new Spacing(true), attempt_overflow);

				//	Note - this is all we have as an overflow, because we are doing a throw-away run.  That is, 2-col will first
				//	simple contain as much text as it can fit, and that's all we care about for now.
				SolutionSet attempt_solutions = new SolutionSet();

				//	4.0 generate all of the solutions
				stack.push(working_region.getMainReferenceArea());
				int current_column_number2 = 0;
				calculateSolutions(rc, stack, av_ss, attempt_solutions, current_column_number2);
				stack.pop();

				//	5.0 choose the best
				Solution attempt_chosen = _solution_evaluator.chooseBest(rc,
					_master_region_height,
					working_region,
					attempt_solutions);

				//	capture all footnote anchors in THIS body version
				GenericList expected2 = new GenericList();

				// Counts that produce no solution are dropped; with none left the full region
				// height is used.
				if (attempt_chosen != null)
				{
					Attempt this_attempt = new Attempt();
					this_attempt.solution = attempt_chosen;
					this_attempt.footnotes_attempted = footnote_count;
					this_attempt.available_b_p_d = av_ss;

					expected2.add_range(expected);

					// Adds the ids of footnotes anchored in this attempt's body to the expected
					// list before scoring.
					IVisitor fgim = new GetFootnoteIdsInsideMainReferenceArea(work_mra, expected2);
					work_mra.accept(fgim);

					//	used in the last step when we re-construct the data structure using ONLY those
					//	footnotes and lines selected via the best solution
					attempt_chosen.footnotes_attempted = footnote_count;

					SolutionEvaluator.increaseFittedCountAndScoreOfSolutionWithFootnotes(this_attempt, working_region, expected2, footnote_count,
						_long_region.getFootnoteReferenceArea(), _master_region_height);

					incoming.push_back(this_attempt);
				}
			}

			//	TABLE
			Attempt best_attempt = _helper.getBestAttempt(incoming);

			FormattingResult result = null;
			if (best_attempt == null)
			{
				result = _subformatter_2col.format(rc,
					region,
					incoming_stack, blocks, region.allocation_block_progression_dimension,
					incoming_spacing, overflow);
			}
			else
			{
				// The winning height is set on the real main area before the final layout so the
				// chosen footnotes fit under it.
				region.getMainReferenceArea().allocation_block_progression_dimension = best_attempt.available_b_p_d;

				result = _subformatter_2col.format(rc,
					region,
					incoming_stack, blocks, best_attempt.available_b_p_d,
					incoming_spacing, overflow);
			}

			//	place footnotes
			GenericList incoming_fn = _helper.getListOfFoonoteIdsWithAnchorsPlacedInRegion(region);
			_helper.layoutFootnotesIfAny(rc, incoming_stack, pending_footnotes_go_here, 0);

			FootnoteReferenceArea fra = region.getFootnoteReferenceArea();
			if (best_attempt != null)
			{
				// Footnotes that did not fit in the winning attempt are moved to
				// pending_footnotes_go_here.
				fra.retainOnlyFootnotesInSolution(rc, region, best_attempt.footnotes_which_fitted, incoming_fn, pending_footnotes_go_here);
			}

			return result;
		}
	}
}
