using System;
using System.Collections;
using ibex4.collections;
using ibex4.formatters;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.regions;

namespace ibex4.layout
{
    // implements IComparer to work with GenericList::Sort
    class SolutionComparer : IComparer
    {
        public int Compare(object o1, object o2)
        {
            if (ReferenceEquals(o1, o2))
            {
                return 0;
            }
            int res = 0;
            Solution lhs = (o1 as Solution);
            Solution rhs = (o2 as Solution);
            // A null or non-Solution argument compares as equal instead of throwing.
            if (lhs == null || rhs == null)
            {
                return res;
            }
            // Sorts ascending by score_overall, so lower-scoring solutions come first.
            return lhs.score_overall - rhs.score_overall;
        }
    }

    // should - mostly - be static
    class SolutionEvaluator
    {
        // These will never be lower than 0
        public static int COVERAGE_BREAK_PENALTY_ALWAYS = 500;

        // + is more desirable, smaller in score
        public static int COVERAGE_BREAK_PENALTY_PER_STRENGTH = 10;

        public static float COVERAGE_PERCENT_MULTIPLER_FOOTNOTE_BIAS = 4.5f;

        public static int FULLY_ACCEPTANCE_OF_EMPTY_ELEMENT_BONUS = 20; // when a block is fully accepted and it has no blocks? eg. empty p

        public static int PER_FOOTNOTE_BONUS_SCORE = 200; // iff the space is there

        /// <summary>
        /// Returns coverage in parts per thousand. For example, accepted blocks of 300 in a region
        /// of 400 give 750. An empty list or a zero height gives 0. Blocks taller than the region
        /// can push the result past 1000.
        /// </summary>
        public static int calculateCoverageScore(GenericList fully_accepted_blocks_collection, int real_region_height)
        {          
            int accumulated = 0;
            if (!GenericList.empty(fully_accepted_blocks_collection))
            {
                foreach (ObjectWithAttributes owa in fully_accepted_blocks_collection)
                {
                    // The absolute value means a negative dimension still adds to coverage instead
                    // of cancelling other blocks.
                    accumulated += System.Math.Abs(owa.allocation_block_progression_dimension);
                }
            }

            int percent_coverage_x_1000 = 0;
            if (real_region_height != 0)
            {
                // The int cast truncates, so 1 of 3 gives 333, not 333.33.
                percent_coverage_x_1000 = (int)(((float)accumulated / (float)real_region_height) * 1000);
            }
            return percent_coverage_x_1000;
        }

        public static int calculateCoverageScore(int accumlated_blocks_height, int real_region_height)
        {
            int percent_coverage_x_1000 = 0;
            if (real_region_height != 0)
            {
                percent_coverage_x_1000 = (int)(((float)accumlated_blocks_height / (float)real_region_height) * 1000);
            }
            return percent_coverage_x_1000;
        }

        public static void increaseScoreOfSolutionWithFootnotes(Solution sol,
                                                        regions.FORegion working_region, 
                                                        GenericList footnotesIdsOnPage,                
                                                        int nFootnotes,
                                                        regions.FootnoteReferenceArea formattedFootnotesArea, int real_region_height)
        {
            // The fitted count is the least of the footnote ids on the page, nFootnotes and the
            // region's unpositioned footnotes. When it is 0, the score is left unchanged.
            sol.footnote_count = System.Math.Min(footnotesIdsOnPage.size(), System.Math.Min(nFootnotes, working_region.getCountOfUnpositionedFootnotes()));
            if (sol.footnote_count > 0)
            {
                int real_height_of_footnotes = working_region.getHeightOfFootnotes(footnotesIdsOnPage, nFootnotes, formattedFootnotesArea);
                // Coverage is measured on the space left once footnotes are taken out. For
                // example, 1000 - 200 = 800 of 1000 gives 800 * 4.5 = 3600, plus 200 per footnote.
                int height_after_footnotes = working_region.allocation_block_progression_dimension - real_height_of_footnotes;
                int percent_coverage_x_1000 =
                    (int)(calculateCoverageScore(height_after_footnotes, real_region_height) * COVERAGE_PERCENT_MULTIPLER_FOOTNOTE_BIAS);
                sol.score_overall += percent_coverage_x_1000; // normally these won't guarantee a better solution
                                                              // only one might fit while both hindering and only helping marginally
                                                              // use a per element bonus as a tie breaker
                sol.score_overall += sol.footnote_count * PER_FOOTNOTE_BONUS_SCORE;
            }
        }


        public static void increaseFittedCountAndScoreOfSolutionWithFootnotes(ibex4.formatters.Attempt attempt, regions.FORegion region,
            GenericList footnotesIdsOnPage,
            int nFootnotes,
            regions.FootnoteReferenceArea formattedFootnotesArea, int real_region_height)
        {
            attempt.footnotes_which_fitted = System.Math.Min(footnotesIdsOnPage.size(), System.Math.Min(nFootnotes, region.getCountOfUnpositionedFootnotes()));
            if (attempt.footnotes_which_fitted > 0)
            {
                int real_height_of_footnotes = region.getHeightOfFootnotes(footnotesIdsOnPage, nFootnotes, formattedFootnotesArea);
                // This writes the footnote score to the attempt rather than adding to a solution
                // score. Here coverage is that of the footnote height itself.
                attempt.additional_score_for_foonotes =
                    (int)(calculateCoverageScore(real_height_of_footnotes, real_region_height) * COVERAGE_PERCENT_MULTIPLER_FOOTNOTE_BIAS);
                // only one might fit while both hindering and only helping marginally
                // use a per element bonus as a tie breaker
                attempt.additional_score_for_foonotes += attempt.footnotes_which_fitted * PER_FOOTNOTE_BONUS_SCORE;
            }
            else
            {
                // This is the fallback when no unpositioned footnote counts. It uses those whose
                // anchor is rendered, and here footnotesIdsOnPage.size() does not cap the count.
                attempt.footnotes_which_fitted = System.Math.Min(nFootnotes, region.getCountOfUnpositionedFootnotesWithAnchorRendered());
                if (attempt.footnotes_which_fitted > 0)
                {
                    int real_height_of_footnotes = region.getHeightOfFootnotes(footnotesIdsOnPage, nFootnotes, formattedFootnotesArea);
                    attempt.additional_score_for_foonotes =
                        (int)(calculateCoverageScore(real_height_of_footnotes, real_region_height) * COVERAGE_PERCENT_MULTIPLER_FOOTNOTE_BIAS * .5f); // only half of that coverage though
                    // only one might fit while both hindering and only helping marginally
                    // use a per element bonus as a tie breaker
                    attempt.additional_score_for_foonotes += attempt.footnotes_which_fitted * PER_FOOTNOTE_BONUS_SCORE;
                }
            }
        }

        /// <summary>
        /// Returns null for an empty list.
        /// </summary>
        public Solution chooseBest(ibex4.renderer.RenderingContext rc, int real_region_b_p_d, regions.FORegion working_region, GenericList solutions)
        {
            if (GenericList.empty(solutions))
            {
                return null;
            }

            // sets relative score values in leaf nodes, which are subsequently summed with higher branches. This shouldn't be able to allow
            // a weird solution with to beat one that satisfies more of the tree, since scores that high are only given for solutions satisfying
            // (mostly) all of the full acceptances. If it can't be done accurately at each parent, deprioritize.
            foreach (Solution sol in solutions)
            {
                // Leaf scores must be set before the next loop sums child scores into their
                // parents.
                sol.setScoreFromFullyAcceptedBPD(rc, real_region_b_p_d, working_region, 0);
            }

            // go to deepest nodes recursively (depth first) to computer score of all below
            foreach (Solution sol in solutions)
            {
                sol.setScoreToBestOfChildSolutions();
            }

            Solution sol_to_return = null;
            {
                bool accept_all_keeps = true;
                foreach (Solution sol in solutions)
                {
                    // Among eligible solutions, the first one seeds the pick. After that, any
                    // solution that accepts the entire element replaces the pick whatever its
                    // score.
                    if (sol.keep_with_next_or_prev_strength == 0 || accept_all_keeps )
                    {
                        if (sol_to_return == null)
                        {
                            sol_to_return = sol;
                        }
                        else
                        {
                            if (sol.accept_entire_element)
                            {
                                sol_to_return = sol; // technically it'd be better not to pick the last in the case of a tie
                            }
                            else
                            {
                                // Because of the <=, an equal score moves the pick to the later
                                // solution.
                                if (sol_to_return.score_overall <= sol.score_overall) // <= to choose the bottom-most
                                {
                                    sol_to_return = sol;
                                }
                            }
                        }
                    }
                }
                // A solution that accepts nothing at the top of a page is only rejected when there
                // is another solution to choose.
                if (sol_to_return != null && sol_to_return.accept_nothing && solutions.size() > 1 &&
                    sol_to_return.at_top_of_page == true)
                {
                    // don't take nothing if something exists and you have to - unless your main flow is to keep something with the page
                    // eg. had to break a normal flow RA with a column headers cell. - unless that column headers cell is keep with the header
                    // cell on every page, eg. the cell is itself a table row and therefore actually splits

                    sol_to_return = null;
                    // The same rules are rerun over solutions that accept something. If every
                    // solution accepts nothing, the result is null.
                    foreach (Solution sol in solutions)
                    {
                        if (!sol.accept_nothing)
                        {
                            if (sol.keep_with_next_or_prev_strength == 0 || accept_all_keeps )
                            {
                                if (sol_to_return == null)
                                {
                                    sol_to_return = sol;
                                }
                                else
                                {
                                    if (sol.accept_entire_element)
                                    {
                                        sol_to_return = sol; // technically it'd be better not to pick the last in the case of a tie
                                    }
                                    else
                                    {
                                        if (sol_to_return.score_overall <= sol.score_overall) // <= to choose the bottom-most
                                        {
                                            sol_to_return = sol;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return sol_to_return;
        }

        /// <summary>
        /// !warning - this is destructive - call once and then discard the result
        /// </summary>
        public void trim(Solution best)
        {
            // This walks down from best, emptying each sub-solution list so that only the chosen
            // path remains. Siblings that are dropped are lost for good.
            Solution current_solution = best;
            while (current_solution != null)
            {
                if (current_solution.getSubSolutionCount() == 0)
                {
                    return;
                }
                if (current_solution.getSubSolutionCount() == 1)
                {
                    // A lone child is already the only path, so the walk just descends.
                    current_solution = (Solution)current_solution.getSubSolutions().first();
                }
                else
                {
                    if (current_solution.getChildrenAreHorizontal())
                    {
                        GenericMap ObjectWithAttribute_solutions = new GenericMap();
                        foreach (Solution sol in current_solution.getSubSolutions())
                        {
                            ObjectWithAttributes ObjectWithAttribute = sol.getBlockBeingSplit();
                            // Solutions with no block being split are dropped. Each block keeps
                            // its highest-scoring solution, and because of the strict > the first
                            // one seen wins a tie.
                            if (ObjectWithAttribute != null)
                            {
                                // add if no block is found,
                                // replace if the solution is better for the block
                                if (!ObjectWithAttribute_solutions.ContainsKey(ObjectWithAttribute))
                                {
                                    ObjectWithAttribute_solutions.setObject(ObjectWithAttribute, sol);
                                }
                                else
                                {
                                    Solution other_sol = (Solution)ObjectWithAttribute_solutions.getObject(ObjectWithAttribute);
                                    if (sol.score_overall > other_sol.score_overall)
                                    {
                                        ObjectWithAttribute_solutions.setObject(ObjectWithAttribute, sol);
                                    }
                                }
                            }
                        }

                        // Clearing is safe here because the kept solutions are held in the map.
                        current_solution.clear();
                        foreach (DictionaryEntry sol_entry in ObjectWithAttribute_solutions)
                        {
                            current_solution.push_back((Solution)sol_entry.Value);
                        }

                        foreach (Solution sol in current_solution.getSubSolutions() )
                        {
                            trim(sol);
                        }
                        // Each kept horizontal branch has been trimmed by recursion, so the walk
                        // ends here.
                        break; // had to implement a visitor to actually make it work.
                        // basically because accepted children can contain rejected sub-children
                        // (for back splits - always forward splits)
                    }
                    else
                    {
                        // In a vertical list only best_child survives, and the walk continues into
                        // it.
                        current_solution.clear();
                        current_solution.push_back(current_solution.best_child);
                        current_solution = current_solution.best_child;
                    }
                }
            }
        }
    }
}
