/*
 * Builds and scores a tree of candidate ways to split blocks across a region, where each node
 * records the block it splits, the blocks it takes whole and its child candidates. Scoring runs in
 * two passes that must go in order, as SolutionEvaluator.chooseBest does:
 * setScoreFromFullyAcceptedBPD pushes a running coverage score from root to leaves, then
 * setScoreToBestOfChildSolutions folds score_overall back up from the leaves. A vertical parent
 * takes its best child's score, while a horizontal parent takes the weakest of its per-block best
 * scores. consolidate collapses subtrees whose content is taken in full into
 * accept_entire_element, and accept walks the chosen content with a visitor.
 */
using System;
using System.Collections;
using ibex4.collections;
using ibex4.constants;
using ibex4.interfaces;

namespace ibex4.layout
{
    /// <summary>
    /// Adds no members to GenericList.
    /// </summary>
    class SolutionSet : GenericList
    {
        public SolutionSet() {}
    }

    /// <summary>
    /// Holds a list of candidate solutions and a slot for the chosen one; both are plain public
    /// fields that callers set.
    /// </summary>
    class SolutionTree
    {
        public Solution best = null;
        public GenericList solutions = new GenericList();
    }

    /// <summary>
    /// A node of the candidate tree; subclasses differ only in how consolidate collapses children,
    /// how children are added, and whether a table header is visited.
    /// </summary>
    abstract class Solution  : IVisitable
    {
        public static int __id = 0;
        /// <summary>
        /// Each construction reads the shared static counter and then increments it, so ids rise in
        /// creation order.
        /// </summary>
        public int id = __id++;

        // never make interior solutions of Solutions back to the RCs

        // track block being split in Solution
        protected logical.ObjectWithAttributes _block_being_split = null;
        /// <summary>
        /// Set only through setCumulativeBPD, together with the absolute-positioning flag below,
        /// and read through getCumulativeBPD.
        /// </summary>
        int _cumulative_b_p_d = 0;
        bool _block_is_absolutely_positioned = false;

        /// <summary>
        /// SolutionEvaluator.increaseScoreOfSolutionWithFootnotes sets this to the smallest of the
        /// footnote ids on the page, nFootnotes and the region's unpositioned footnotes.
        /// </summary>
        public int footnote_count = 0;
        public int footnotes_attempted = 0;

        // boolean flags
        public bool accept_entire_element = false;

        /// <summary>
        /// SolutionEvaluator.chooseBest rejects a winner with this flag when it is at the top of
        /// the page and other candidates exist.
        /// </summary>
        public bool accept_nothing = false;          // will this entire solution result in nothing being accepted?
                                                     // or is it just a place holder - mainly for conditional keeps.
                                                     // This is a little different than not having any entire children
                                                     // because that might mean nothing was AVAILABLE, but there could be interior type
                                                     // structures which would still split, eg. a table split on the grid?

        public bool at_top_of_page = false;      // true if this element is either the first element on the page,
                                                 // or if it is the first element in a sequence of elements (like table cells)
                                                 // that are on the first page, eg. no caption, no column headers, etc.
                                                 // is used to determine if a break after avoid element will still result in
                                                 // fit on the page. This could be expanded to include leaders, etc. 
                                                 // but not that in those cases accept_nothing will be true anyway
                                                 // eg. you can't have a header table cell on the first page where there is a caption

        // data
        public logical.ObjectWithAttributes object_with_attributes = null;

        /// <summary>
        /// The heights of these blocks, taken as absolute values, feed the coverage score, and each
        /// block also adds one point; consolidate moves whole children into this list.
        /// </summary>
        public GenericList fully_accepted_blocks_collection = new GenericList();
        /// <summary>
        /// getLowestBreakType returns this value only at a node with no sub-solutions.
        /// </summary>
        public break_type terminating_break_type = break_type.none;

        // tree maintenance and evaluation data
        protected GenericList _sub_solutions = null;
        /// <summary>
        /// Set by setScoreToBestOfChildSolutions to the first child with the highest score;
        /// SolutionEvaluator.trim follows it down vertical nodes.
        /// </summary>
        public Solution best_child = null;
        /// <summary>
        /// This node's own coverage score plus the running total of all its ancestors.
        /// </summary>
        public int score_from_full_accepted_include_parent = 0;
        /// <summary>
        /// The final score that SolutionComparer and chooseBest compare; leaves copy the inherited
        /// total, and parents derive it from their children.
        /// </summary>
        public int score_overall = 0;
        /// <summary>
        /// Lowers the coverage score by 10 per unit of strength, except that a strength of exactly
        /// 999999 takes the flat 500 penalty instead.
        /// </summary>
        public int keep_with_next_or_prev_strength = 0;
        // used to keep block-nexts/prevs viable
        public int keep_with_next_blocks_count = 0;
        /// <summary>
        /// Each unit costs rc.Settings.CoverageBreakPenaltyPerRowspan points in
        /// calculateScoreFromFullyAcceptedBPD.
        /// </summary>
        public int unsatisfied_rowspan_requirement = 0;

        public Solution(logical.ObjectWithAttributes splitee)
        {
            // The splitee may be null; getChildrenAreHorizontal then reports vertical children,
            // and accept skips visiting the block.
            _block_being_split = splitee;
        }

        /// <summary>
        /// Scans the children linearly by reference identity and returns the first match, or null
        /// when there are no children or none match.
        /// </summary>
        public Solution getSubsolutionFor(formattingobjects.BlockLevelNode node)
        {
            if (_sub_solutions == null)
            {
                return null;
            }
            foreach (Solution sol in _sub_solutions)
            {
                if (ReferenceEquals(sol.getBlockBeingSplit(), node))
                {
                    return sol;
                }
            }
            return null;
        }

        public logical.ObjectWithAttributes getBlockBeingSplit()
        {
            return _block_being_split;
        }

        /// <summary>
        /// Empties the list but keeps the list object, so afterwards getSubSolutions returns an
        /// empty list rather than null.
        /// </summary>
        public void clearSubSolutions()
        {
            if (_sub_solutions != null)
            {
                _sub_solutions.clear();
            }
        }

        /// <summary>
        /// Creates the list on first use; it is virtual so ListItemSplittingSolution can reorder
        /// labels, and push_back routes through it.
        /// </summary>
        public virtual void addChild(Solution child)
        {
            if (_sub_solutions == null)
            {
                _sub_solutions = new GenericList();
            }
            _sub_solutions.push_back(child);
        }

        /// <summary>
        /// Returns null if no child was ever added, which is why callers test with
        /// GenericList.empty or use getSubSolutionCount.
        /// </summary>
        public GenericList getSubSolutions()
        {
            return _sub_solutions;
        }

        /// <summary>
        /// Behaves the same as clearSubSolutions; SolutionEvaluator.trim uses it before pushing
        /// back the surviving children.
        /// </summary>
        public void clear()
        {
            if (_sub_solutions != null)
            {
                _sub_solutions.clear();
            }
        }

        public void push_back(Solution s)
        {
            addChild(s);
        }

        public int getSubSolutionCount()
        {
            if (_sub_solutions == null)
            {
                return 0;
            }
            return _sub_solutions.size();
        }

        public bool getChildrenAreVertical()
        {
            return !getChildrenAreHorizontal();
        }

        /// <summary>
        /// The split block's own layout decides the direction, and that direction chooses between
        /// the max and min combining rules in setScoreToBestOfChildSolutions.
        /// </summary>
        public bool getChildrenAreHorizontal()
        {
            if (_block_being_split != null)
            {
                return _block_being_split.getHasMoreThanOneBlockHorizontally();
            }
            else
            {
                // The expression ends in && false, so a node without a block yields false and its
                // children count as vertical.
                return this is RegionSplittingSolution && false; // make it literally vertical.
            }
        }

        protected virtual void visitHeaderAndFooter(interfaces.IVisitor visitor)
        {
            // do nothing by default
        }

        /// <summary>
        /// A whole element is visited only through its block; otherwise the accepted blocks are
        /// visited first, then the header hook, then the children, so the visitor sees them in that
        /// order.
        /// </summary>
        public void accept(interfaces.IVisitor visitor)
        {
            if (accept_entire_element == true)
            {
                if (_block_being_split != null)
                {
                    ((IVisitable)_block_being_split).accept(visitor);
                }
            }
            else
            {
                if (!GenericList.empty(fully_accepted_blocks_collection))
                {
                    fully_accepted_blocks_collection.accept(visitor);
                }

                // only TableBodySplittingSolutions currently
                visitHeaderAndFooter(visitor);

                if (!GenericList.empty(_sub_solutions))
                {
                    _sub_solutions.accept(visitor);
                }
            }
        }

        public void addFullyAcceptedBlock(logical.ObjectWithAttributes block)
        {
            fully_accepted_blocks_collection.push_back(block);
        }

        /// <summary>
        /// Takes the first number children, starting at index 0; the loop does not clamp, so number
        /// must not exceed the adapter's child count.
        /// </summary>
        public void addFullyAcceptedBlocks(SolutionHelperAdaptor adapter, int number)
        {

            if (number == 0 || adapter.getChildElementsSize() < 1)
            {
                return;
            }
            for (int i = 0; i < number; ++i)
            {
                addFullyAcceptedBlock(((logical.ObjectWithAttributes)(adapter.getChildElementAt(i))));
            }
        }

        /// <summary>
        /// Same as the adapter overload: it copies the first number entries, and number must stay
        /// within the list size.
        /// </summary>
        public void addFullyAcceptedBlocks(IReadOnlyList blocks, int number)
        {
            if (number == 0 || GenericList.empty(blocks))
            {
                return;
            }

            for (int i = 0; i < number; ++i)
            {
                addFullyAcceptedBlock(((logical.ObjectWithAttributes)(blocks.getAtUntyped(i))));
            }
        }

        // used to unnest solutions and make estimates of how much space would be consumed
        public virtual void consolidate(Solution parent_solution, ibex4.formatters.FormattingResult result_of_layout)
        {
            // do nothing
        }

        /// <summary>
        /// Follows the last child down to a leaf; an inner node's own terminating_break_type is not
        /// consulted once it has children.
        /// </summary>
        public break_type getLowestBreakType()
        {
            if (GenericList.empty(_sub_solutions))
            {
                return terminating_break_type;
            }
            else
            {
                Solution last_sol = (Solution)_sub_solutions.last();
                break_type sub_type = last_sol.getLowestBreakType();
                return sub_type;
            }
        }

        // properties:
        public int getCumulativeBPD()
        {
            return _cumulative_b_p_d;
        }

        /// <summary>
        /// Sets both values at once; neither setter is used for scoring in this class.
        /// </summary>
        public void setCumulativeBPD(int value, bool block_is_absolutely_positioned)
        {
            _cumulative_b_p_d = value;
            _block_is_absolutely_positioned = block_is_absolutely_positioned;
        }

        // RCS for future non-deepest-node scoring
        // used to be used for tie breaking, but in favor of a fine-grained score without ties
        // now only used to determine the score of elements that are fully accepted and in some way
        //          parent_fully_accepted_score is 0 if score is 0
        public void setScoreFromFullyAcceptedBPD(ibex4.renderer.RenderingContext rc,
                                                int real_region_b_p_d,
                                                regions.FORegion working_region,
                                                int parent_fully_accepted_score)
        {
            // Example: a root that scores 300 passes 300 down, and a child whose own coverage is
            // 200 stores 500 and passes 500 to its children.
            score_from_full_accepted_include_parent = parent_fully_accepted_score
                + calculateScoreFromFullyAcceptedBPD(rc, real_region_b_p_d, working_region);

            if (!GenericList.empty(_sub_solutions))
            {
                foreach (Solution sub_sol in _sub_solutions)
                {
                    sub_sol.setScoreFromFullyAcceptedBPD(rc, real_region_b_p_d, working_region,
                        score_from_full_accepted_include_parent);
                }
            }
        }

        /// <summary>
        /// Must run after setScoreFromFullyAcceptedBPD, because a leaf copies
        /// score_from_full_accepted_include_parent as its final score.
        /// </summary>
        public void setScoreToBestOfChildSolutions()
        {           
            GenericList child_sols = getSubSolutions();
            if (GenericList.empty(child_sols))
            {
                score_overall = score_from_full_accepted_include_parent;
            }
            else
            {
                // recur depth first:
                foreach (Solution sol in child_sols)
                {
                    // Children are resolved first so that their score_overall values are final
                    // before they are compared.
                    sol.setScoreToBestOfChildSolutions();
                }

                // Strict > keeps the earliest child on a tie, so best_child is the first highest
                // scorer.
                foreach (Solution sol in child_sols)
                {
                    if (best_child == null)
                    {
                        best_child = sol;
                        score_overall = sol.score_overall;
                    }
                    else if (sol.score_overall > score_overall)
                    {
                        best_child = sol;
                        score_overall = sol.score_overall;
                    }
                }

                if (getChildrenAreVertical())
                {
                    // Trying to not allow old_child_score (between leafs) to be used to boost child scores 
                    //      over the 1000 max.
                    if (best_child != null) 
                    {
                        // For vertical children only one branch is taken, so the parent's score is
                        // just the best branch's score, with no sum.
                        score_overall = best_child.score_overall;
                    }
                    return;
                }
                else
                {
                    // Horizontal children, such as cells side by side, are grouped by the block
                    // each one splits, so several candidates for one cell compete only with each
                    // other.
                    GenericMap solutions_with_block = new GenericMap();
                    foreach (Solution sol in child_sols)
                    {
                        GenericList sol_list = null;
                        logical.ObjectWithAttributes block_for_sol = sol.getBlockBeingSplit();
                        // added this to pass layout-0009-002. might need revisting for whitespace tests like this
                        if (block_for_sol.allocation_block_progression_dimension == 0 && sol.accept_entire_element)
                        {
                            // Zero-height blocks taken whole are left out so they cannot drag down
                            // the minimum below.
                            continue;
                        }
                        if (solutions_with_block.ContainsKey(block_for_sol))
                        {
                            sol_list = (GenericList)(solutions_with_block.getObject(block_for_sol));
                        }
                        else
                        {
                            sol_list = new GenericList();
                            solutions_with_block.setObject(block_for_sol, sol_list);
                        }
                        sol_list.push_back(sol);
                    }

                    // If every child was skipped, score_overall stays at the best child's score
                    // from the loop above.
                    if (!GenericMap.empty(solutions_with_block))
                    {
                        GenericList lists_of_best_options = new GenericList();
                        foreach (DictionaryEntry child_sol_list_entry in solutions_with_block)
                        {
                            GenericList child_sol_list = (GenericList)child_sol_list_entry.Value;
                            // SolutionComparer sorts ascending by score_overall, so last() is the
                            // best candidate for that block.
                            child_sol_list.Sort(new SolutionComparer());
                            Solution best_in_list = (Solution)child_sol_list.last();
                            lists_of_best_options.push_back(best_in_list);
                        }

                        lists_of_best_options.Sort(new SolutionComparer());

                        // After a second ascending sort, first() is the weakest per-block best.
                        // Example: if cell A's best is 700 and cell B's best is 400, the row
                        // scores 400.
                        Solution sol_at_least_bad = (Solution)lists_of_best_options.first();
                        score_overall = sol_at_least_bad.score_overall;
                    }
                }
            }
        }

        /// <summary>
        /// True only when there are neither children nor fully accepted blocks;
        /// accept_entire_element does not affect the result.
        /// </summary>
        public bool isSkipped()
        {
            if (!GenericList.empty(_sub_solutions))
            {
                return false;
            }
            if (fully_accepted_blocks_collection.size() != 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Coverage is measured against working_region.allocation_block_progression_dimension.
        /// Example: accepted blocks of 300 and 200 in a region of 1000 give 500 per mille, plus 2
        /// for the two blocks, which makes 502.
        /// </summary>
        private int calculateScoreFromFullyAcceptedBPD(ibex4.renderer.RenderingContext rc,
            int real_region_height, regions.FORegion working_region)
        {
            int accumulated = 0;
            // A whole normal-flow area has no accepted-block list of its own, so its own block's
            // height is measured instead.
            if (this is NormalFlowReferenceAreaSplittingSolution && accept_entire_element)
            {
                GenericList blocks = new GenericList();
                blocks.push_back(getBlockBeingSplit());
                accumulated = SolutionEvaluator.calculateCoverageScore(blocks, working_region.allocation_block_progression_dimension);
            }
            else
            {
                accumulated = SolutionEvaluator.calculateCoverageScore(fully_accepted_blocks_collection, working_region.allocation_block_progression_dimension);
            }

            if (accept_entire_element && accumulated == 0)
            {
                accumulated += SolutionEvaluator.FULLY_ACCEPTANCE_OF_EMPTY_ELEMENT_BONUS;
            }
            // One point per accepted block serves as a fine tie breaker between equal coverages.
            accumulated += fully_accepted_blocks_collection.size();

            // modification of score will happen in tree evaluation
            if (keep_with_next_or_prev_strength == 999999)
            {
                accumulated -= SolutionEvaluator.COVERAGE_BREAK_PENALTY_ALWAYS;
            }
            else
            {
                if (keep_with_next_or_prev_strength != 0)
                {
                    accumulated -= keep_with_next_or_prev_strength * SolutionEvaluator.COVERAGE_BREAK_PENALTY_PER_STRENGTH;
                }
            }
            if (keep_with_next_blocks_count > 0)
            {
                accumulated -= keep_with_next_blocks_count * SolutionEvaluator.COVERAGE_BREAK_PENALTY_PER_STRENGTH;
            }
            if (unsatisfied_rowspan_requirement > 0)
            {
                accumulated -= unsatisfied_rowspan_requirement * rc.Settings.CoverageBreakPenaltyPerRowspan;
            }
            return accumulated;
        }
    }

    /// <summary>
    /// Base for nodes whose children stack vertically; it folds children that are taken whole back
    /// into the accepted-block list.
    /// </summary>
    abstract class VerticalChildrenSolution : Solution
    {
        public VerticalChildrenSolution(logical.ObjectWithAttributes splitee) :
            base(splitee)
        {
        }

        /// <summary>
        /// Already-whole nodes return at once; parents recurse into children before testing them,
        /// so collapsing runs bottom-up.
        /// </summary>
        public override void consolidate(Solution parent_solution, ibex4.formatters.FormattingResult result_of_layout)
        {
            if (accept_entire_element == true)
            {
                return;
            }

            // -1 means the child count is unknown; no list size can equal it, so such a node never
            // collapses to whole.
            int row_count = -1;
            logical.ObjectWithAttributes block_with_dependents = getBlockBeingSplit();

            bool can_collapse = true;
            if (block_with_dependents != null)
            {
                // if this is not an unconstrained main flow NFRA 
                if (block_with_dependents is regions.NormalFlowReferenceArea)
                {
                    if (result_of_layout != null)
                    {
                        // A normal-flow area that overflowed or ended on a break cannot be marked
                        // whole, even if its counts match.
                        if (result_of_layout.overflow || result_of_layout.terminating_break_type != constants.break_type.none)
                        {
                            can_collapse = false;
                        }
                    }
                }
                if (block_with_dependents is formattingobjects.BlockLevelNode)
                {
                    if (block_with_dependents is interfaces.IHasVerticalChildren)
                    {
                        interfaces.IHasVerticalChildren with_children = (interfaces.IHasVerticalChildren)block_with_dependents;
                        row_count = with_children.getCountOfVerticalChildren();
                    }
                }
            }

            if (getSubSolutionCount() == 0)
            {
                // A leaf becomes whole when it has accepted exactly as many blocks as the block
                // has vertical children.
                if (GenericList.size(fully_accepted_blocks_collection) == row_count)
                {
                    if (can_collapse)
                    {
                        accept_entire_element = true;
                    }
                }
            }
            else
            {
                foreach (Solution sol in getSubSolutions())
                {
                    sol.consolidate(this, result_of_layout);
                }

                // check that all the children have been collapsed
                bool collapse_self = true;
                foreach (Solution sol in getSubSolutions())
                {
                    if (!sol.accept_entire_element)
                    {
                        collapse_self = false;
                        break;
                    }
                }
                if (collapse_self == true)
                {
                    if (block_with_dependents != null)
                    {
                        // Add one for implicitly accepting the child.
                        if (GenericList.size(fully_accepted_blocks_collection) + 1 == row_count)
                        {
                            if (can_collapse)
                            {
                                accept_entire_element = true;
                            }
                        }
                    }
                }
            }

            // possibly drop out here.
            if (accept_entire_element == true)
            {
                // Once whole, the children are dropped and accept visits the block directly.
                clearSubSolutions();
                return;
            }

            // feel free to toss orphans & widows
            int subsol_count = getSubSolutionCount();
            if (subsol_count == 1)
            {
                // A single whole child is folded into the accepted list, which may then complete
                // the row count.
                Solution sol_first = (Solution)_sub_solutions.getAt(0);
                if (sol_first.accept_entire_element)
                {
                    clearSubSolutions();
                    fully_accepted_blocks_collection.push_back(sol_first.getBlockBeingSplit());
                    if (GenericList.size(fully_accepted_blocks_collection) == row_count)
                    {
                        if (can_collapse)
                        {
                            accept_entire_element = true;
                        }
                    }
                }
            }

            // subsol_count was read before the single-child fold, so that case never reaches this
            // branch.
            if (subsol_count > 1)
            {
                Solution sol_last = (Solution)_sub_solutions.last();
                if (sol_last.accept_entire_element)
                {
                    // Only the last child is folded in; earlier whole children stay as
                    // sub-solutions.
                    _sub_solutions.remove_last();
                    fully_accepted_blocks_collection.push_back(sol_last.getBlockBeingSplit());
                    if (GenericList.size(fully_accepted_blocks_collection) == row_count)
                    {
                        if (can_collapse)
                        {
                            accept_entire_element = true;
                        }
                    }
                }
            }
        }
    }

    class RegionSplittingSolution : VerticalChildrenSolution
    {
        public RegionSplittingSolution(logical.ObjectWithAttributes splitee)
            :
            base(splitee)
        {
        }
    }

    class BlockWithBlockChildrenSplittingSolution : VerticalChildrenSolution
    {
        public BlockWithBlockChildrenSplittingSolution(logical.ObjectWithAttributes splitee)
            :
            base(splitee)
        {
        }
    }

    class BlockSplittingSolution : VerticalChildrenSolution
    {
        public BlockSplittingSolution(logical.ObjectWithAttributes splitee)
            :
            base(splitee)
        {
        }
    }

    class TableBodySplittingSolution : BlockSplittingSolution
    {
        public TableBodySplittingSolution(logical.ObjectWithAttributes splitee)
            :
            base(splitee)
        {
        }
    }

    /// <summary>
    /// Base for nodes whose children lie side by side; whole-ness depends on the child solutions,
    /// not on the accepted-block list.
    /// </summary>
    abstract class HorizontalChildrenSolution : Solution
    {
        public HorizontalChildrenSolution(logical.ObjectWithAttributes splitee)
            :
            base(splitee)
        {
        }

        public override void consolidate(Solution parent_solution, ibex4.formatters.FormattingResult result_of_layout)
        {
            // children which will clean both themselves up and other subsequents until were done.
            if (accept_entire_element == true)
            {
                return;
            }

            int row_count = -1;
            logical.ObjectWithAttributes block_with_dependents = getBlockBeingSplit();
            if (block_with_dependents != null)
            {
                if (block_with_dependents is formattingobjects.BlockLevelNode)
                {
                    formattingobjects.BlockLevelNode block_level = (formattingobjects.BlockLevelNode)block_with_dependents;
                    if (block_level is interfaces.IHasChildren)
                    {
                        interfaces.IHasChildren parent = (interfaces.IHasChildren)block_level;
                        // Uses the total number of children rather than the vertical count used by
                        // VerticalChildrenSolution.
                        row_count = parent.getCountOfChildren();
                    }
                }
            }

            // A horizontal node without children is left as it is and never marked whole here.
            if (getSubSolutionCount() == 0)
            {
                // this is all that differentiates this from vertical solutions
                return;
            }

            foreach (Solution sol in getSubSolutions())
            {
                sol.consolidate(this, result_of_layout);
            }

            // check that all the children have been collapsed
            bool collapse_self = true;
            foreach (Solution sol in getSubSolutions())
            {
                if (!sol.accept_entire_element)
                {
                    collapse_self = false;
                    break;
                }
            }
            if (collapse_self == true)
            {
                // The node becomes whole only when there is exactly one child solution per child,
                // and every one of them is whole.
                if (GenericList.size(_sub_solutions) == row_count)
                {
                    accept_entire_element = true;
                }
            }
        }
    }

    class TableRowSplittingSolution : HorizontalChildrenSolution
    {
        public TableRowSplittingSolution(logical.ObjectWithAttributes splitee)
            :
            base(splitee)
        {
        }
    }

    class TableSplittingSolution : BlockSplittingSolution
    {
        public TableSplittingSolution(logical.ObjectWithAttributes splitee)
            :
            base(splitee)
        {
        }

        /// <summary>
        /// Visits the header of a fixed-header table before the sub-solutions, following the order
        /// in accept; footers are not visited here.
        /// </summary>
        protected override void visitHeaderAndFooter(interfaces.IVisitor visitor)
        {
            logical.ObjectWithAttributes block = getBlockBeingSplit();
            // Table's alone actually use this right now - basically neither the header or footer's will ever be 
            // child's of the column solutions (t-bs) which are the other two solutions that call this method
            if (block is formattingobjects.tables.FOTableWithFixedHeaders)
            {
                formattingobjects.tables.FOTableWithFixedHeaders table_like_this = (formattingobjects.tables.FOTableWithFixedHeaders)block;
                formattingobjects.tables.FOTableHeader hdr = table_like_this.getHeader();
                if (hdr != null)
                {
                    hdr.accept(visitor);
                }
            }
            base.visitHeaderAndFooter(visitor);
        }
    }

    class TableCaptionSplittingSolution : BlockSplittingSolution
    {
        public TableCaptionSplittingSolution(logical.ObjectWithAttributes splitee)
            :
            base(splitee)
        {
        }
    }

    class TableCellSplittingSolution : BlockWithBlockChildrenSplittingSolution
    {
        public TableCellSplittingSolution(logical.ObjectWithAttributes splitee)
            :
            base(splitee)
        {
        }
    }

    class ListBlockSplittingSolution : BlockWithBlockChildrenSplittingSolution
    {
        public ListBlockSplittingSolution(logical.ObjectWithAttributes splitee)
            :
            base(splitee)
        {
        }
    }

    class ListItemSplittingSolution : HorizontalChildrenSolution
    {
        public ListItemSplittingSolution(logical.ObjectWithAttributes splitee)
            :
            base(splitee)
        {
        }

        public override void addChild(Solution child)
        {
            // When exactly one child is present, a label goes to index 0; a label added first, or
            // after two children, goes through base.addChild at the end instead.
            if (child is ListItemLabelSplittingSolution && getSubSolutionCount() == 1)
            {
                // force label to be first no matter what, ie. so that label only added at index 0
                getSubSolutions().Insert(0, child);
            }
            else
            {
                base.addChild(child);
            }
        }
    }

    class ListItemLabelSplittingSolution : BlockWithBlockChildrenSplittingSolution
    {
        public ListItemLabelSplittingSolution(logical.ObjectWithAttributes splitee)
            :
            base(splitee)
        {
        }
    }

    /// <summary>
    /// Derives directly from Solution, so consolidate does nothing for it.
    /// </summary>
    class SpanReferenceAreaSplittingSolution : Solution
    {
        public SpanReferenceAreaSplittingSolution(logical.ObjectWithAttributes splitee)
            :
            base(splitee)
        {
        }
    }

    class NormalFlowReferenceAreaSplittingSolution : BlockSplittingSolution
    {
        /// <summary>
        /// The argument is typed as a normal-flow area, which calculateScoreFromFullyAcceptedBPD
        /// special-cases when the area is taken whole.
        /// </summary>
        public NormalFlowReferenceAreaSplittingSolution(regions.NormalFlowReferenceArea splitee)
            :
            base(splitee)
        {
        }
    }

    class TableAndCaptionSplittingSolution : BlockSplittingSolution
    {
        public TableAndCaptionSplittingSolution(logical.ObjectWithAttributes splitee)
            :
            base(splitee)
        {
        }
    }

    class BlockContainerSplittingSolution : BlockSplittingSolution
    {
        public BlockContainerSplittingSolution(logical.ObjectWithAttributes splitee)
            :
            base(splitee)
        {
        }
    }

    class ListItemBodySplittingSolution : BlockWithBlockChildrenSplittingSolution
    {
        public ListItemBodySplittingSolution(logical.ObjectWithAttributes splitee)
            :
            base(splitee)
        {
        }
    }

    class FootnoteBodySplittingSolution : BlockWithBlockChildrenSplittingSolution
    {
        public FootnoteBodySplittingSolution(logical.ObjectWithAttributes splitee)
            :
            base(splitee)
        {
        }
    }

    class FootnoteSplittingSolution : BlockWithBlockChildrenSplittingSolution
    {
        public FootnoteSplittingSolution(logical.ObjectWithAttributes splitee)
            :
            base(splitee)
        {
        }
    }
}
