using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.layout;
using ibex4.regions;
using ibex4.renderer;
using ibex4.visitors;

namespace ibex4.formatters
{
	/// <summary>
	/// One candidate layout of the main flow, paired with the number of footnotes it was tried with
	/// and the score they add.
	/// </summary>
	internal class Attempt
	{
		public Solution solution = null;
		public int footnotes_attempted = 0;
		public int footnotes_which_fitted = 0;
		public int additional_score_for_foonotes = 0;
		public int available_b_p_d = 0;
	}

	internal class Formatter1ColFootnotes
	{
		int _master_region_height;
		FormatHelper _helper;
		readonly SolutionEvaluator _solution_evaluator = new SolutionEvaluator();

		public Formatter1ColFootnotes(int master_region_height)
		{
			_master_region_height = master_region_height;
			_helper = new FormatHelper();
		}

		public FormattingResult format(RenderingContext rc, FORegion region, AreaStack stack, GenericList blocks, int available_b_p_d_no_footnotes,
			GenericList pendingFootnotesGoHere, Spacing spacing, GenericList overflow)
		{
			// The flow is laid out several times, so each pass works on a clone and the caller's
			// spacing is left unchanged.
			Spacing spacing_copy = (Spacing)spacing.Clone();

			MainReferenceArea mra = region.getMainReferenceArea();
			stack.push(mra);

			SpanReferenceArea sra = _helper.createSRA_All(rc, stack);
			stack.push(sra);

			NormalFlowReferenceArea nref_area = _helper.createNRA(rc, stack, 0);
			stack.push(nref_area);

			bool at_top_of_page = true;

			Formatter1ColNoFootnotes fmt = new Formatter1ColNoFootnotes(_master_region_height);
			// The first pass uses all the space, with no footnotes, and gives the baseline attempt
			// with zero footnotes.
			FormattingResult result = fmt.format_score_nocut(rc, region, stack,
				blocks, // blocks to be placed into NRA
				available_b_p_d_no_footnotes, // layout desired length; i.e. first layout reserves all space for footnotes
				spacing_copy,
				overflow,
				true, // layout_all
				at_top_of_page, // is_top_of_page
				true, // is_top_of_column
				0, 
				0);

			SolutionSet sol_set = fmt.getSolutionSet();
			Solution best = _solution_evaluator.chooseBest(rc, _master_region_height, region, sol_set);

			// Evaluate all solutions and find the best one.
			GenericList possibles = new GenericList();

			// if we cannot fit the remaining blocks here, then get the best solution anyway.
			Attempt attempt = new Attempt();
			attempt.solution = best;
			possibles.push_back(attempt);

			int cumbpd = best.getCumulativeBPD();

			// Fit the footnotes for this column, if there are any, this 
			// will also limit the height, and move the ones that don't fit.
			_helper.layoutFootnotesIfAny(rc, stack, pendingFootnotesGoHere, cumbpd);

			//////// Find the available BPD of this FR
			int number_of_footnotes = region.getCountOfUnpositionedFootnotes();
			GenericList foonotes = region.getUnpositionedFootnoteBlocks();
			GenericList footnote_numbers = new GenericList();
			if (!GenericList.empty(foonotes))
			{
				// Get only those which are fitted.
				IReadOnlyList footnotes_for_region = foonotes.subset(new SelectorPendingFromPreviousPageAndAnchorHasBeenRendered());
				foreach (FOFootnote fn in footnotes_for_region)
				{
					footnote_numbers.push_back(fn.getFootnoteNumber());
				}
			}

			FootnoteReferenceArea footnote_ref_area = region.getFootnoteReferenceArea();

			// Each pass reserves room for one more footnote, starting at one; the loop stops as
			// soon as the footnotes would leave no room for the main flow.
			for (int footnotes_attempted = 1;
					footnotes_attempted <= number_of_footnotes; 
					footnotes_attempted++)
			{
				int height_for_footnotes = region.getHeightOfFootnotes(footnotes_attempted);

				// Available bpd also reduced by footnote height
				int available_height_for_footnotes = available_b_p_d_no_footnotes - height_for_footnotes;
				if (available_height_for_footnotes <= 0)
				{
					break;
				}

				// Re-calculate the solutions with the space left after the footnotes
				sol_set.clear();

				_helper.createSolutionSet(rc, stack, available_height_for_footnotes,
					sol_set, 
					at_top_of_page, // is_top_of_page
					true, // is_top_of_column
					0);

				// "at_top_of_page" can only be true on the first layout
				at_top_of_page = false;

				Solution full_solution = _helper.chooseBestSolutionInTree(rc, _master_region_height, region, sol_set, result);

				if (full_solution != null)
				{
					attempt = new Attempt();
					attempt.solution = full_solution;
					attempt.footnotes_attempted = footnotes_attempted;

					GenericList numbers = new GenericList();
					// Each attempt starts from its own copy of the fitted footnote numbers,
					// because the visitor adds to the list.
					numbers.add_range(footnote_numbers);
					
					IVisitor fv = new GetFootnoteIdsInsideMainReferenceArea(mra, numbers);
					full_solution.accept(fv); // updates footnote numbers

					full_solution.footnotes_attempted = footnotes_attempted;

					SolutionEvaluator.increaseFittedCountAndScoreOfSolutionWithFootnotes(
						attempt,
						region, numbers, footnotes_attempted, footnote_ref_area,
						_master_region_height);
					possibles.push_back(attempt);
				}
			}

			Attempt best_attempt = _helper.getBestAttempt(possibles);

			if (best_attempt != null)
			{
				_helper.trim(best_attempt.solution);
				if (best_attempt.solution != null)
				{
					result.terminating_break_type = best_attempt.solution.terminating_break_type;
				}
			}

			/////////////////////// Fit Main Flow
			_helper.splitAtBestSolution(rc, stack, overflow, best_attempt.solution, blocks, 0);

			// Calculate which footnotes stay in this column
			GenericList ids = _helper.getListOfFoonoteIdsWithAnchorsPlacedInRegion(region);

			// can still be none
			footnote_ref_area.retainOnlyFootnotesInSolution(
				rc,
				region,
				best_attempt.footnotes_which_fitted, // x out of y number of footnotes
				ids,
				pendingFootnotesGoHere);

			// The pops undo the three pushes at the start, in reverse order.
			stack.pop(); // nref_area
			stack.pop(); // sra
			stack.pop(); // mra

			return result;
		} // format

	} // class


}
