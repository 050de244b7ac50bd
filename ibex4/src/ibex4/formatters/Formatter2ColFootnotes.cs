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
	internal class Formatter2ColFootnotes
	{
		/// <summary>
		/// Height of the master region, passed to the solution evaluator when scoring each attempt.
		/// </summary>
		int _master_region_height;
		FormatHelper _helper;
		Formatter1ColNoFootnotes _subformatter_1col;
		Formatter2ColNoFootnotes _subformatter_2col;
		/// <summary>
		/// Blocks from the long-region layout that start inside its height; every footnote-count
		/// attempt clones a fresh copy of them.
		/// </summary>
		GenericList _working_set_blocks;

		//	We "skip" the score multipliers here, because there's little choice in the matter, due to where
		//	the "low" line is when there are extra large KWICs, for example.  We don't want to rule out a solution
		//	in which a footnote that doesn't have an anchor actually appear at the bottom.
		SolutionEvaluator _solution_evaluator = new SolutionEvaluator();

		//	over-ride the 2-col version
		SolutionSet _solution_set = new SolutionSet();

		//---------------------------------------------------------------------------------
		public Formatter2ColFootnotes(int master_region_height)
		{
			_master_region_height = master_region_height;
			_helper = new FormatHelper();
			_subformatter_1col = new Formatter1ColNoFootnotes(_master_region_height);
			_subformatter_2col = new Formatter2ColNoFootnotes(_master_region_height);
		}

		//---------------------------------------------------------------------------------
		private FORegion formatToLongRegion(RenderingContext rc,
			AreaStack incoming_stack,
			FORegion region, GenericList blocks)
		{
			// The long region is laid out once in a single column so footnote heights and block
			// offsets can be measured before any real page is built.
			FORegion long_region = _helper.buildLongRegion(rc, region);

			// A fresh stack over the incoming one keeps the long-region pushes from touching the
			// caller's stack.
			AreaStack stack = new AreaStack(incoming_stack, 2);

			stack.push(long_region).push(long_region.getMainReferenceArea());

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

			//	carry over the footnotes still pending in the incoming region
			GenericList long_footnotes = long_region.getUnpositionedFootnoteBlocks();
			// Footnotes still pending on the real region are added so their heights count toward
			// each footnote count tried.
			long_footnotes.add_range(region.getUnpositionedFootnoteBlocks());

			// No-cut with do_solutions false: this run only measures, so blocks and overflow are
			// left unchanged for the real layout.
			_subformatter_1col.format_score_nocut(rc,
				long_region,
				stack, blocks,
				long_region.allocation_block_progression_dimension,
				new Spacing(true), overflow, false, at_top_of_page, at_top_of_column, sra_number, current_column_number);

			_working_set_blocks = makeWorkingSet(stack, long_region, blocks);

			GenericList incoming_fn = new GenericList();
			// Footnotes are laid out into the long region so getHeightOfFootnotes has heights to
			// report.
			_helper.layoutFootnotesIfAny(rc, stack, incoming_fn, 0);

			//	validate - see test 3.6.9.1, where we end layout with a pending footnote from the LAST PAGE
			GenericList validate = long_region.getUnpositionedFootnoteBlocks();
			GenericList expected = new GenericList();
			if (!GenericList.empty(validate))
			{
				var f1_footnote_nos = validate.subset(new SelectorPendingFromPreviousPage());
				foreach (FOFootnote fn in f1_footnote_nos)
				{
					expected.push_back(fn.getFootnoteNumber());
				}
			}

			return long_region;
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
				// Blocks are in offset order, so the first one starting at or past the long
				// region's end ends the copy.
				if (block.getCumulativeOffsetFromRegionV(null) >= long_region.allocation_block_progression_dimension)
					break;

				// Clones are used so the throw-away attempts never change the blocks that are laid
				// out for real.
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

			#region calculate solutions
			// Only the very first flow area of the page counts as top of page; the first flow area
			// in each span counts as top of column.
			bool first_of_page = true;
			foreach (SpanReferenceArea left_right_sra in half_region)
			{
				bool first_of_column = true;

				// Each span is entered before its flow areas, and popped after them, so each step2
				// call sees region, span and flow area in order.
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
			FORegion long_region = formatToLongRegion(rc, incoming_stack, region, blocks);

			Spacing incoming_spacing = (Spacing)spacing.Clone();

			//	the attempts made for each footnote count
			GenericList incoming = new GenericList();

			// Only footnotes pending from an earlier page whose anchor is already rendered are
			// expected; their numbers are added to every attempt's anchor list.
			GenericList validate = long_region.getUnpositionedFootnoteBlocks();
			GenericList expected = new GenericList();
			if (!GenericList.empty(validate))
			{
				var f1_footnote_nos = validate.subset(new SelectorPendingFromPreviousPageAndAnchorHasBeenRendered());
				foreach (FOFootnote fn in f1_footnote_nos)
				{
					expected.push_back(fn.getFootnoteNumber());
				}
			}

			//	TABLE
			for (int footnote_count = 0; footnote_count <= GenericList.size(validate); footnote_count++)
			{
				int fn_height = long_region.getHeightOfFootnotes(footnote_count);
				// Body height left once this many footnotes take space; for a 700 region and 120
				// of footnotes, 580.
				int av_ss = region.allocation_block_progression_dimension - fn_height;

				//	2.0 setup the working set
				GenericList working_set = makeWorkingSet(incoming_stack, long_region, _working_set_blocks);

				// A new working region per attempt keeps one attempt's layout from leaking into
				// the next.
				FORegion working_region = new FORegionBody(rc, "working-set", eRegionType.body, region.getColumnCount());
				working_region.setParent(region.getParent()).setAreaFieldsAndColorsFrom(region, true, true);

				//	redefine
				working_region.constructChildAreas(rc);

				//	This is essentially the same code used in layoutFootnotesIfAny.
				//	This has to be done because now we end up having more than one main-reference-area to
				//	worry about.
				working_region.getUnpositionedFootnoteBlocks().add_range(region.getUnpositionedFootnoteBlocks());

				MainReferenceArea work_mra = working_region.getMainReferenceArea();
				work_mra.setAreaFieldsAndColorsFrom(region.getMainReferenceArea(), true, true);
				// The working main area is limited to the reduced height so the 2-col run breaks
				// where the real page would.
				work_mra.allocation_block_progression_dimension = av_ss;

				AreaStack stack = new AreaStack(incoming_stack, 2, working_region);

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

				// A count with no solution adds no attempt; if no count yields one, the page is
				// laid out with the full region height.
				if (attempt_chosen != null)
				{
					expected2.add_range(expected);

					// Collects the footnote ids whose anchors landed in this attempt's body, which
					// the score then weighs against the footnotes tried.
					IVisitor fgim = new GetFootnoteIdsInsideMainReferenceArea(work_mra, expected2);
					work_mra.accept(fgim);

					//	used in the last step when we re-construct the data structure using ONLY those
					//	footnotes and lines selected via the best solution
					attempt_chosen.footnotes_attempted = footnote_count;

					Attempt this_attempt = new Attempt();
					this_attempt.solution = attempt_chosen;
					this_attempt.footnotes_attempted = footnote_count;
					this_attempt.available_b_p_d = av_ss;

					SolutionEvaluator.increaseFittedCountAndScoreOfSolutionWithFootnotes(this_attempt, working_region, expected2, footnote_count,
						long_region.getFootnoteReferenceArea(), _master_region_height);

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
				// The real main area is shrunk to the winning height so the final layout leaves
				// room for exactly that footnote count.
				region.getMainReferenceArea().allocation_block_progression_dimension = best_attempt.available_b_p_d;

				result = _subformatter_2col.format(rc,
					region,
					incoming_stack, blocks, best_attempt.available_b_p_d,
					incoming_spacing, overflow);
			}

			// Anchor ids are read after the final layout, since only then is it known which
			// anchors ended up on this page.
			GenericList incoming_fn = _helper.getListOfFoonoteIdsWithAnchorsPlacedInRegion(region);
			_helper.layoutFootnotesIfAny(rc, incoming_stack, pending_footnotes_go_here, 0);

			FootnoteReferenceArea fra = region.getFootnoteReferenceArea();
			if (best_attempt != null)
			{
				// Only footnotes that fitted in the winning attempt are kept; the rest go to
				// pending_footnotes_go_here for a later page.
				fra.retainOnlyFootnotesInSolution(rc, region, best_attempt.footnotes_which_fitted, incoming_fn, pending_footnotes_go_here);
			}

			return result;
		}
	}
}
