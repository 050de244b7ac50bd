/*
 * Lays out a block that holds inline and block content, keeping two lists: `_children`, the source
 * content in document order, and `_formatted_elements`, the lines and nested blocks that layout
 * produced from it. `position_child_elements_impl` empties the formatted list and lets
 * `ChildPlacer` refill it through `push_back_formatted_element`. It then finishes the last line,
 * aligns the remaining lines and recomputes the block height from the formatted list. Splitting
 * and partial-solution search go through `SolutionHelper` with an FOBlock adaptor. The
 * widow/orphan checks and the `removeFirstLineOrBlock…` methods keep the two lists in step as
 * lines move to another part. After layout, `applyBidiToBlock` can rebuild runs of lines in visual
 * order and shape Arabic text, while footnotes and marginalia collected on the block are handed to
 * a region on request.
 */
using System;

using ibex4.collections;
using ibex4.interfaces;
using ibex4.renderer;
using ibex4.utils;
using ibex4.constants;
using ibex4.layout;
using ibex4.logging;
using ibex4.formattingobjects.tables;
using ibex4.logical;
using ibex4.formattingobjects.inline;
using ibex4.creation;
using ibex4.visitors;
using ibex4.destinations.pdf.writers;
using ibex4.regions;
using ibex4.utils.columnwidthcalcs;
using ibex4.bidi;



namespace ibex4.formattingobjects
{
	class FOBlock : BlockLevelNode, IContainBlocks, 
  IParentOfBlockOrInlineLevelNodeList, 
  IContainFootnotesOrMarginalia, 
  ITextDestination,
  IVisitable,
  SupportsPartialSolutions,
  IPushbackInlineChild,
  IHasVerticalChildren,
  IHasChildren,
  ICloneable,
  IPDFWritable
	{

    /// <summary>
    /// Line currently being filled while children are placed; read and written through
    /// `getActiveLine` and `setActiveLine`, and reset to null once `ChildPlacer.placeChildren`
    /// returns.
    /// </summary>
    FOLine _active_line;
		/// <summary>
		/// Source content in document order, holding inline words and block children together; the
		/// removal methods below drop a prefix of this list as content is consumed by a split.
		/// </summary>
		protected GListBase<BlockOrInlineLevelNode> _children = new GListBase<BlockOrInlineLevelNode>();

    /// <summary>
    /// Resolved from the linefeed-treatment property in `updateAfterAttributesSet`; holds
    /// treat_as_space until that runs.
    /// </summary>
    eWhitespaceTreatment _whitespace_treatment;
    eLinefeedTreatment _linefeed_treatment;
    /// <summary>
    /// Collapse mode from white-space-collapse; only the string "false" selects preserve.
    /// </summary>
    eWhitespaceCollapse _collapseWhitespace;

    /// <summary>
    /// Created lazily on the first `addFootnote`, so it stays null for blocks without footnotes;
    /// the readers here check for null or use the static `GenericList.empty` test.
    /// </summary>
    GenericList _footnotes;

    /// <summary>
    /// Same lazy pattern as `_footnotes`, filled by `addMarginalia`.
    /// </summary>
    GenericList _marginalia;

    /// <summary>
    /// Layout output in block-progression order: `FOLine` objects and nested block-level nodes. It
    /// is cleared at the start of each `position_child_elements_impl`, and a clone starts with an
    /// empty one.
    /// </summary>
    GListBase<IFormattedLineOrBlock> _formatted_elements = new GListBase<IFormattedLineOrBlock>();

		public FOBlock(RenderingContext rc) : base(rc)
		{
		}

		/// <summary>
		/// Split points lie between laid-out lines and blocks, so splitting walks the formatted
		/// list rather than `_children`.
		/// </summary>
		override protected System.Collections.IEnumerable getChildrenDownPageForSplitting()
		{
			return getFormattedLinesAndBlocksEnumerable();
		}

		/// <summary>
		/// Footnotes are refused here with a logged error so that they reach this block only
		/// through `addFootnote`; a null child is ignored, and an accepted child gets this block as
		/// its parent.
		/// </summary>
		public void add(BlockLevelNode child)
		{
			if (child is FOFootnote)
			{
				Logger.getLogger().severe("child of composite block is footnote and should not be (1)");
				return;
			}
			if (child != null)
			{
				_children.push_back(child);
				child.setParent(this);
			}
		}


    /// <summary>
    /// A null footnote is ignored, and the Contains test keeps each footnote in the list at most
    /// once even if it is added again.
    /// </summary>
    public void addFootnote(FOFootnote fnote)
    {
      if (fnote != null)
      {
        if (_footnotes == null)
        {
          _footnotes = new GenericList();
        }
        if (!_footnotes.Contains(fnote))
        {
          _footnotes.push_back(fnote);
        }
      }
    }

		/// <summary>
		/// Does nothing when no footnote was ever added, since the list is then still null.
		/// </summary>
		public void deleteFootnote(FOFootnote fnote)
		{
			if (fnote != null && this._footnotes != null)
			{
        _footnotes.remove(fnote);
			}
		}


    /// <summary>
    /// Same rules as `addFootnote`: null is ignored, the list is created on first use and
    /// duplicates are skipped.
    /// </summary>
    public void addMarginalia(FOMarginalia marge)
    {
      if (marge != null)
      {
        if (_marginalia == null)
        {
          _marginalia = new GenericList();
        }
        if (!_marginalia.Contains(marge))
        {
          _marginalia.push_back(marge);
        }
      }
     }

		/** create a fo block of the same class as itself
		 * 
		 * @return a new fo block of the same class
		 */
		virtual public FOBlock createObjectOfSameClass(RenderingContext rc)
		{
			return new FOBlock(rc);
		}

			
		/**
		 * Return true if splitting this now would cause numbers of
		 * lines in each split to be less than orphans or widows.
		 *
		 * @param widows the minimum number of lines to remain on the first part of a split
		 * @param orphans the minimum number of lines to remain on the second part of a split
		 * @return true if splitting would create a widow or orphan
		 */
		public override bool getWidowsAndOrphansPreventSplit(int widows, int orphans)
		{
			// With widows and orphans both zero there is no minimum line count to violate.
			if ((widows + orphans) == 0) { 
        return false;
      }

			// A block with no formatted content has nothing that a split could leave short.
			if (GenericList.empty(_formatted_elements))
			{
				return false;
			}
			else if (_formatted_elements.size() == 1)
			{
				// this is a leaf level block containing only lines
				BlockOrInlineLevelNode kid = (BlockOrInlineLevelNode)_formatted_elements.first();
				// A single line cannot be divided between two parts, so the split is refused.
				if (kid is FOLine)
				{
					return true;
				}
				else if (kid is BlockLevelNode)
				{
					BlockLevelNode beh = (BlockLevelNode)kid;
					// A single nested block decides for itself with the same limits.
					return beh.getWidowsAndOrphansPreventSplit(widows, orphans);
				}
			}
			else
			{
				// Counts leading lines only, stopping at the first non-line element or as soon as
				// the count reaches widows+orphans, which is already enough to allow the split.
				// Example: widows 2, orphans 2 and 5 lines stops at 4, and the test below returns
				// false.
				int cntlines = 0;
				bool lines_only = true;
				foreach (BlockOrInlineLevelNode child in _formatted_elements)
				{
					if (child is FOLine)
					{
						++cntlines;
					}
					else
					{
						lines_only = false;
						break;
					}
					if (cntlines >= widows + orphans)
					{
						break;
					}
				}

				if (cntlines >= widows + orphans)
				{
					// no widows or orphans
					return false;
				}

                // With this setting, the limits are waived when any of the first widows+orphans+1
                // formatted elements is a line that contains an image; with widows 2 and orphans 2
                // that is indices 0 through 4.
                if (_rc != null && _rc.Settings.DisableWidowsForLinesWithImages)
                {
                    // no widows or orphans if any lines
                    // contain an image
                    for (int i = 0; i < (widows + orphans + 1); i++)
                    {
                        if (i < _formatted_elements.size())
                        {
                            ObjectWithAttributes owa = (ObjectWithAttributes)_formatted_elements.getAt(i);
                            if (owa is FOLine)
                            {
                                FOLine x = (FOLine)owa;
                                if (x.getContainsAnImage())
                                {
                                    return false;
                                }
                            }

                        }
                    }

                }


				// Only lines, and too few of them: the split is prevented unless the first two
				// lines are both taller than 60000 in block-progression dimension. Example: 3
				// lines with widows 2 and orphans 2 gives 3 < 4, so the result is true.
				if (lines_only && cntlines < (widows + orphans))
				{
					if (_formatted_elements.size() > 1)
					{
						ObjectWithAttributes first = (ObjectWithAttributes)_formatted_elements.getAt(0);
						ObjectWithAttributes second = (ObjectWithAttributes)_formatted_elements.getAt(1);
						if ((first != null && second != null) && (first is FOLine && second is FOLine))
						{
							// if the first two lines are very wide, then go ahead and
							// split so that just part of a very large table can be
							// sent to the output device
							int stupid_big_amount = 60000;
							if (first.allocation_block_progression_dimension > stupid_big_amount && second.allocation_block_progression_dimension > stupid_big_amount)
							{
								return false;
							}
						}
					}
					return true;
				}
			}
			// Mixed content with a short leading run of lines, or a single element that is neither
			// a line nor a block, falls through to allow the split.
			return false;
		}



    /// <summary>
    /// Returns the last source child only when it is a block; a trailing inline child yields null.
    /// </summary>
    public BlockLevelNode getLastBlockLevelChild()
    {
      if (_children != null && _children.size() > 0)
      {
        object o = _children.last();
        if (o is BlockLevelNode)
        {
          return (BlockLevelNode)o;
        }
      }
      return null;
    }


		/// <summary>
		/// Works on the formatted elements, so nested blocks and lines produced by layout are
		/// expanded and aligned, not the raw source children.
		/// </summary>
		public void performPostLayoutExpansionAndAlignmentOfChildren(RenderingContext rc)
		{
			if (GenericList.empty(_formatted_elements))
			{
				return;
			}
			foreach (ObjectWithAttributes o in _formatted_elements)
			{
				if (o is BlockLevelNode)
				{
					BlockLevelNode beh = (BlockLevelNode)o;
					beh.performPostLayoutExpansionAndAlignment(rc);
				}
				else if (o is FOLine)
				{
					FOLine line = (FOLine)o;
					line.performPostLayoutExpansionAndAlignmentOfChildren(rc);
				}
			}
		}

    /// <summary>
    /// Checks source children; an empty block returns true because no child fails the test.
    /// </summary>
    public bool allChildrenHaveKeepWithNext()
    {
      foreach (ObjectWithAttributes owa in _children)
      {
        if (!owa.getHasKeepWithNextWithinPageOrColumn())
        {
          return false;
        }
      }
      return true;
    }

		/// <summary>
		/// Height is borders and padding plus, for each formatted element that is not absolutely
		/// positioned, its height and its space before and after. Example: bp 10 and two lines of
		/// 12 with space_after 2 each gives 38 allocation, and content is 38 − 10 = 28, unless a
		/// specified height replaces the allocation first.
		/// </summary>
		public override void recalcOwnBPDAfterLockCheck(RenderingContext rc)
		{
			allocation_block_progression_dimension = 0;
			int bp = getBordersAndPaddingBlockProgressionDimension();
			allocation_block_progression_dimension = bp;
			int max_indent = 0;
			if (!GenericList.empty(_formatted_elements))
			{
				foreach (BlockOrInlineLevelNode b in _formatted_elements)
				{
					if (!b.getIsAbsolutelyPositioned())
					{
						allocation_block_progression_dimension += (b.allocation_block_progression_dimension + b.space_before + b.space_after);
					}
				}
			}
			allocation_block_progression_dimension = Math.Max(allocation_block_progression_dimension, max_indent);
			setBlockProgressionDimensionIfSpecified(false);
			// Content height is derived after any specified height is applied, so it stays
			// consistent with the final allocation.
			this.content_block_progression_dimension = this.allocation_block_progression_dimension - bp;
		}

		public override void performPostLayoutExpansionAndAlignment(RenderingContext rc)
		{
			// Only reference-area subclasses align their content vertically as a group, and this
			// happens before the children run their own expansion.
			if (this is AReferenceArea)
			{
				// need to vertically align our children
				// if the reference area has display-align set to determine
                // this as all those children in the area together
				VerticalAlignmentHelperForFOBlock vah = rc.getVerticalAlignmentHelper(this);
				if (vah != null)
				{
					vah.align(this);
				}
			}
            applyAnyRelativePositioning();

			performPostLayoutExpansionAndAlignmentOfChildren(rc);
		}

      /**
     * always true for FOBlock
     * @return
     */
    public override bool getCanContainCharacterData()
    {
      return true;
    }

		/// <summary>
		/// Feeds each formatted line or nested block into the same `MinContent` accumulator. The
		/// early exit tests the source children, and a zero width after measuring is replaced by
		/// 100.
		/// </summary>
		public override void getLengthOfLongestLineForTableAutoFormat(MinContent mc)
		{
			if (_children == null || _children.size() < 1)
			{
				return;
			}
			foreach (BlockOrInlineLevelNode n in _formatted_elements)
			{
				if (n is FOLine)
				{
					FOLine l = (FOLine)n;
					l.getLengthOfLongestLineForTableAutoFormat(mc);
				}
				else if (n is BlockLevelNode)
				{
					BlockLevelNode b = (BlockLevelNode)n;
					b.getLengthOfLongestLineForTableAutoFormat(mc);
				}
			}
			if (mc.contentWidth == 0)
			{
				mc.contentWidth = 100;
			}
		}

		public void clearFootnotes()
		{
			if (_footnotes != null)
			{
        _footnotes.clear();
			}
		}

		/// <summary>
		/// Each footnote is registered as unpositioned in the region; the block keeps its own list,
		/// and `clearFootnotes` empties it separately.
		/// </summary>
		public void copyFootnotesToFootnoteRegion(RenderingContext rc, FORegion region)
		{
			if (region == null || GenericList.empty(_footnotes))
			{
				return;
			}
			foreach (FOFootnote f in _footnotes)
			{
				region.addUnpositionedFootnoteBlock(f);
			}
		}

		/// <summary>
		/// Same hand-off as for footnotes, but into the body region's marginalia list.
		/// </summary>
		public void copyMarginaliaToMarginaliaRegion(RenderingContext rc, FORegion body_region)
		{
			if (body_region == null || GenericList.empty(_marginalia))
			{
				return;
			}
			foreach (FOMarginalia m in _marginalia)
			{
				body_region.addUnpositionedMarginaliaBlock(m);			
			}
		}

        public eWhitespaceTreatment getWhitespaceTreatment()
        {
            return _whitespace_treatment;
        }

        public eLinefeedTreatment getLinefeedTreatment()
        {
            return _linefeed_treatment;
        }


        /// <summary>
        /// Maps property strings to enums, starting from the defaults treat_as_space,
        /// ignore_if_surrounding_linefeed and collapse. An unrecognised value keeps the default,
        /// and "treat-as-zero-width-space" logs a warning and also keeps treat_as_space.
        /// </summary>
        public override void updateAfterAttributesSet()
        {
            _linefeed_treatment = eLinefeedTreatment.treat_as_space;
            String treatment = get(Ids.LINEFEED_TREATMENT).getString(this);
            if ("ignore".Equals(treatment))
            {
                _linefeed_treatment = eLinefeedTreatment.ignore;
            }
            else if ("preserve".Equals(treatment))
            {
                _linefeed_treatment = eLinefeedTreatment.preserve;
            }
            else if ("treat-as-zero-width-space".Equals(treatment))
            {
                Logger.getLogger().warning("treat-as-zero-width-space is not supported");
            }

            _whitespace_treatment = eWhitespaceTreatment.ignore_if_surrounding_linefeed;
            treatment = get(Ids.WHITE_SPACE_TREATMENT).getString(this);
            if ("ignore".Equals(treatment))
            {
                _whitespace_treatment = eWhitespaceTreatment.ignore;
            }
            else if ("preserve".Equals(treatment))
            {
                _whitespace_treatment = eWhitespaceTreatment.preserve;
            }
            else if ("ignore-if-before-linefeed".Equals(treatment))
            {
                _whitespace_treatment = eWhitespaceTreatment.ignore_if_before_linefeed;
            }
            else if ("ignore-if-after-linefeed".Equals(treatment))
            {
                _whitespace_treatment = eWhitespaceTreatment.ignore_if_after_linefeed;
            }
            _collapseWhitespace = eWhitespaceCollapse.collapse;
            treatment = get(Ids.WHITE_SPACE_COLLAPSE).getString(this);
            if ("false".Equals(treatment))
            {
                _collapseWhitespace = eWhitespaceCollapse.preserve;
            }
        }

        public eWhitespaceCollapse getWhitespaceCollapse()
        {
            return _collapseWhitespace;
        }

        /// <summary>
        /// Returns the shared writer instance from `PDFFOBlockWriter.instance()` instead of
        /// creating one per block.
        /// </summary>
        virtual public IPDFWriter getWriter()
		{
			return PDFFOBlockWriter.instance();
		}

		/// <summary>
		/// Visits this node between push and pop. The visitor chooses whether to descend into the
		/// laid-out elements or the source children, and when it reports finished the descent is
		/// skipped while pop still runs, keeping its stack balanced.
		/// </summary>
		override public void accept(IVisitor visitor)
		{
			visitor.push(this);
			visitor.visit(this);

			if (!visitor.getFinished())
			{
				if (visitor.getVisitFormattedElements())
				{
					if (!GenericList.empty(_formatted_elements))
					{
						_formatted_elements.accept(visitor);
					}
				}
				else if (_children != null)
				{
					_children.accept(visitor);
				}
			}
			visitor.pop();
		}

		override public bool getAllowsText()
		{
			return true;
		}

		/// <summary>
		/// Candidate break positions are computed by the shared vertical-layout helper, reading
		/// this block through the FOBlock adaptor.
		/// </summary>
		override public void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, Solution sol, GetAreaContext context, int current_column_number)
		{
			SolutionHelper helper = new SolutionHelper();
			SolutionHelperAdaptor h = new SolutionHelperAdaptor_FOBlock(this);	
			helper.createPartialSolutionsForVerticalLayout(rc, stack, sol, context, h, current_column_number);
		}

		/**
		 * this should get called on the head on a soft split, so it will have the footnotes
	 * and we have to fix that and it must be a block
		 */
		public void fixFootnotesOnSplit(FOBlock head)
		{
			if (!GenericList.empty(this._footnotes))
			{
				// this needs to be done on a fo-block split - 
				//you don't want all the footnotes for the older part
				// if you move the footnote then fix up the lines/words and 
				// in the area tree 

        head._footnotes = new GenericList();
				GenericList footnumbers = new GenericList();
				IVisitor vis = new GetAllFootnoteIds(footnumbers);
				head.accept(vis);
				if (footnumbers.size() > 0)
				{
					int i = 0;
					// The index only advances when nothing was removed, because `remove_at` shifts
					// the next footnote into slot i.
					while (i < _footnotes.size())
					{
						FOFootnote foot = (FOFootnote)_footnotes[i];
						if (footnumbers.Contains(foot.getFootnoteNumber()))
						{
							head._footnotes.push_back(foot);
							this._footnotes.remove_at(i);
						}
						else
						{
							++i;
						}
					}
				}
			}
		}

		/// <summary>
		/// Only the last formatted element is affected, and only when it is a line; a trailing
		/// nested block is left alone.
		/// </summary>
		public void spaceoutAndCheckOverflow(RenderingContext rc, AreaStack stack, bool isLastLineInBlock)
		{
			if (!GenericList.empty(_formatted_elements))
			{
				BlockOrInlineLevelNode kid = (BlockOrInlineLevelNode)_formatted_elements.last();
				if (kid is FOLine)
				{
					FOLine
					line = (FOLine)kid;
					line.spaceoutAndCheckOverflow(rc, isLastLineInBlock);
				}
			}
		}


		/// <summary>
		/// The final line is spaced out as a last line and marked as ended by a block boundary. Its
		/// height is added to the cumulative height here because, as the comment below notes, that
		/// value is not recalculated after leader expansion.
		/// </summary>
		public void alignAndSpaceOutLastLineOfPara(RenderingContext rc, AreaStack stack)
		{
			if (GenericList.empty(_formatted_elements))
			{
				return;
			}
			BlockOrInlineLevelNode kid = (BlockOrInlineLevelNode)_formatted_elements.last();
			if (!(kid is FOLine))
			{
				return;
			}
			FOLine line = (FOLine)kid;
			line.spaceoutAndCheckOverflow(rc, true);
			line.setTerminatedByBlockLevelNode(true);
			// need to figure out cbpd here because it doesn't get calculated after we
			// have expanded leaders
			cumulative_block_progression_dimension += line.allocation_block_progression_dimension;
		}

		public int getFormattedLinesAndBlocksCount()
		{
			if (_formatted_elements == null)
			{
				return 0;
			}
			return _formatted_elements.size();
		}

    /// <summary>
    /// A null list yields an enumerator over a new empty list, so callers can iterate without a
    /// null check.
    /// </summary>
    public System.Collections.IEnumerator getFormattedLinesAndBlocksEnumerator()
        {
            if (_formatted_elements == null)
            {
                return new GListBase<IFormattedLineOrBlock>().GetEnumerator();
            }
            return _formatted_elements.GetEnumerator();
        }

    /// <summary>
    /// Same empty-list fallback as the enumerator version; `getChildrenDownPageForSplitting` uses
    /// this.
    /// </summary>
    public System.Collections.IEnumerable getFormattedLinesAndBlocksEnumerable()
        {
            if (_formatted_elements == null)
            {
                return new GListBase<IFormattedLineOrBlock>();
            }
            return _formatted_elements;
        }
		/// <summary>
		/// Adding the same line twice is ignored.
		/// </summary>
		public void push_back_formatted_element(FOLine line)
		{
			if (_formatted_elements.contains(line))
			{
				return;
			}
			_formatted_elements.push_back(line);
		}

		/// <summary>
		/// Adding the same block twice is ignored.
		/// </summary>
		public void push_back_formatted_element(BlockLevelNode block)
		{
			if (_formatted_elements.contains(block))
			{
				return;
			}
			_formatted_elements.push_back(block);
		}

		public BlockOrInlineLevelNode firstLineOrBlock()
		{
			if (GenericList.empty(_formatted_elements))
			{
				return null;
			}
			BlockOrInlineLevelNode result = (BlockOrInlineLevelNode)_formatted_elements.first();
			return result;
		}


		/// <summary>
		/// Removes the first laid-out element and the source children that produced it, returning
		/// the element. It returns null and removes nothing when either list is empty.
		/// </summary>
		public BlockOrInlineLevelNode removeFirstLineOrBlockAndRemoveElementsFromFOTree()
		{
			if (GenericList.empty(_formatted_elements) || GenericList.empty(_children))
			{
				return null;
			}

			BlockOrInlineLevelNode removed = (BlockOrInlineLevelNode)_formatted_elements.remove_first();
			if (removed is BlockLevelNode)
			{
				removeFirstLineOrBlockAndRemoveElementsFromFOTree_block((BlockLevelNode)removed);
			}
			else if (removed is FOLine)
			{
				removeFirstLineOrBlockAndRemoveElementsFromFOTree_line((FOLine)removed);
			}
			return removed;
		}

		/// <summary>
		/// Drops source children up to and including the given block. Example: the block at index 2
		/// removes 3 children. If the block is not a direct child, nothing is removed.
		/// </summary>
		private void removeFirstLineOrBlockAndRemoveElementsFromFOTree_block(BlockLevelNode block)
		{
			int i = 0;
			bool found = false;
			for (; i < this._children.size(); i++)
			{
				if (Object.ReferenceEquals(block, this._children.getAt(i)))
				{
					found = true;
					break;
				}
			}

			if (found)
			{
				_children.remove_first_n(i + 1);
			}
		}


    /**
    * this FOBlock contains a single set of lines which must be less than the
    * widow count so in this situation we have to check if it has a single set of lines
    * and then return those lines are not enough
    */
		public bool getRemainingLinesAreNotEnoughForWidows(int accepted)
		{
			if (GenericList.empty(_formatted_elements))
			{
				return false;
			}
			// Nothing remains after the accepted elements, so there is no short tail to protect.
			if (accepted >= _formatted_elements.size())
			{
		// there are no lines left, that is as much as this thing can give
		  return false; 
			}
			int widows = get(Ids.WIDOWS).getInteger(this);
			if (widows == 0)
			{
				return false;
			}
			// More lines remain than the widows count, so the tail is long enough.
			if (_formatted_elements.size() - accepted > widows)
			{
				return false;
			}

			bool have_line_without_only_lineFeeds = false;
			for (int i = accepted; i < _formatted_elements.size(); i++)
			{
				BlockOrInlineLevelNode o = (BlockOrInlineLevelNode)_formatted_elements.getAt(i);
				if (!(o is FOLine))
				{
		          // A nested block in the remainder cannot be pulled back as lines.
		          return false; // you are stuck with what you already have
				}
				FOLine fol = (FOLine)o;
				if (!fol.getContainsOnlyLineFeedsOrEmpty())
				{
					have_line_without_only_lineFeeds = true;
				}
			}

			// A tail made only of line feeds or empty lines does not count as widowed text.
			if (!have_line_without_only_lineFeeds)
			{
				//we can't just ignore a bunch of line feeds
				return false;
			}

            if (_rc != null && _rc.Settings.DisableWidowsForLinesWithImages)
            {
                for (int i = 0; i < (widows + 1); i++)
                {
                    if (i < _formatted_elements.size())
                    {
                        ObjectWithAttributes owa = (ObjectWithAttributes)_formatted_elements.getAt(i);
                        if (owa is FOLine)
                        {
                            FOLine x = (FOLine)owa;
                            if (x.getContainsAnImage())
                            {
                                return false;
                            }
                        }

                    }
                }
            }


			return true;
		}


        /// <summary>
        /// Aligns each line not yet aligned to the content width. A line gets last-line handling
        /// when it is the final line, ends before a block boundary or ends with a line feed; nested
        /// blocks in the formatted list are skipped.
        /// </summary>
        private void alignAllLines(RenderingContext rc, AreaStack stack)
        {
            if (GenericList.empty(_formatted_elements))
            {
                return;
            }
            LineList list = new LineList();
            foreach (Object o in _formatted_elements)
            {
                if (o is FOLine)
                {
                    list.push_back((FOLine)o);
                }
            }
            if (list.empty())
            {
                return;
            }
            FOLine last = (FOLine)list.last();
            foreach (FOLine line in list)
            {
                if (!line.getAligned())
                {
                    bool lastline = Object.ReferenceEquals(line, last) || line.getTerminatedByBlockLevelNode() || line.getTerminatedByLineFeed();
                    line.expandLeadersThenAlignThenPositionWords(rc, content_inline_progression_dimension, lastline);
                }
            }
        }

		override public bool getCanContainBlockLevelChildren()
		{
			return true;
		}

      /**
    * always true for FOBlock classes
    * @return
    */
    override public bool getCanContainInlineLevelChildren()
    {
      return true;
    }



    public FOLine getActiveLine()
        {
            return _active_line;
        }

        public void setActiveLine(FOLine line)
        {
            _active_line = line;
        }

        /// <summary>
        /// Order matters here. The formatted list is emptied so a repeated placement does not
        /// append to stale lines. `ChildPlacer` fills it. The last line is then finished before the
        /// other lines are aligned. Height is recomputed last, from the final lines, unless it is
        /// locked.
        /// </summary>
        public override bool position_child_elements_impl(RenderingContext rc, AreaStack stack, int bpd_limit, bool discardOverflow, Spacing spacing,int current_column_number_zerobased)
        {
			bool section_does_not_fit = false;
			clearFormattedElements();


            section_does_not_fit = ChildPlacer.placeChildren(rc, stack, bpd_limit, discardOverflow, spacing, this, this,current_column_number_zerobased);

            _active_line = null;

			// fix end_indent of any lines in the last set of lines
            if (getHasProperty(Ids.END_INDENT))
			{
				fixLastLineEndIndent(rc);
			}

            alignAndSpaceOutLastLineOfPara(rc, stack);
            alignAllLines(rc, stack);

			if (!getBPDLocked())
			{
				recalculate_own_block_progression_dimension(rc);
			}
			return section_does_not_fit;
        }

		/// <summary>
		/// Proceeds only for a negative end-indent on a block with at least two formatted elements
		/// whose last element is a line; otherwise it returns without change.
		/// </summary>
		private void fixLastLineEndIndent(RenderingContext rc)
		{
			if (!getHasProperty(Ids.END_INDENT))
			{
				return;
			}
            int end_indent_from_property = get(Ids.END_INDENT).getMps(this);
			if (end_indent_from_property >= 0)
			{
				return; // theresnothing to be fixed
			}
			if (GenericList.size(_formatted_elements) < 2)
			{
                return;
			}
			Object o = this._formatted_elements.last();
			if (!(o is FOLine))
			{
				return;
			}
			// this is our line
			FOLine line = (FOLine)o;
			int sum_of_words = line.getSumOfWords();
			int h = line.content_inline_progression_dimension + end_indent_from_property;// since this is negative is going shrink the line
		}


		public void clearFormattedElements()
		{
			if (!GenericList.empty(this._formatted_elements))
			{
				_formatted_elements.clear();
			}
		}

		/// <summary>
		/// Sets space after on the last laid-out element, not the last source child, then
		/// recomputes the block height so the new space is included.
		/// </summary>
		public override void setSpaceAfterOnLastChild(RenderingContext rc, int requestedSpaceAfter)
		{
			if (GenericList.empty(_formatted_elements))
			{
				return;
			}
			ObjectWithAttributes last = (ObjectWithAttributes)this._formatted_elements.last();
			last.space_after = requestedSpaceAfter;
			recalculate_own_block_progression_dimension(rc);
		}

		/// <summary>
		/// The split itself is carried out by `SolutionHelper` using the chosen best solution and
		/// the FOBlock adaptor, returning the new block-level part.
		/// </summary>
		public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, FORegion region, Solution best, GenericList regionUnpositionedBlocks, int current_column_number)
		{
			SolutionHelperAdaptor h = new SolutionHelperAdaptor_FOBlock(this);
			SolutionHelper helper = new SolutionHelper();
			BlockLevelNode result = helper.splitForVerticalLayout(rc, stack, region, best, h, regionUnpositionedBlocks, current_column_number);
			return result;
		}


		/// <summary>
		/// Widths specified on the block short-circuit the calculation. Otherwise inline children,
		/// which share a line, add to the all-words width and combine longest words by max, or by
		/// sum under no-wrap. Block children, which stack, combine both by max. Example: inline
		/// longest words 30 and 50 give 50, or 80 with no-wrap.
		/// </summary>
		public override AutoData getCalculateAutoDataImpl(RenderingContext rc, int depth)
		{
			AutoData result = new AutoData();
			if (checkForSpecifiedWidths(result))
			{
				return result;
			}

			bool no_wrap = ("no-wrap".Equals(get(Ids.WRAP_OPTION).getSpecifiedWithUnits()));
				AutoData child;
			int total_inline_border_and_padding;

			foreach (BlockOrInlineLevelNode child_borip in _children)
			{
				if (child_borip is InlineLevelNode)
				{
					InlineLevelNode child_inline = (InlineLevelNode)child_borip;

					child = child_inline.getCalculateAutoDataImpl(rc, depth);
					total_inline_border_and_padding = getBorderAndPaddingInline();
					if (child != null)
					{
						// The block's inline border and padding are added to each child's longest
						// word before it is combined.
						child.longest_word_mps += total_inline_border_and_padding;
						result.all_words_mps += child.all_words_mps;
						if (no_wrap)
						{
							result.longest_word_mps += child.longest_word_mps;
						}
						else
						{
							result.longest_word_mps = Math.Max(result.longest_word_mps, child.longest_word_mps);
						}
						result.maximum_width_specified = Math.Max(result.maximum_width_specified, child.maximum_width_specified);
						result.minimum_width_specified = Math.Max(result.minimum_width_specified, child.minimum_width_specified);
					}
				}
				else if (child_borip is BlockLevelNode)
				{
					BlockLevelNode child_block = (BlockLevelNode)child_borip;
					child = child_block.getCalculateAutoDataImpl(rc, depth);
					total_inline_border_and_padding = getBorderAndPaddingInline();
					if (child != null)
					{
						child.longest_word_mps += total_inline_border_and_padding;
						result.all_words_mps = Math.Max(result.all_words_mps, child.all_words_mps);
						result.longest_word_mps = Math.Max(result.longest_word_mps, child.longest_word_mps);
						result.maximum_width_specified = Math.Max(result.maximum_width_specified, child.maximum_width_specified);
						result.minimum_width_specified = Math.Max(result.minimum_width_specified, child.minimum_width_specified);
					}
				}
			}
			return result;
		}




     /// <summary>
     /// Bidi runs when the writing mode is not lr-tb or when any line needs bidi or shaping.
     /// Consecutive lines are grouped as one paragraph, and any non-line element ends a group. Each
     /// group is replaced by reordered lines while other elements keep their place, and the
     /// formatted list is then rebuilt from the result.
     /// </summary>
     public void applyBidiToBlock(RenderingContext rc)
    {
      if (GenericList.empty(_formatted_elements)) 
      {
        return;
      }

      bool need_bidi = false;
      string wm = get(Ids.WRITING_MODE).getSpecifiedWithUnits();
      if (!wm.Equals("lr-tb"))
      {
        need_bidi = true;
      }
      else
      {
        foreach (BlockOrInlineLevelNode n in _formatted_elements)
        {
          if (n is FOLine)
          {
            FOLine l = (FOLine)n;
            if (l.getRequiresBidiOrShaping())
            {
              need_bidi = true;
              break;
            }
          }
        }
      }

      if (!need_bidi)
      {
        return;
      }

      GenericList list_of_lines_in_paragraph = new GenericList();
      // rl-tb starts the algorithm at embedding level 1, a right-to-left base; every other writing
      // mode starts at 0.
      int bidi_start_embedding_level = 0;
      if ("rl-tb".Equals(wm))
      {
        bidi_start_embedding_level = 1;
      }
      GenericList new_elements = new GenericList();
      foreach (BlockOrInlineLevelNode n in _formatted_elements)
      {
        if (n is FOLine)
        {
          list_of_lines_in_paragraph.push_back(n);
        }
        else
        {
          if (!GenericList.empty(list_of_lines_in_paragraph))
          {
            bidiOnePara(rc, list_of_lines_in_paragraph, bidi_start_embedding_level, new_elements);
            list_of_lines_in_paragraph.clear();
          }
          new_elements.push_back(n);
        }
      }

      if (!GenericList.empty(list_of_lines_in_paragraph))
      {
        bidiOnePara(rc, list_of_lines_in_paragraph, bidi_start_embedding_level, new_elements);
      }

      _formatted_elements.clear();
      _formatted_elements.add_range(new_elements);
    }

		private bool arrayContains(int[] array, int value)
		{
			if (array == null)
			{
					return false;
			}
			for (int i = 0; i < array.Length; i++)
			{
				if (array[i] == value)
				{
					return true;
				}
			}
			return false;
		}

		private void removeInactiveEdges(GenericList lines_in_para)
		{
			if (GenericList.empty(lines_in_para))
			{
				return;
			}
			foreach (FOLine line in lines_in_para)
			{
				line.removeInactiveEdges();
			}
		}

		private void removeMarkers(GenericList lines_in_para)
		{
			if (GenericList.empty(lines_in_para))
			{
				return;
			}
			foreach (FOLine line in lines_in_para)
			{
				line.removeMarkers();
			}
		}


    /// <summary>
    /// Flattens the lines into one bidi type array with one entry per letter, and one ON entry per
    /// leader or other inline item. A parallel Letter array and the cumulative end offset of each
    /// line are kept alongside. The algorithm's reordering is then walked to rebuild new lines in
    /// visual order, which are appended to `new_formatted_elements` with the indents and area
    /// fields of the originals.
    /// </summary>
    public void bidiOnePara(RenderingContext rc,
      GenericList lines_in_para,
      int bidi_start_embedding_level,
      GenericList new_formatted_elements)
    {
      if (GenericList.empty(lines_in_para))
      {
        return;
      }
      // A lone line holding only line feeds or nothing passes through unchanged so it still
      // occupies its place.
      if (lines_in_para.size() == 1)
      {
        FOLine tmp = (FOLine)lines_in_para[0];
        if (tmp.getContainsOnlyLineFeedsOrEmpty())
        {
          //track the linefeeds and blank line in the results
          new_formatted_elements.push_back(tmp);
          return;
        }
      }

      GenericList bidi_input = new GenericList();
      GenericList bidi_keep = new GenericList();
      GenericList bidi_keep_letters = new GenericList();
      GenericList bidi_column_end = new GenericList();
      // In the final bidi pass, inactive edges and markers are taken out first so they do not join
      // the reordered text.
      if (rc.getInFinalBidiProcessing())
      {
        removeInactiveEdges(lines_in_para);
        removeMarkers(lines_in_para);
      }
      foreach (FOLine line in lines_in_para)
      {
        if (!line.empty())
        {
          int pos = 0;
          foreach (InlineLevelNode iwa in line)
          {
            if (iwa is FOLeader)
            {
              bidi_input.push_back(BidiType.ON);
              bidi_keep.push_back(iwa);
              // A placeholder letter with code point 0 keeps the Letter array aligned index for
              // index with the type array, and its `original_word` points back to the item it
              // stands for.
              Letter wdfakeletter = new Letter(0, BidiType.ON);
              wdfakeletter.original_word = iwa;
              bidi_keep_letters.push_back(wdfakeletter);
            }
            else if (iwa is PCDATA)
            {
              PCDATA chars = (PCDATA)iwa;
              foreach (Letter c in chars)
              {
                // Each letter records its word and font size so that, after reordering, letters
                // can be regrouped into their words.
                c.original_word = iwa;
                c.font_size = chars.getFontSize();
                bidi_input.push_back(c.bidi_type);
                bidi_keep_letters.push_back(c);
              }
            }
            else
            {
              //handle graphics as ON
              bidi_input.push_back(BidiType.ON);
              bidi_keep.push_back(iwa);
              Letter wdfakeletter = new Letter(0, BidiType.ON);
              wdfakeletter.original_word = iwa;
              bidi_keep_letters.push_back(wdfakeletter);
            }
            pos++;
          }
        }
        // Offsets are cumulative and recorded even for empty lines. Example: lines of 3 and 4
        // items give [3, 7].
        bidi_column_end.push_back(bidi_input.size());
      }
      if (GenericList.empty(bidi_input))
      {
        return;
      }

      // Typed arrays are required by the bidi algorithm and for indexing by visual position below.
      BidiType[] a = (BidiType[])bidi_input.ToArray(typeof(BidiType));
      Letter[] keep_letters = (Letter[])bidi_keep_letters.ToArray(typeof(Letter));
      int[] lines_delimit = (int[])bidi_column_end.ToArray(typeof(int));
      if (a.Length == 0) 
      {
        return;
      }
      BidiReferenceAlgorithm bidi = new BidiReferenceAlgorithm(a, bidi_start_embedding_level);
      bidi.runAlgorithm();
      // `result_order[i]` is the logical index shown at visual position i, with reordering kept
      // within each line's bounds.
      int[] result_order = bidi.getReordering(lines_delimit);
      if (result_order == null || result_order.Length == 0) 
      {
        return;
      }

      GenericList created_lines = new GenericList();
      InlineLevelNode previous = null;

      FOLine currentline = new FOLine(rc);
      currentline.setParent(this);
      BidiType[] result_types = bidi.getResultTypes();
      for (int index = 0; index < result_order.Length; index++)
      {
        // Reaching a line's end offset closes the current rebuilt line and starts a new one. With
        // [3, 7], a new line begins at index 3. The final offset equals the array length and is
        // never reached, so the last line is pushed after the loop.
        if (arrayContains(lines_delimit, index))
        {
          // don't go black without recalculating the width of the FOLine!
          currentline.recalcWidthOfEachChild();
          created_lines.push_back(currentline);
          currentline = new FOLine(rc);
          currentline.setParent(this);
          previous = null;
        }
        Letter l = keep_letters[result_order[index]];

        // Bidi control characters are dropped from the output.
        if (BidiControlCodes.getIsControlCode(l.code_point) == true)
        {
          continue;
        }
        // Code points below `MAX_CHAR_VALUE` can be cast to char and mirrored by resolved
        // direction, so for example a bracket in right-to-left text gets its mirrored form.
        if (l.code_point < CharacterProcessor.MAX_CHAR_VALUE)
        {
          l.code_point = bidi.mirror(result_types, result_order[index], (char)l.code_point);
        }
        InlineLevelNode kept = l.original_word;
        if (kept != null)
        {
          // Leaders, graphics and other non-text items are placed whole; `previous` is cleared so
          // the next letter of a word already on the line is treated as a new run.
          if (!(kept is PCDATA))
          {
            currentline.push_back(kept);
            previous = null;
          }
          else
          {
            // PCDATA because PCDATA represents a word and anything else
            // represents a single character
            PCDATA p = (PCDATA)kept;

            // currentline contains returns true if it has the same object
            if (!currentline.contains(p))
            {
              // this is a new word so we can reset the text in it
              p.clearchars();
              currentline.push_back(p);
              previous = kept;
              p.push_back(l);
            }
            else
            {
              // we have already done a character in this word so it will screw up if
              // you reset the text
              if (!p.empty())
              {
                // The word is already on this line but another item came in between, so reordering
                // split it into separate runs. A cleared clone holds this run so its letters are
                // not appended to the earlier run; the original loses its trailing edges and the
                // clone its leading ones.
                if (previous == null || !Object.ReferenceEquals(p, previous))
                {
                    // we are converting from rtl to ltr for the same word
                    // so we have to go with a cloned object to keep from
                    // changing the original (or reversing the letters, either works)
                    PCDATA newclone = (PCDATA)p.Clone();
                    p.trailing_edges.clear();
                    newclone.leading_edges.clear();
                    newclone.makeNewChildrenList();
                    newclone.allocation_inline_progression_dimension = 0;
                    newclone.content_inline_progression_dimension = 0;
                    newclone.space_after = 0;
                    newclone.space_before = 0;
                    newclone.start_encroachment = 0;
                    newclone.end_encroachment = 0;
                    newclone._cached_after_indent = 0;
                    newclone._cached_after_indent_is_set = false;
                    newclone._cached_before_indent = 0;
                    newclone._cached_before_indent_is_set = false;
                    newclone.allocation_offset_left_edge = 0;
                    newclone.allocation_offset_top_edge = 0;
                    newclone.calcTraits();
                    newclone.clearchars();
                    newclone.content_offset_left_edge = 0;
                    newclone.cumulative_block_progression_dimension = 0;
                    newclone.end_encroachment = 0;
                    newclone.inline_raw_space_end = 0;
                    newclone.inline_raw_space_start = 0;
                    newclone.padding_left = 0;
                    newclone.padding_right = 0;
                    newclone.calculateWidth(rc, null);
                    currentline.push_back(newclone);
                    previous = newclone;
                    newclone.push_back(l);
                    continue;
                }
              }
              // The letter continues the run just placed, so it is appended to the same word.
              previous = kept;
              p.push_back(l);
            }
          }
        }
      }

      // we are are adding/deleting lines so we have to modify the GenericList
      // we are working on
      currentline.recalcWidthOfEachChild();
      created_lines.push_back(currentline);

      FOLine first_line = (FOLine)lines_in_para.first();
      FOLine last_line = (FOLine)lines_in_para.last();
      // The text indent of the first original line and the end indent of the last original line
      // are carried over to the first and last rebuilt lines.
      int starting_indent = first_line.getTextIndent();
      int ending_indent = last_line.getBlockLastLineEndIndent();

      int place = _formatted_elements.find(first_line);

      if (GenericList.empty(created_lines))
      {
        return;
      }

      int sz = created_lines.size();
      for (int i = 0; i < sz; i++)
      {
        FOLine temp = (FOLine)created_lines.getAt(i);
        if (i == 0)
        {
          temp.setTextIndent(starting_indent);
        }
        if ((i + 1) == sz)
        {
          temp.setBlockLastLineEndIndent(ending_indent);
        }

        // Rebuilt line i copies area fields and colours from original line i when one exists;
        // extra rebuilt lines keep their defaults.
        if (i < lines_in_para.size())
        {
          FOLine match = (FOLine)lines_in_para[i];
          //pick up any properties they had specified
          temp.setAreaFieldsAndColorsFrom(match, false, false);
        }

        temp.setParent(this);
        new_formatted_elements.push_back(temp);

        // Shaping runs after reordering, on lines that are already in visual order.
        if (!rc.Settings.DisableBIDIShaping)
        {
            //do shaping on arabic only AFTER the bidi!
            shapeOneLine(rc, bidi_start_embedding_level, temp);
        }

        // The last-line flag here is set for the final newly created line.
        temp.deleteTrailingSpaces().expandLeadersThenAlignThenPositionWords(rc,
          this.content_inline_progression_dimension,
          (i + 1) == sz);
      }
    }

		/// <summary>
		/// Walks the line and skips items that are not text and words that are not Arabic. From an
		/// Arabic word it gathers following text pieces until whitespace, a non-text item or a font
		/// or size change. A single word is shaped alone. A run is merged and shaped together; if
		/// the letter count is unchanged, the shaped letters are handed back by the original
		/// counts, otherwise each piece is shaped separately. Example: pieces of 3 and 2 letters
		/// take merged letters 0–2 and 3–4.
		/// </summary>
		private void shapeOneLine(RenderingContext rc, int bidi_start_embedding_level, FOLine line)
		{
			if (line == null || line.empty())
			{
				return;
			}
			BidiTypeResolver rr = rc.getBidiTypeResolver();

			int line_size = line.size();
			for (int i = 0; i < line_size; )
			{
				InlineLevelNode kid = (InlineLevelNode) (line.getAt(i));
				if (!(kid is PCDATA))
				{
					i++;
					continue;
				}
				PCDATA text = (PCDATA)kid;
				bool arabic = text.getIsArabicNotANumeral(rr);
				if (!arabic)
				{
					// all numbers and european letters come through here
					i++;
				}
				else if (arabic)
				{
					int howmany = 1;
					int starting_line_index = i;
					i++;
					bool stop = false;
					while (i < line_size && !stop)
					{
						InlineLevelNode next_kid = (InlineLevelNode)(line.getAt(i));
						// whitespace is higher on the food chain
						if (next_kid.getIsWhitespace() || !(next_kid is PCDATA))
						{
							break;
						}
						PCDATA text2 = (PCDATA)next_kid;

						// letters will have to get collected up first
						if ((text2.getFontSize() != text.getFontSize()) || (text2.getFontHandle() != text.getFontHandle()))
						{
							break;
						}
						howmany++;
						i++;
					}
					if (howmany == 1)
					{
						text.shapeOneWord(rc, bidi_start_embedding_level);
					}
					else
					{
						// put all the stuff together we are sure
						// all the same font size and font
						// this may create a lot of New objects including letters:(
						// it messes with the text index but given shaping that
						//can only the the same number or less
						PCDATA word_maker = new PCDATA(rc);
						word_maker.setFontHandle(text.getFontHandle());
						word_maker.setFontSize(text.getFontSize());
						for (int k = 0; k < howmany; k++)
						{
							PCDATA two = (PCDATA)line.getAt(starting_line_index + k);
							word_maker.add_range(two.getLetters());
						}
						int lcount = word_maker.getLetterCount();
						word_maker.shapeOneWord(rc, bidi_start_embedding_level);
						int lcount_after = word_maker.getLetterCount();
						if (lcount_after == lcount)
						{
							GListBase<Letter> letters = word_maker.getLetters();
							int g = 0;
							for (int k = 0; k < howmany; k++)
							{
								PCDATA dw = (PCDATA)line.getAt(starting_line_index + k);
								int lw = dw.getLetterCount();
								dw.clearchars();

								for (int l = 0; l < lw; l++)
								{
									if (l + g < letters.size())
									{
										dw.push_back((Letter)letters.getAt(l + g));
									}
								}
								g += lw;
								dw.calculateWidth(rc, null);
							}
						}
						else
						{
							//do each word individually
							for (int q = 0; q < howmany; q++)
							{
								PCDATA three = (PCDATA)line.getAt(starting_line_index + q);
								three.shapeOneWord(rc, bidi_start_embedding_level);
							}

						}
					}
				}

			}
		}




        /// <summary>
        /// Drops the source children consumed by a line. If the line's last word is a direct child,
        /// everything up to and including it is removed; for example, with [w1, w2, w3] and a line
        /// ending at w2, only w3 remains. If not, and the next formatted element is a block,
        /// children before that block are dropped. Otherwise the word is searched for inside nested
        /// inline children.
        /// </summary>
        private void removeFirstLineOrBlockAndRemoveElementsFromFOTree_line(FOLine line)
        {
			//need to find the last word of the line and 
			// find it in the tree and remove everything up to and including that word
			if (this.empty() || line.empty())
			{
				return;
			}
            InlineLevelNode lastword = line.last();
			int i = this._children.find(lastword);
            if (i != GenericList.NOT_FOUND)
            {
                _children.remove_first_n(i + 1);
                return;
            }
			// this word object must have been copied somehow
			
			// somthing is wrong
			if (!GenericList.empty(this._formatted_elements))
			{
				ObjectWithAttributes formone = (ObjectWithAttributes)_formatted_elements.first();
				if (formone is BlockLevelNode)
				{
					i = this._children.find((BlockLevelNode)formone);
					if (i != GenericList.NOT_FOUND)
					{
						// Removes only the children before the block, keeping the block itself.
						_children.remove_first_n(i);
					}
					return ;
				}
			}

			// ok the formmated element list doesn't have the word in it
			// we need to find the back of the line and search from there
			if (line.empty())
			{
				return;
			}
			int last_child = line.size() - 1;
			for (; last_child >= 0 && last_child < line.size(); last_child--)
			{
				lastword = (InlineLevelNode)line.getAt(last_child);
				break;
			}

			if (lastword == null)
			{
				return ;
			}
            // we have to see if we can find the same word by a different name
            bool found = false;
			// `WordFindingVisitor` searches each visitable child for the word and records the path
			// of nodes that lead to it.
			WordFindingVisitor finder = new WordFindingVisitor(lastword);
            for (int xx = 0; xx < this._children.size(); xx++)
            {
                ObjectWithAttributes child = _children.getAt(xx);
                if (child is IVisitable)
                {
                    IVisitable v = (IVisitable)child;
                    v.accept(finder);
                    if (finder.getFound())
                    {
                        found = true;
                        break;
                    }
                }
            }
            if (found)
            {
				GenericList foundstack = finder.getFoundStack();
				bool keep_looking = true;
				GListBase<BlockOrInlineLevelNode> children = _children;
				int which_part_of_the_word = 0;
				// At each level the entry from the found path is located. Items before it are
				// dropped, and it is kept with everything after it. If it is an inline container,
				// the search moves one level down into its children and continues with the next
				// entry of the path.
				while (keep_looking)
				{
					if (children == null)
					{
						break;
                    }
					else if (children.empty())
					{
						return;
					}
					else if (GenericList.size(foundstack) <= which_part_of_the_word)
					{
						return;
					}
					BlockOrInlineLevelNode twin = (BlockOrInlineLevelNode)(foundstack.getAt(which_part_of_the_word));
					int where = children.find(twin);
					if (where == GenericList.NOT_FOUND)
					{
						return;
					}
					GListBase<BlockOrInlineLevelNode> leftover = new GListBase<BlockOrInlineLevelNode>();
					int r;
					for (r = where; r < children.size(); r++)
					{
						leftover.Add(children.getAt(r));
					}
					children.clear();
					children.add_range_front(leftover);
					if (GenericList.empty(children))
					{
						return;
					}
					ObjectWithAttributes front = leftover.first();
					if (!(front is InlineLevelNode))
					{
						keep_looking = false;
					}
					else if (front is IInlineLevelNodeWithChildren)
					{
						//IInlineLevelNodeWithChildren contains the acecssor getChildren()
						IInlineLevelNodeWithChildren contains_kids = (IInlineLevelNodeWithChildren)front;
						// The container's child list is used directly, so the trimming on the next
						// pass edits that nested list in place.
						children = (GListBase<BlockOrInlineLevelNode>)(object)contains_kids.getChildren();
						which_part_of_the_word++;
					}
                 else
                 {
                  keep_looking = false;
                 }
				} 
            }
        }



    /// <summary>
    /// A lone line cannot be split into two complete parts. Likewise, fewer formatted elements than
    /// widows+orphans that are all lines cannot be split. Example: widows 2, orphans 2 and 3 lines
    /// gives false, while 3 elements including a block gives true.
    /// </summary>
    protected override bool getCanBeSplit_WidowsOrphans(RenderingContext rc, GetAreaContext childContext)
    {
      if (GenericList.size(_formatted_elements) == 1)
      {
        //any single line/area cannot be split,
        //because split impl will not be able to return 
        // two complete parts
        ObjectWithAttributes owa = (ObjectWithAttributes)_formatted_elements.first();
        if (owa is FOLine)
        {
          return false;
        }
      }
      if (GenericList.size(_formatted_elements) < (getWidows() + getOrphans()))
      {
        //since splitting should never be done to something with these values
        //count how many lines are in the elements somehow
        int count_of_lines = 0;
        foreach (ObjectWithAttributes owa in _formatted_elements)
        {
          if (owa is FOLine)
          {
            ++count_of_lines;
          }
        }
        if (count_of_lines == GenericList.size(_formatted_elements))
        {
          return false;
        }
      }
      return true;
    }


    /// <summary>
    /// Inline words are appended without setting a parent, and null is ignored.
    /// </summary>
    public void push_back(InlineLevelNode word)
        {
            if (word != null)
            {
                _children.push_back(word);
            }
        }

        /// <summary>
        /// Unlike the inline overload, the block gets this as its parent, and the argument is not
        /// null-checked.
        /// </summary>
        public void push_back(BlockLevelNode block)
        {
            _children.push_back(block);
            block.setParent(this);
        }

		/// <summary>
		/// Returns the first source child; it is null when the list itself is null.
		/// </summary>
		public override Object getHorizontalChildrenWhichWouldNeedToSplitForThisToSplit()
		{
			if (_children == null) 
			{
				return null;
			}
			return _children.first();
		}





		public  int getCountOfChildren()
		{
			return GenericList.size(_children);
		}

		public  ObjectWithAttributes getFirstChild()
		{
			if (GenericList.empty(_children))
			{
				return null;
			}
			return _children.first();
		}

		/// <summary>
		/// Counts all source children, the same as `getCountOfChildren`.
		/// </summary>
		public  int getCountOfVerticalChildren()
		{
			return GenericList.size(_children);
		}

		public  ObjectWithAttributes getLastChild()
		{
			if (GenericList.empty(_children))
			{
				return null;
			}
			return _children.last();
		}

		/// <summary>
		/// Emptiness is judged by source content, not by layout output.
		/// </summary>
		public override bool empty()
		{
			return GenericList.empty(_children);
		}

		/// <summary>
		/// The clone gets its own copy of the child list with parents pointing at the clone, an
		/// empty formatted list and a new footnote list holding the same footnote objects.
		/// </summary>
		public override Object Clone()
		{
			FOBlock cloned = (FOBlock)base.Clone();
			if (_children != null)
			{
				cloned._children = (GListBase<BlockOrInlineLevelNode>)_children.Clone();
                FormattingHelper.setParentOfAllChildrenInCollection(cloned, cloned._children);
			}
			cloned._formatted_elements = new GListBase<IFormattedLineOrBlock>();
			if (!GenericList.empty(_footnotes))
			{
				cloned._footnotes = new GenericList();
				cloned._footnotes.add_range(_footnotes);
			}
			return cloned;
		}

		public void clear()
		{
			if (_children != null)
			{
				_children.clear();
			}
		}

		public void insert_after(BlockOrInlineLevelNode existing, BlockOrInlineLevelNode newone)
		{
			if (_children != null)
			{
				_children.insert_after(existing, newone);
			}
		}

		/// <summary>
		/// A shallow copy: the new list holds the same child objects.
		/// </summary>
		public GListBase<BlockOrInlineLevelNode> getCopyOfChildList()
		{
			GListBase<BlockOrInlineLevelNode> listcopy = new GListBase<BlockOrInlineLevelNode>();
			if (_children != null)
			{
				listcopy.add_range(_children);
			}
			return listcopy;
		}

		public void remove_last()
		{
			if (_children != null && !_children.empty())
			{
				_children.remove_last();
			}
		}

		public IFormattedLineOrBlock getLastFormattedElement()
		{
			if (_formatted_elements == null || _formatted_elements.empty())
			{
				return null;
			}
			return _formatted_elements.last();
		}

		/// <summary>
		/// A line is marked last in its paragraph when it is the final element or the next element
		/// is not a line. Example: [L, L, B, L] marks false, true, (skipped), true.
		/// </summary>
		public void setLastLineInParagraphFlags()
		{
			if (_formatted_elements == null)
			{
				return;
			}
			int pos = 0;
			int len = _formatted_elements.size();
			foreach (IFormattedLineOrBlock formatted in _formatted_elements)
			{
				if (formatted is FOLine)
				{
					FOLine l = (FOLine)formatted;
					if ((pos + 1) >= len)
					{
						l.setIsLastLineInPara(true);
					}
					else
					{
						Object nextformatted = _formatted_elements.getAt(pos + 1);
						if (nextformatted is FOLine)
						{
							l.setIsLastLineInPara(false);
						}
						else
						{
							l.setIsLastLineInPara(true);
						}
					}
				}
				pos++;
			}
		}

		public IFormattedLineOrBlock first_formatted_element()
		{
			if (_formatted_elements == null || _formatted_elements.empty())
			{
				return null;
			}
			return _formatted_elements.first();
		}

		/// <summary>
		/// Throws when the list is null or shorter than `index`.
		/// </summary>
		public ObjectWithAttributes getFormattedElementAt(int index)
		{
			if (_formatted_elements == null || _formatted_elements.size() < index)
			{
				throw new IndexOutOfRangeException();
			}
			return (ObjectWithAttributes)_formatted_elements[index];
		}

		/// <summary>
		/// A break-after is promoted only once this block is completely loaded and the child is its
		/// last source child.
		/// </summary>
		public override bool getShouldBreakAfterOnThisObjectBePromoted(ObjectWithAttributes child)
		{
			return (getCompletelyLoaded() && _children != null && Object.ReferenceEquals(child, getLastChild()));
		}

        /// <summary>
        /// Maps each word to the markers that preceded it and inserts those markers back in front
        /// of the word in the created lines. Each marker has four properties nulled by numeric id
        /// and its borders cleared. Incrementing i after each insert keeps i on the word. Example:
        /// word at 2 with markers m1 and m2 ends with m1 at 2, m2 at 3 and the word at 4.
        /// </summary>
        private void restoreMarkers(GenericList lines_created, GenericList marker_positions)
        {
			if (GenericList.empty(lines_created) || GenericList.empty(marker_positions))
			{
				return;
			}
			GenericMap word_and_its_markers = new GenericMap();
    	  GenericList marker_only_list = new GenericList();
				//sort out the markers that are connected to words 
				//and the markers that exist alone
				foreach (MarkerPosition pos in marker_positions)
				{
          if (pos.word == null)
          {
					  // only marker so there is no word
					  marker_only_list.push_back(pos);
          }
          else
          {
            word_and_its_markers.setObjectObject(pos.word, pos.precedding_markers); 
          }
        }

				foreach (FOLine line in lines_created)
				{
					for (int i = 0; i < line.size(); i++)
					{
            InlineLevelNode ilw = (InlineLevelNode)line.getAt(i);
            GenericList precidding_markers = null;
            if (word_and_its_markers.ContainsKey(ilw))
            {
							precidding_markers = (GenericList)word_and_its_markers.getObject(ilw);
            }
            if (precidding_markers != null)
            {
              foreach (InlineMarker mark in precidding_markers) 
              {
                mark.setPropertyToNull((short)45);
                mark.setPropertyToNull((short)48);
                mark.setPropertyToNull((short)51);
                mark.setPropertyToNull((short)54);
								// markers used to be able to be 
								// laid out with boxes around them
							  mark.clearBorders();
							  line.insertAt(i, mark);
							  i++;
							}
						}
					}
				}
		}

		/// <summary>
		/// Collects the trailing run of lines after the last non-line element, in their original
		/// order, which is why each is pushed to the front while scanning backwards.
		/// </summary>
		public GenericList getLastSetOfLines()
		{
			GenericList result = new GenericList();
			if (GListBase<IFormattedLineOrBlock>.empty(_formatted_elements))
			{				
				return result;
			}

			//throw away anything that is not a line and then
			// after the block
			for (int i = this._formatted_elements.size() - 1 ; i >= 0 ; i--)
			{
				Object o = _formatted_elements.getAt(i);
				if (!(o is FOLine))
				{
					// we have gone back into the part that came before the last block
					// so we are done
					break;
				}
				result.push_front(o);
			}
			return result;
		}

		/// <summary>
		/// Returns a line only when `current` is the final formatted element and the element just
		/// before it is a line; otherwise null.
		/// </summary>
		public FOLine getLineBefore(FOLine current)
		{
			if (GenericList.empty(_formatted_elements))
			{
				return null;
			}
			int sz = _formatted_elements.size();
			if (sz < 2)
			{
				return null;
			}
			if (Object.ReferenceEquals(_formatted_elements.last(), current))
			{
				Object b = _formatted_elements.getAt(sz - 2);
				if (b is FOLine)
				{
					return (FOLine)b;
				}
			}			
			return null;
		}

		/// <summary>
		/// Empty lines get the items stored in `place_if_empty_list`, which is iterated through a
		/// copy of the list.
		/// </summary>
		public void populateEmptyLines()
		{
			if (GenericList.empty(_formatted_elements))
			{
				return;
			}
			foreach (Object o in _formatted_elements)
			{
				if (o is FOLine)
				{
					FOLine l = (FOLine)o;
					if (l.empty() && !GenericList.empty(l.place_if_empty_list))
					{
						GenericList temp = new GenericList(l.place_if_empty_list);
						foreach (InlineLevelNode iwa in temp)
						{
							l.push_back(iwa);
						}
					}
				}
			}
		}

		/// <summary>
		/// Scans source children from the end, skipping whitespace inlines. A non-whitespace inline
		/// found first gives true, a block found first gives false, and children that are all
		/// whitespace give false.
		/// </summary>
		public bool getEndsWithInlineElementsWhichWillMakeAnInline()
		{
			if (this._children.empty())
			{
				return false;
			}
			for (int i = this._children.size() - 1 ; i >= 0 ; i--)
			{
				ObjectWithAttributes o = _children.getAt(i);
				if (o is BlockLevelNode)
				{
					return false;
				}
				else if (o is InlineLevelNode)
				{
					InlineLevelNode il = (InlineLevelNode)o;
      if (!il.getIsWhitespace())
					{
						return true;
					}
				}
			}
			return false;
		}
  }
}
