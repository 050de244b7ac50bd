/*
 * Holds one horizontal span of a region as an ordered list of NormalFlowReferenceArea children.
 * The abstract base provides list access (first, last, removal, indexing, enumeration), visitor
 * traversal and keep checks on the first and last flowed block, and it passes space after down
 * onto the last column. SpanReferenceArea_None keeps its columns side by side, so its height is
 * that of the tallest column, and it can reverse column order for right-to-left. Which kind a span
 * is comes from the eSpanType passed to the constructor.
 */
using System;
using ibex4.formattingobjects;
using ibex4.collections;
using ibex4.destinations.pdf.writers;
using ibex4.interfaces;
using ibex4.renderer;
using ibex4.logical;
using ibex4.utils;
using ibex4.layout;
using ibex4.constants;

namespace ibex4.regions
{
	/// <summary>
	/// Is itself a reference area and block-level node, so the Spacing checks for AReferenceArea
	/// apply to it. Enumerating it yields the child NormalFlowReferenceArea objects.
	/// </summary>
	abstract class SpanReferenceArea : BlockLevelNode, ibex4.interfaces.AReferenceArea, IPDFWritable, IVisitable, System.Collections.IEnumerable
	{
        /// <summary>
        /// Set once in the constructor. getIsAllColumns reads it, while getIsSameSpanTypeAs
        /// compares concrete subclasses instead.
        /// </summary>
        protected eSpanType _spanType;

        public abstract bool getColumnsAreUnbalanced();

		public SpanReferenceArea(RenderingContext rc, eSpanType spanType) : base(rc)
		{
            this._spanType = spanType;
        }

        /// <summary>
        /// Child NormalFlowReferenceArea objects in order; several members guard against this list
        /// being null.
        /// </summary>
        protected GenericList m_children = new GenericList();

		public override bool empty()
		{
			return GenericList.empty(this.m_children);
		}

		/// <summary>
		/// Hands back a new SpanReferenceAreaWriter on every call rather than a shared instance.
		/// </summary>
		public IPDFWriter getWriter()
		{
			return new SpanReferenceAreaWriter();
		}

        /// <summary>
        /// Gives 0 for a null list, so the splitting adaptor can ask for the size of an unfilled
        /// span.
        /// </summary>
        public int size()
        {
            if (m_children == null) { return 0; }
            return m_children.size();
        }

        public NormalFlowReferenceArea getNFRA_first()
        {
            return (NormalFlowReferenceArea)this.m_children.first();
        }

        public NormalFlowReferenceArea getNFRA_last()
        {
            return (NormalFlowReferenceArea)this.m_children.last();
        }

        public bool getIsAllColumns()
        {
            return (this._spanType == eSpanType.all);
        }

        /// <summary>
        /// True when the list is null or empty, or when every column reports nothing in it. The
        /// first column with content gives false at once. This asks each column's
        /// getHasNothingInIt, whereas getHasAnyBlocks asks each column's empty.
        /// </summary>
        public bool getHasNothingInIt()
        {
            if (m_children == null)
            {
                return true;
            }

            foreach (NormalFlowReferenceArea newBlock in m_children)
            {
                if (!newBlock.getHasNothingInIt())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Null columns are ignored, so this method never adds a null entry to m_children.
        /// </summary>
        public void push_back(NormalFlowReferenceArea block)
        {
            if (block != null)
            {
                m_children.push_back(block);
            }
        }

        /// <summary>
        /// Does nothing for a span; likewise
        /// getHorizontalChildrenWhichWouldNeedToSplitForThisToSplit just returns null.
        /// </summary>
        public override void performPostLayoutExpansionAndAlignment(RenderingContext rc)
        {

        }
        public override Object getHorizontalChildrenWhichWouldNeedToSplitForThisToSplit()
        {
            return null;
        }


        /// <summary>
        /// Spacing.absorbSpaceAfterFromLastChild reaches this when the block is fenced at the
        /// bottom. The pending space after replaces the last column's space_after, and an empty
        /// span drops it.
        /// </summary>
        public override void setSpaceAfterOnLastChild(RenderingContext rc, int requestedSpaceAfter)
        {
            // we delegate down to our last child, which should be an NRA
            if (!GenericList.empty(this.m_children))
            {
                BlockLevelNode lastNRA = (BlockLevelNode)this.m_children.last();
                // put down our requested space after, potentially overwriting anything that was put down previously on it
                lastNRA.space_after = requestedSpaceAfter;
            }
        }

        public NormalFlowReferenceArea getNRA_last()
        {
            return (NormalFlowReferenceArea)this.m_children.last();
        }

        /// <summary>
        /// Collects positioned blocks into result column by column, in the order the columns are
        /// stored.
        /// </summary>
        public void getPositionedBlocksFromAll_SRA_NRA(GenericList result)
        {
            foreach (NormalFlowReferenceArea block in this.m_children)
            {
                block.getPositionedBlocks(result);
            }
        }

        /// <summary>
        /// pop runs whether or not the visitor finished, which keeps push and pop paired. Children
        /// are visited only if the visitor has not finished after seeing this span.
        /// </summary>
        public override void accept(IVisitor visitor)
        {
            visitor.push(this);
            visitor.visit(this);

            if (!visitor.getFinished())
            {
                if (!GenericList.empty(m_children))
                    m_children.accept(visitor);
            }

            visitor.pop();
        }


        /// <summary>
        /// Compares concrete classes, not _spanType, so two spans match only when both are
        /// SpanReferenceArea_All or both are SpanReferenceArea_None. Null or any other subclass
        /// gives false.
        /// </summary>
        public bool getIsSameSpanTypeAs(SpanReferenceArea other)
        {
            if (other == null)
            {
                return false;
            }

            if (this is SpanReferenceArea_All && other is SpanReferenceArea_All)
            {
                return true;
            }

            if (this is SpanReferenceArea_None && other is SpanReferenceArea_None)
            {
                return true;
            }

            return false;
        }

		/// <summary>
		/// Looks only at the last object in the last column. It returns true only when that object
		/// is a BlockLevelNode with keep-with-next within page or column. An empty span, an empty
		/// last column or a non-block object gives false.
		/// </summary>
		public bool getLastBlockHasKeepWithNextOnPage()
		{
			if (this.empty())
			{
				return false;
			}
			NormalFlowReferenceArea normFlowRA = (NormalFlowReferenceArea)m_children.last();

			if (normFlowRA.empty())
				return false;

			ObjectWithAttributes fo = normFlowRA.last();
			if (fo == null)
			{
				return false;
			}

			if (!(fo is BlockLevelNode))
			{
				return false;
			}

			if (fo.getHasKeepWithNextWithinPageOrColumn())
			{
				return true;

			}
			return false;
		}

		/// <summary>
		/// Mirrors the check above on the first object of the first column, using
		/// keep-with-previous within page.
		/// </summary>
		public bool getFirstBlockHasKeepWithPrevOnPage()
		{
			if (this.empty())
			{
				return false;
			}
			NormalFlowReferenceArea normFlowRA = (NormalFlowReferenceArea)m_children.first();

			if (normFlowRA.empty())
				return false;

			ObjectWithAttributes fo = normFlowRA.first();
			if (fo == null)
			{
				return false;
			}

			if (!(fo is BlockLevelNode))
			{
				return false;
			}

			if (fo.getHasKeepWithPrevWithinPage())
			{
				return true;
			}
			return false;
		}

        /// <summary>
        /// True as soon as any column is non-empty; an empty span gives false.
        /// </summary>
        public bool getHasAnyBlocks()
        {
            if (this.empty())
            {
                return false;
            }

            foreach (NormalFlowReferenceArea newBlock in m_children)
            {
                if (!newBlock.empty())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same lookup as getNFRA_last and getNRA_last, but it checks for an empty list first and
        /// then returns null.
        /// </summary>
        public NormalFlowReferenceArea last()
        {
            if (GenericList.empty(m_children))
            {
                return null;
            }

            return (NormalFlowReferenceArea)m_children.last();
        }


        /// <summary>
        /// A null list yields the enumerator of a fresh empty GenericList, so a foreach over the
        /// span does not fail on null.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            if (m_children == null)
            {
                return new GenericList().GetEnumerator();
            }
            return m_children.GetEnumerator();
        }

        /// <summary>
        /// Returns null on an empty span instead of asking the list to remove from nothing;
        /// remove_last below does the same.
        /// </summary>
        public NormalFlowReferenceArea remove_first()
        {
            if (GenericList.empty(m_children))
            {
                return null;
            }

            return (NormalFlowReferenceArea)m_children.remove_first();
        }

        public NormalFlowReferenceArea remove_last()
        {
            if (GenericList.empty(m_children))
            {
                return null;
            }

            return (NormalFlowReferenceArea)m_children.remove_last();
        }


        /// <summary>
        /// Throws IndexOutOfRangeException for a null list or for an index at or past the size. For
        /// example, size 2 accepts 0 and 1 and throws for 2.
        /// </summary>
        public Object getAt(int index)
        {
            if (m_children == null || m_children.size() <= index)
            {
                throw new System.IndexOutOfRangeException();
            }
            return m_children.getAt(index);
        }
    }//end SpanReferenceArea



	/// <summary>
	/// Columns sit side by side, so the span's height is that of its tallest column. The span adds
	/// no partial solutions, and its split returns null.
	/// </summary>
	class SpanReferenceArea_None : SpanReferenceArea, AnObjectWhichDoesNotCreateAreas
	{
        public SpanReferenceArea_None(RenderingContext rc) : base(rc, eSpanType.none)
        {
        }

        /// <summary>
        /// Recalculates every column first, then takes the tallest. On ties the earlier column
        /// wins, because only a strictly larger value replaces it: columns of 120, 300 and 300 give
        /// 300 from the second. Content and allocation heights get the same value. An empty span
        /// leaves allocation at 0 and returns before touching content height.
        /// </summary>
        public override void recalcOwnBPDAfterLockCheck(RenderingContext rc)
        {
            this.allocation_block_progression_dimension = 0; // ensure to reset allocation_block_progrssion_dimension

            if (GenericList.empty(this.m_children))
            {
                return;
            }
            NormalFlowReferenceArea maxNRA = null;

            foreach (NormalFlowReferenceArea nraChild in this.m_children)
            {
                nraChild.recalculate_own_block_progression_dimension(rc);
                    
                if (maxNRA == null)
                {
                    maxNRA = nraChild;
                    continue;
                }
                if (maxNRA.allocation_block_progression_dimension < nraChild.allocation_block_progression_dimension)
                {
                    maxNRA = nraChild;
                }
            }

            if (maxNRA == null)
            {
                this.content_block_progression_dimension = this.allocation_block_progression_dimension = 0;
            }
            else
            {
                this.content_block_progression_dimension = this.allocation_block_progression_dimension = maxNRA.allocation_block_progression_dimension;
            }
        }

        /// <summary>
        /// Skips null entries and compares the optimum of each block's space-before range. Only a
        /// strictly larger optimum replaces the current pick, so optima 0, 12 and 12 select the
        /// second block. Input that is empty or all null returns null.
        /// </summary>
        private BlockLevelNode maxOf(BlockLevelNode[] blocks)
        {
            BlockLevelNode maxBlock = null;
            RangeSpecifier maxRange = null;
            // Only include present values
            for (int i = 0; i < blocks.Length; ++i)
            {
                if (blocks[i] != null)
                {
                    SpaceSpecifier temp = new SpaceSpecifier();
                    temp.populateFromSpaceBefore(blocks[i]);
                    if (maxRange == null)
                    {
                        maxRange = temp.getRange();
                        maxBlock = blocks[i];
                    }
                    else
                    {
                        RangeSpecifier currentRange = temp.getRange();
                        if (currentRange.getOptimum() > maxRange.getOptimum())
                        {
                            maxRange = currentRange;
                            maxBlock = blocks[i];
                        }
                    }
                }
            }
            return maxBlock;
        }

        /// <summary>
        /// return the block in the GenericList with the max
        /// space before on it.
        /// </summary>
        private BlockLevelNode maxOf(GenericList blocks)
        {
            // Copies the list into an array in enumeration order, so the array overload decides
            // and its first-wins tie rule is kept.
            BlockLevelNode[] arr = new BlockLevelNode[blocks.size()];
            int i = 0;
            foreach (BlockLevelNode rab in blocks)
            {
                arr[i++] = rab;
            }

            return maxOf(arr);
        }

        /// <summary>
        /// Reassigns each column's left edge so that the first column ends up rightmost, starting
        /// from the first slot not taken by a missing column. For example, with 3 region columns of
        /// width 100 and 2 children, lost_columns is 1, the last child gets 100 and the first child
        /// gets 200. A null region or a null or empty list leaves positions as they were.
        /// </summary>
        public void reverseColumnsforRTL(RenderingContext rc, FORegion region)
        {
            if (region == null)
            {
                return;
            }

            if (m_children == null)
            {
                return;
            }

            if (m_children.empty())
            {
                return;
            }

            int column_count = region.getColumnCount();
            int col_width = region.getColumnWidthIncludingGap();


            int lost_columns = (column_count - m_children.size());


            // Let's reposition the NRA columns from right to left. Note that the NRAs will stack from the right in the order that they occur going from left to right

            int currentColumn = lost_columns * col_width;

            foreach (NormalFlowReferenceArea area in m_children.reversed())
            {
                area.allocation_offset_left_edge = currentColumn;
                currentColumn += col_width;
            }
        }

        /// <summary>
        /// Both layout hooks are empty: no partial solutions are added, and splitImpl returns null.
        /// </summary>
        public override void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, Solution sol, GetAreaContext context, int current_column_number)
        {
        }
        public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, FORegion region, Solution best, GenericList regionUnpositionedBlocks, int current_column_number)
        {
            return null;
        }

        /// <summary>
        /// Walks the columns in order, taking each column's bottom as its last child's top plus
        /// height and keeping the smallest bottom seen so far. It returns true as soon as a
        /// column's bottom exceeds that value. Bottoms 300, 200, 250 give maxY 300 then 200, and
        /// 250 &gt; 200 returns true; bottoms 300, 300, 100 give false. An empty column counts as
        /// bottom 0.
        /// </summary>
        public override bool getColumnsAreUnbalanced()
        {
            if (empty())
            {
                return false;
            }

            int maxY = 0;
            foreach (NormalFlowReferenceArea nraChild in this.m_children)
            {
                int maxYForChild = 0;

                if (!nraChild.empty())
                {
                    ObjectWithAttributes lastStuckChild = nraChild.last();
                    if (lastStuckChild != null)
                    {
                        maxYForChild = lastStuckChild.allocation_offset_top_edge + lastStuckChild.allocation_block_progression_dimension;
                    }
                }

                if (ReferenceEquals(nraChild, this.m_children.first()))
                {
                    maxY = maxYForChild;
                    continue;
                }

                if ((maxYForChild) > (maxY))
                {
                    return true;
                }
                else
                {
                    maxY = Math.Min(maxY, maxYForChild);
                }
            }

            return false;
        }
    }
}
