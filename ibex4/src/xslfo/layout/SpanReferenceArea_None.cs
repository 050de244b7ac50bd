/*
 * Flows a span's child blocks into the columns of a multi-column region, one column after another.
 * It splits blocks at column ends and honours keep-with-next and column-break requests.
 * formatAndSplit fills each column up to the remaining space, records every placed block's column
 * number, and hands blocks that do not fit to the overflow list. When everything fits, it may call
 * rearrangeExistingBlocks, which calls rearrange repeatedly with growing target heights to even
 * out column depths. recalcOwnBPDAfterLockCheck, the first/last block queries and
 * reverseColumnsforRTL read _colCount and those column numbers, so they belong after a format
 * pass.
 */
namespace xslfo.layout
{
	using GenericList = xslfo.collections.GenericList;
	using FOBlock = xslfo.formattingobjects.FOBlock;
	using FORegion = xslfo.regions.FORegion;
	using ACompositeChild = xslfo.interfaces.ACompositeChild;
	using AnObjectWhichDoesNotCreateAreas = xslfo.interfaces.AnObjectWhichDoesNotCreateAreas;
	using eReferenceOrientation = xslfo.constants.eReferenceOrientation;
	using KWNResult = xslfo.utils.KWNResult;
	using SpaceSpecifier = xslfo.utils.SpaceSpecifier;
	using RangeSpecifier = xslfo.utils.RangeSpecifier;
	using GetAreaContext = xslfo.utils.GetAreaContext;
	using MultiColumnRegion = xslfo.regions.MultiColumnRegion;
	using SubRegion = xslfo.regions.SubRegion;
	using eSlice = xslfo.constants.eSlice;
	using ContainsChildrenWithColumnBreaksVisitor = xslfo.visitors.ContainsChildrenWithColumnBreaksVisitor;

	internal class SpanReferenceArea_None : SpanReferenceArea, AnObjectWhichDoesNotCreateAreas
	{
		/// <summary>
		/// Number of columns in the region, set at the start of each formatAndSplit. The height,
		/// first/last block and RTL methods size their arrays with it, so they use the count from
		/// the last format pass.
		/// </summary>
		private int _colCount;

		public SpanReferenceArea_None(xslfo.renderer.RenderingContext rc) : base(rc)
		{
		}

		/// <summary>
		/// Positions the block's children with no height limit and returns the extent the block
		/// takes along the span's block direction. With parallel orientations that is its
		/// block-progression dimension. Otherwise the block is turned across the column, so its
		/// inline-progression dimension is what uses column height.
		/// </summary>
		private int positionBlockAndCalcHeight(PositioningContext pc, SubRegion sr, FOBlock block, eReferenceOrientation orientation)
		{
			int numPositions = 1;
			// Blocks turned by 180 or 270 degrees get a second positioning pass. The block's own
			// dimension is recomputed after each pass.
			if (block.traits_orientation == eReferenceOrientation.one_eighty || block.traits_orientation == eReferenceOrientation.two_seventy)
			{
				numPositions = 2;
			}
			for (int pos = 0; pos < numPositions; pos++)
			{
				block.positionChildBlocks(pc, sr, int.MaxValue, block.discardOverflow(pc.rc), new Spacing());
				if (numPositions == 2)
				{
					block.recalcOwnBPD(pc.rc);
					// If recomputing left the content dimension at zero while the outer dimension
					// is positive, the content part is derived by taking off borders and padding;
					// for example, outer 50 with 10 of borders and padding gives 40.
					if (block.area_content_blockProgressionDimension == 0 && block.area_blockProgressionDimension > 0)
					{
						block.area_content_blockProgressionDimension = block.area_blockProgressionDimension - block.amountOfBlockPDBordersAndPadding();
					}
				}
			}
			int height = 0;
			if (xslfo.utils.OrientationHelper.areParallel(orientation, block.traits_orientation))
			{
				height = block.area_blockProgressionDimension;
			}
			else
			{
				// The block's own dimension is refreshed before its inline extent is read.
				block.recalcOwnBPD(pc.rc);
				height = block.area_inlineProgressionDimension;
            }
			return height;
		}

		/// <summary>
		/// Moves blocks at the end of column fromColNo back to the front of candidates, so they are
		/// placed again together with the block that follows them. Each block taken from the end is
		/// pushed to the front, so they keep their column order.
		/// </summary>
		private void returnKwnBlocksInColumToCandidates(GenericList candidates, GenericList[] aBlocksInColumn, FOBlock[] previousBlockInColumn, int fromColNo)
		{
			// Deal with children taken by the previous column
			bool hasNoBlocksWithKwn = true;
			// hasNoBlocksWithKwn ends true only when the column is empty or every block in it asks
			// for column or page keep-with-next. One block with neither makes it false.
			foreach (FOBlock block in aBlocksInColumn[fromColNo])
			{
				KWNResult kwnResult = block.getKeepWithNext();

				// Column trumps page for keep with next
				if (!kwnResult.column && !kwnResult.page)
				{
					hasNoBlocksWithKwn = false;
					break;
				}
			}

			// When the column holds only keep-with-next blocks, it is emptied back into candidates
			// only if the containing region has top-level blocks; otherwise the blocks stay where
			// they are.
			if (hasNoBlocksWithKwn)
			{
				bool spanAllFound = false;
				FORegion preReg = getContainingRegion();
				if (preReg != null)
				{
					GenericList spanAllList = preReg.getTopLevelBlocks();
					if (spanAllList != null && !spanAllList.empty())
					{
						spanAllFound = true;
					}
				}

				if (spanAllFound)
				{
					while (aBlocksInColumn[fromColNo].size() > 0)
					{
						FOBlock block = (FOBlock)aBlocksInColumn[fromColNo].last();
						candidates.push_front(block);
						aBlocksInColumn[fromColNo].RemoveLast();
					}
				}
			}

			// Example: a column holding A (no keep), B (keep with column) and C (keep with page)
			// returns C and then B. Candidates then start B, C, and the column keeps only A.
			if (!hasNoBlocksWithKwn)
			{
				while (aBlocksInColumn[fromColNo].size() > 0)
				{
					FOBlock block = (FOBlock)aBlocksInColumn[fromColNo].last();

					// Column trumps page for keep with next
					KWNResult kwnResult = block.getKeepWithNext();
					if (kwnResult.column || kwnResult.page)
					{
						candidates.push_front(block);
						aBlocksInColumn[fromColNo].RemoveLast();
					}
					else
					{
						// The block that stays becomes the previous block of the column, so space
						// before the next block placed here resolves against it.
						previousBlockInColumn[fromColNo] = block;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Refills colCount empty columns from unpinned in order, aiming at colHeight per column;
		/// colCount is the length of previousBlockInColumn. It updates previousBlockInColumn and
		/// cumulativeBlockProgressionDimension in place and returns the new column lists. A block
		/// that does not fit is split with getArea: its fitting part ends the current column and
		/// the rest opens the next one. The last column takes whatever is left, even past
		/// colHeight.
		/// </summary>
		private GenericList[] rearrange(xslfo.renderer.RenderingContext rc, GenericList unpinned, FOBlock[] previousBlockInColumn, int colHeight, int startY, int[] cumulativeBlockProgressionDimension)
		{
			int colCount = previousBlockInColumn.Length;
			GenericList[] columns = new GenericList[colCount];

			for (int i = 0; i < colCount; i++)
			{
				columns[i] = new GenericList();
			}

			// One Spacing serves all columns. Each update is given the previous block of the
			// current column, so space before resolves within that column.
			Spacing spacing = new Spacing();
			spacing.isFirstChildOfReferenceArea = true;
			spacing.stackLevel = 1;
			spacing.multiColumn = true;

			int currentColIndex = 0;
			int remainingColHeight = colHeight;
			foreach (FOBlock block in unpinned)
			{
				spacing.update(previousBlockInColumn[currentColIndex], block);
				int resolvedSpace = spacing.resolvedSpace;
				block.area_resolvedSpaceBefore = resolvedSpace;

				// The else branch is reached only when a later column exists, so its
				// currentColIndex++ stays in range.
				if (remainingColHeight >= (block.area_resolvedSpaceBefore + block.getBlockProgressionDimension()) || ((currentColIndex + 1) == colCount))
				{
					// Add block to current column; it will be over-height but working on the basis
					// that it is better to see at least something than nothing.
					columns[currentColIndex].Add(block);
					// Absolutely positioned blocks go into the column but take no height and do
					// not become the previous block for spacing.
					if (!block.isAbsolutelyPositioned())
					{
						// area_y runs downward from startY, below everything already in the column
						// and the block's space before; for example, startY 1000 with 300 used and
						// 12 before gives 1000 - 300 - 12 = 688.
						block.area_y = startY - cumulativeBlockProgressionDimension[currentColIndex] - block.area_resolvedSpaceBefore;
						int bpd = block.area_blockProgressionDimension + block.area_resolvedSpaceBefore + block.area_resolvedSpaceAfter;

						// Update the space required in the current column
						cumulativeBlockProgressionDimension[currentColIndex] += bpd;
						remainingColHeight -= bpd;
						previousBlockInColumn[currentColIndex] = block;
					}
				}
				else
				{
                    // mps is the height left in this column. getArea returns the part of the block
                    // that fits, or null. The block then holds the remainder, which is why its
                    // dimension is recalculated right after.
                    GetAreaContext gac = new GetAreaContext();
					gac.mps = remainingColHeight;
					// atTopOfPage is true when nothing has yet been counted in this column.
					gac.atTopOfPage = (cumulativeBlockProgressionDimension[currentColIndex] == 0);
					gac.rc = rc;
					gac.multiColumn = true;
					gac.inColumnRearrange = true;

					// Split the block to fit remaining height
					FOBlock currentCol = block.getArea(gac);
					block.recalcOwnBPD(rc);

					if (currentCol != null)
					{
						currentCol.recalcOwnBPD(rc);

						if (!currentCol.isAbsolutelyPositioned())
						{
							// Update the space required in the current column
							currentCol.area_y = startY - cumulativeBlockProgressionDimension[currentColIndex] - currentCol.area_resolvedSpaceBefore;
							int bpd = currentCol.area_blockProgressionDimension + currentCol.area_resolvedSpaceBefore + currentCol.area_resolvedSpaceAfter;
							cumulativeBlockProgressionDimension[currentColIndex] += bpd;

							previousBlockInColumn[currentColIndex] = currentCol;
						}
						// The fitting part is added even when absolutely positioned; only its
						// height bookkeeping is skipped.
						columns[currentColIndex].Add(currentCol);
					}
					// Move on to the next column for the second half of the block
					currentColIndex++;

					// Space before the remainder is resolved again against whatever is recorded as
					// the previous block of the next column.
					spacing.update(previousBlockInColumn[currentColIndex], block);
					resolvedSpace = spacing.resolvedSpace;
					block.area_resolvedSpaceBefore = resolvedSpace;

					// Always add to the next column
					columns[currentColIndex].Add(block);
					if (!block.isAbsolutelyPositioned())
					{
						previousBlockInColumn[currentColIndex] = block;
						block.area_y = startY - cumulativeBlockProgressionDimension[currentColIndex] - block.area_resolvedSpaceBefore;

						int bpd = block.area_blockProgressionDimension + block.area_resolvedSpaceBefore + block.area_resolvedSpaceAfter;
						cumulativeBlockProgressionDimension[currentColIndex] += bpd;
						// The new column's budget is the full colHeight less the remainder's
						// height; for example, colHeight 300 and a 120 remainder leave 180.
						remainingColHeight = colHeight;
						remainingColHeight -= bpd;
					}
				}
			}
			return columns;
		}

		/// <summary>
		/// Evens out column depths after everything has fitted. It pools all blocks in column
		/// order, tries a target height of total divided by colCount, and raises the target in 20%
		/// steps until no column is deeper than the one before it or the tries run out. The chosen
		/// layout is then positioned for real and written back into aBlocksInColumn. Every entry of
		/// cumulativeBlockProgressionDimension ends at the deepest column's depth.
		/// </summary>
		private void rearrangeExistingBlocks(PositioningContext pc, MultiColumnRegion region, GenericList[] aBlocksInColumn, int[] cumulativeBlockProgressionDimension)
		{
			int colCount = aBlocksInColumn.Length;

			// Get the blocks into one list and keep tally of the total height
			GenericList blocksInSpan = new GenericList();
			int totalBlockProgressionDimension = 0;
			int j = 0;
			foreach (GenericList blocksInCol in aBlocksInColumn)
			{
				foreach (FOBlock block in blocksInCol)
				{
					// The total counts each block's dimension plus its space before and after.
					totalBlockProgressionDimension += block.getBlockProgressionDimension();
					totalBlockProgressionDimension += block.area_resolvedSpaceBefore;
					totalBlockProgressionDimension += block.area_resolvedSpaceAfter;

					blocksInSpan.Add(block);
				}
				j++;
            }

			// Clean out the columns and reset block progression below for heiht
			j = 0;
			for (; j < colCount; j++)
			{
				GenericList column = aBlocksInColumn[j];
				column.Clear();
				cumulativeBlockProgressionDimension[j] = 0;
			}

			FOBlock[] previousBlockInEachColumn = new FOBlock[aBlocksInColumn.Length];

			// Integer division: 900 across 3 columns gives 300, and 1000 across 3 gives 333.
			int colHeight = totalBlockProgressionDimension / colCount;
			int startY = area_y;
			int modificationIterations = 0;
			// The user agent's limit is raised to 1 if lower. The loop therefore runs at least
			// once and newColumns is set before it is used below.
			int maxiterations = System.Math.Max(1, pc.rc.getUserAgent().MaxSpanRearrangeIterations);
			bool needToIncreaseHeight = true;

			float heightMultipier = 1.0f;
			GenericList[] newColumns = null;
			while (needToIncreaseHeight && modificationIterations < maxiterations)
			{
				modificationIterations++;

				// Store previous state away in case we need to restore it
				FOBlock[] previousBlockInEachColumnCopy = new FOBlock[previousBlockInEachColumn.Length];
				System.Array.Copy(previousBlockInEachColumn, 0, previousBlockInEachColumnCopy, 0, previousBlockInEachColumn.Length);

				int[] cumulativeBlockProgressionDimensionCopy = new int[cumulativeBlockProgressionDimension.Length];
				System.Array.Copy(cumulativeBlockProgressionDimension, 0, cumulativeBlockProgressionDimensionCopy, 0, cumulativeBlockProgressionDimension.Length);

				int currentColHeight = (int)(heightMultipier * colHeight);
				newColumns = rearrange(pc.rc, blocksInSpan, previousBlockInEachColumn, currentColHeight, startY, cumulativeBlockProgressionDimension);

				// Check whether we need to change the colHeight
				bool perfect = true;
				// A layout is accepted only when depths never increase from one column to the
				// next; for example, [300, 300, 250] passes and [280, 300, 200] fails.
				for (j = 1; j < colCount; j++)
				{
					/**
					 * Ensure subsequent columns do not 
					 * exceed the height of the previous column.
					 **/
					if (cumulativeBlockProgressionDimension[j] > cumulativeBlockProgressionDimension[j - 1])
					{
						perfect = false;
						break;
					}
				}
				// Iterate until we get a result we like or we exhaust our amount of available iterations.
				needToIncreaseHeight = !perfect && modificationIterations < maxiterations;

				// Amend column height before trying again.			
				if (needToIncreaseHeight)
				{
					// Targets tried are colHeight times 1.0, 1.2, 1.4 and so on. Once the
					// multiplier passes 1.8, the current result is kept instead of trying again.
					heightMultipier += 0.2f;
					if (heightMultipier > 1.8)
					{
						needToIncreaseHeight = false;

						// Move columns left into empty preceding columns
						for (int k = colCount - 1; k > 0; k--)
						{
							// Scanning from the right shifts content left into empty columns; for
							// example, depths [200, 0, 0, 150] become [200, 150, 0, 0].
							if (cumulativeBlockProgressionDimension[k] > 0 && cumulativeBlockProgressionDimension[k - 1] == 0)
							{
								cumulativeBlockProgressionDimension[k - 1] = cumulativeBlockProgressionDimension[k];
								cumulativeBlockProgressionDimension[k] = 0;
								newColumns[k - 1] = newColumns[k];
								newColumns[k] = new GenericList();
							}
						}
					}
					else
					{
						// Restore the old layout details
						System.Array.Copy(previousBlockInEachColumnCopy, 0, previousBlockInEachColumn, 0, previousBlockInEachColumn.Length);
						System.Array.Copy(cumulativeBlockProgressionDimensionCopy, 0, cumulativeBlockProgressionDimension, 0, cumulativeBlockProgressionDimension.Length);

						// Returned list to blocksInSpan ready for reprocessing
						blocksInSpan.Clear();
						for (int k = 0; k < colCount; k++)
						{
							foreach (FOBlock b in newColumns[k])
							{
								blocksInSpan.Add(b);

								// Reset the height, as we are reprocessing
								b.recalcOwnBPD(pc.rc);
							}
							newColumns[k].Clear();
						}
					}
				}
			}
			// assign our new columns to the layout manager
			j = 0;
			for (; j < colCount; j++)
			{
				// Empty columns are skipped here; the final loop still gives them the shared
				// maximum depth.
				if (newColumns[j].Count > 0)
				{
					// Container for the space calculations
					Spacing columnSpace = new Spacing();
					columnSpace.multiColumn = true;

					// Tracks previous blocks in this column
					FOBlock previousBlockInThisCol = null;
					cumulativeBlockProgressionDimension[j] = 0;

					int totalItems = newColumns[j].size();
					int itemsProcessed = 0;
					// Each block is laid out again at the column's running depth with a fresh
					// column Spacing, so spacing and child positions follow the final column
					// assignment.
					foreach (FOBlock retainableBlock in newColumns[j])
					{
						SubRegion region00 = region.getColumnRegion(pc.rc, region, j, false);

						// Update the space calculator
						columnSpace.update(previousBlockInThisCol, retainableBlock);
						retainableBlock.area_resolvedSpaceBefore = columnSpace.resolvedSpace;

						AbstractRegionLayoutManager.positionChildBlock(pc, region.traits_orientation, region00, this, retainableBlock, cumulativeBlockProgressionDimension[j], 1);

						// Get a space constrained for children
						Spacing childSpace = columnSpace.spawnChild(retainableBlock);
						retainableBlock.positionChildBlocks(pc, region00, retainableBlock.blockProgressionDimensionLimit(),
							retainableBlock.discardOverflow(pc.rc), childSpace);

						// Set the space to be used after this block
						columnSpace.absorbSpaceAfterFromLastChild(pc.rc, childSpace, retainableBlock);

						itemsProcessed++;

						// If the space after is forced then use it until the end
						if (itemsProcessed == totalItems && columnSpace.requestedSpaceAfter > 0)
						{
							if (columnSpace.requestedSpaceAfterForced || columnSpace.requestedSpaceAfterRetain || columnSpace.requestedSpaceAfterPrecedence > 0)
							{
								retainableBlock.area_resolvedSpaceAfter = columnSpace.requestedSpaceAfter;
							}
						}
						cumulativeBlockProgressionDimension[j] += retainableBlock.area_blockProgressionDimension + retainableBlock.area_resolvedSpaceBefore + retainableBlock.area_resolvedSpaceAfter;

						aBlocksInColumn[j].Add(retainableBlock);
						previousBlockInThisCol = retainableBlock;
					}
				}
			}
			// Every column then reports the deepest column's depth; for example, [300, 280, 250]
			// becomes [300, 300, 300].
			int maxDepth = 0;
			for (j = 0; j < colCount; j++)
			{
				maxDepth = System.Math.Max(maxDepth, cumulativeBlockProgressionDimension[j]);
			}
			for (j = 0; j < colCount; j++)
			{
				cumulativeBlockProgressionDimension[j] = maxDepth;
			}
		}

		/// <summary>
		/// Fills the columns in order from the span's children and returns true when some blocks
		/// did not fit. Those blocks are appended to overflowBlocks, and the placed ones are kept
		/// in _children in column order. Each column may use up to _remainingSpace. region must be
		/// a MultiColumnRegion, since it is cast to one below.
		/// </summary>
		public override bool formatAndSplit(PositioningContext pc, FORegion region, int bpdLimit, bool discard, xslfo.layout.Spacing spacing, GenericList overflowBlocks, bool rearrangeForSmallerHeight)
		{
			if (_children.Count == 0)
			{
				return false;
			}
			xslfo.renderer.RenderingContext rc = pc.rc;
			eReferenceOrientation regionOrientation = region.traits_orientation;
			int resultBPD = _remainingSpace;
			bool overflowOccured = false;
			// This is the work queue: its front block is the one being placed, and it is removed
			// only once placed whole. A block moved to the next column, or the remainder of a
			// split, stays at the front for the next pass. Returned keep-with-next blocks are
			// pushed in ahead of it.
			GenericList blocksToPosition = new GenericList(_children);
			_children.Clear();
			int resolvedSpace = 0;

			_colCount = region.getColumnCount();
			int currentColIndex = 0;
			int[] cumulativeBlockProgressionDimension = new int[_colCount];
			FOBlock[] previousBlockInColumn = new FOBlock[_colCount];
			GenericList[] columns = new GenericList[_colCount];
			for (int i = 0; i < _colCount; i++)
			{
				columns[i] = new GenericList();
			}
			spacing.multiColumn = true;
			MultiColumnRegion reg = (MultiColumnRegion)region;
			// Original block numbers that have already caused a column break. Without this list, a
			// block that starts a new column would advance the column again each time it is
			// retried and would never be placed.
			GenericList originalIdsCovered = new GenericList();
			// Absolutely positioned blocks are added to the current column as they are, without
			// using up any of its height.
			while (currentColIndex < _colCount && !overflowOccured && blocksToPosition.size() > 0)
			{
				FOBlock block = (FOBlock)blocksToPosition.first();
				int nextColIndex = currentColIndex + 1;
				// isMultiProcessCase is true while a later column exists to move into.
				bool isMultiProcessCase = (nextColIndex) < _colCount;
				bool isAbsolutelyPositioned = block.isAbsolutelyPositioned();
				if (isAbsolutelyPositioned == false && overflowOccured == false)
				{
					// Column spans trump page spans as long as there is room in the column
					bool currentBlockStartsNewColumn = false;
					if (block.startsNewColumn())
					{
						currentBlockStartsNewColumn = true;
					}

					// In this case it just means not to start anything new
					bool isTopOfColumn = (cumulativeBlockProgressionDimension[currentColIndex] == 0);
					if (!isTopOfColumn)
					{
						if (block.isLeadingPart())
						{
							// When not at the top of the column, a leading part of a split block
							// also starts a new column if its property read with id 138 is
							// "column".
							string leadingConstraint = block.@get((short)138).getString(block);
							if ("column".Equals(leadingConstraint))
							{
								currentBlockStartsNewColumn = true;
							}
						}
					}
					if (currentBlockStartsNewColumn == true && !originalIdsCovered.containsLong(block.getOriginalBlockNumber()))
					{
						originalIdsCovered.push_back(block.getOriginalBlockNumber());
						// put in next column
						if (isMultiProcessCase == false)
						{
							// we are out of room, can't commit
							overflowOccured = true;
							break;
						}
						else
						{
							// The block stays at the front of the queue, so the next pass places
							// it in the new column, where its number is already covered.
							currentColIndex = nextColIndex;
						}
					}
					else
					{
						spacing.update(previousBlockInColumn[currentColIndex], block);

						resolvedSpace = spacing.resolvedSpace;
						block.area_resolvedSpaceBefore = resolvedSpace;

						// A temporary child, for calculation purposes
						SubRegion colTemp = reg.getColumnRegion(pc.rc, region, currentColIndex, false);

						AbstractRegionLayoutManager.positionChildBlock(pc, region.traits_orientation, colTemp, this, block, cumulativeBlockProgressionDimension[currentColIndex], 1);

						Spacing childSpace = spacing.spawnChild(block);
						block.positionChildBlocks(pc, this, block.blockProgressionDimensionLimit(), block.discardOverflow(pc.rc), childSpace);
						spacing.absorbSpaceAfterFromLastChild(pc.rc, childSpace, block);
						int refBPD = block.blockProgressionDimensionLimit();

						// This positions the children again against the column sub-region with no
						// limit, giving the height the block needs in this column.
						int blockHeight = positionBlockAndCalcHeight(pc, colTemp, block, regionOrientation);
						int remainingSpaceInColumn = resultBPD - cumulativeBlockProgressionDimension[currentColIndex];
						// If even the space before cannot fit, the column is closed. Trailing
						// keep-with-next blocks are pulled back ahead of this block, and the group
						// moves to the next column, or overflows from the last one.
						if (resolvedSpace > remainingSpaceInColumn)
						{
							returnKwnBlocksInColumToCandidates(blocksToPosition, columns, previousBlockInColumn, currentColIndex);
							if (isMultiProcessCase == false)
							{
								overflowOccured = true;
							}
							else
							{
								currentColIndex = nextColIndex;
							}
						}
						else if ((resolvedSpace + blockHeight) <= remainingSpaceInColumn)
						{
							columns[currentColIndex].Add(block);
							previousBlockInColumn[currentColIndex] = block;

							// This is a block which is in no risk of being rearranged out of a column

							cumulativeBlockProgressionDimension[currentColIndex] += block.area_resolvedSpaceBefore;
							cumulativeBlockProgressionDimension[currentColIndex] += blockHeight;
							cumulativeBlockProgressionDimension[currentColIndex] += block.area_resolvedSpaceAfter;

							blocksToPosition.RemoveFirst();

							// A trailing part whose property read with id 137 is "column" closes
							// the column after it; from the last column that counts as an
							// overflow.
							if (block.isTrailingPart())
							{
								string trailingConstraint = block.@get((short)137).getString(block);
								if ("column".Equals(trailingConstraint))
								{
									int nextColMaybe = currentColIndex + 1;
									if (nextColMaybe >= _colCount)
									{
										overflowOccured = true;
									}
									else
									{
										currentColIndex = nextColMaybe;
									}
								}
							}
						}
						else
						{

							/**
							 * Have to try to split it into two
							 * */
							GetAreaContext gac = new GetAreaContext();
							gac.mps = remainingSpaceInColumn;
							gac.atTopOfPage = (cumulativeBlockProgressionDimension[currentColIndex] == 0);
							gac.rc = pc.rc;
							gac.multiColumn = true;

							// No split happens when the block keeps with the column and the column
							// already has content, or keeps with the page in the last column. The
							// block then moves on with its keep-with-next predecessors.
							bool tryToSplitThisBlock = true;
							KWNResult kwnResult = block.getKeepWithNext();
							if (kwnResult.column && !gac.atTopOfPage)
							{
								tryToSplitThisBlock = false;
							}
							else if (kwnResult.page && !isMultiProcessCase)
							{
								tryToSplitThisBlock = false;
							}

							FOBlock currentCol = null;
							if (tryToSplitThisBlock)
							{
								// Read before getArea, so it reflects the block's state before
								// this cut: a part cut from an already split block is a middle
								// part, otherwise a leading part.
								bool hasBeenSplit = block.hasBeenSplit();

								// Check this block will accept being split
								currentCol = block.getArea(gac);
								if (currentCol != null)
								{
									columns[currentColIndex].Add(currentCol);
									previousBlockInColumn[currentColIndex] = currentCol;
									if (hasBeenSplit)
									{
										currentCol.setPart(eSlice.middle);
									}
									else
									{
										currentCol.setPart(eSlice.leading);
									}
									// It doesn't matter whether this part ended up forced or not
									block.setPart(eSlice.trailing);
									cumulativeBlockProgressionDimension[currentColIndex] += currentCol.area_resolvedSpaceBefore;
									cumulativeBlockProgressionDimension[currentColIndex] += currentCol.area_blockProgressionDimension;
									cumulativeBlockProgressionDimension[currentColIndex] += currentCol.area_resolvedSpaceAfter;

									// The rest of the block stays at the front of the queue for
									// the next column. From the last column the loop ends and it
									// goes to the overflow.
									currentColIndex = nextColIndex;
									continue;
								}
							}
							// Reached when splitting was refused or getArea returned null. From
							// the last column, nextColIndex equals _colCount, which ends the loop
							// with the block still queued.
							if ((!tryToSplitThisBlock) || (tryToSplitThisBlock && currentCol == null))
							{
								// The current one didn't work, and there is enough room in the next column
								returnKwnBlocksInColumToCandidates(blocksToPosition, columns, previousBlockInColumn, currentColIndex);
								currentColIndex = nextColIndex;
								continue;
							}
						}
					}
				}
				else
				{
					// Absolutely positioned blocks join the current column without adding to its
					// depth.
					columns[currentColIndex].Add(block);
					blocksToPosition.RemoveFirst();
				}
			}
			// Trailing keep-with-next blocks of the last column can go back into the queue, and so
			// into the overflow, even when every block was placed.
			returnKwnBlocksInColumToCandidates(blocksToPosition, columns, previousBlockInColumn, _colCount - 1);

			if (overflowOccured == false && blocksToPosition.size() == 0)
			{
				/**
				 * This restores the height of the spans across the columns to be equal
				 * */
				if (rearrangeForSmallerHeight)
				{
					GenericList allBlocksInSpan = new GenericList();
					foreach (GenericList column in columns)
					{
						allBlocksInSpan.add_range(column);
					}
					foreach (FOBlock block in allBlocksInSpan)
					{
						// Balancing is skipped when the rendering context has already acted on
						// this page break for any block in the span, or when the visitor finds
						// children with column breaks.
						if (rc.alreadyActedOnThisPageBreak(block))
						{
							rearrangeForSmallerHeight = false;
							break;
						}
					}

                    if (rearrangeForSmallerHeight)
                    {
                        ContainsChildrenWithColumnBreaksVisitor visitor = new ContainsChildrenWithColumnBreaksVisitor();
                        allBlocksInSpan.accept(visitor);
                        if (visitor.getResult())
                        {
                            rearrangeForSmallerHeight = false;
                        }
                        if (rearrangeForSmallerHeight)
                        {
                            rearrangeExistingBlocks(pc, reg, columns, cumulativeBlockProgressionDimension);
                        }
                    }
                }
			}

			// add the remaining blocks to the overflow
			overflowBlocks.add_range(blocksToPosition);

			// _children is rebuilt in column order, and each block records its column number,
			// which the height, first/last block and RTL methods read.
			_children.Clear();
			currentColIndex = 0;
			foreach (GenericList column in columns)
			{
				foreach (FOBlock block in column)
				{
					block.setColumnNumberInRegion(currentColIndex);
					_children.Add(block);
				}
				currentColIndex++;
			}

			if (rc.getUserAgent().LogOverflow)
			{
				HyperObjects.checkOverflowAndLog(region, rc, blocksToPosition, columns);
			}

			return blocksToPosition.size() > 0;
		}

		/// <summary>
		/// The span's height is its deepest column. Each in-range, non-absolutely positioned block
		/// adds its block dimension and space before and after to its column, or its inline
		/// dimension when turned across the span. For example, columns summing to 120, 200 and 90
		/// give 200 before setBlockProgressionDimensionIfSpecified is applied.
		/// </summary>
		public override void recalcOwnBPDAfterLockCheck(xslfo.renderer.RenderingContext rc)
		{
			// With no pre-padding, the lower bound refBPD is zero and the content height equals
			// the outer height.
			int availablePrepadding = 0;

			int refBPD = availablePrepadding;
			area_blockProgressionDimension = refBPD;

			int colCount = _colCount;
			int[] columnBPDs = new int[colCount];
			foreach (ACompositeChild obj in _children)
			{
				if (!obj.isAbsolutelyPositioned() && obj is FOBlock)
				{
					FOBlock block = (FOBlock)obj;
					int colNumber = block.getColumnNumberInRegion();
					if (colNumber >= 0 && colNumber < columnBPDs.Length)
					{
						int blockPD = 0;
						if (xslfo.utils.OrientationHelper.areParallel(this, block))
						{
							blockPD = block.area_blockProgressionDimension + block.area_resolvedSpaceBefore + block.area_resolvedSpaceAfter;
						}
						else
						{
							blockPD = block.area_inlineProgressionDimension;
						}
						columnBPDs[colNumber] += blockPD;
					}
				}
			}

			int maxBPD = 0;

			int j = 0;
			for (; j < colCount; j++)
			{
				maxBPD = System.Math.Max(maxBPD, columnBPDs[j]);
			}

			area_blockProgressionDimension = System.Math.Max(maxBPD, refBPD);

			setBlockProgressionDimensionIfSpecified(rc);

			area_content_blockProgressionDimension = area_blockProgressionDimension - availablePrepadding;
		}

		/// <summary>
		/// Chooses among the first block of each column. When any of them has "retain" for the
		/// property read through ids 84 and 284, only those are considered; among several, maxOf
		/// takes the largest optimum space before.
		/// </summary>
		public override FOBlock getLargestFirstBlockAfterFormatting()
		{
			FOBlock[] firstLineOfEachColumn = new FOBlock[_colCount];
			foreach (FOBlock block in _children)
			{
				// _children is in column order, so the first child seen for a column is its first
				// block.
				int col = block.getColumnNumberInRegion();
				if (col >= 0 && col < firstLineOfEachColumn.Length && firstLineOfEachColumn[col] == null)
				{
					firstLineOfEachColumn[col] = block;
				}
			}

			// Collect all where display align == retain
			GenericList retainables = new GenericList();
			for (int l = 0; l < firstLineOfEachColumn.Length; l++)
			{
				if (firstLineOfEachColumn[l] != null)
				{
					string prop_display_align_value = firstLineOfEachColumn[l].@get((short)84).@get(284).getString(firstLineOfEachColumn[l]);
					if ("retain".Equals(prop_display_align_value))
					{
						retainables.push_back(firstLineOfEachColumn[l]);
					}
				}
			}

			// If there are any retainables, we should a choose from those and not
			// the ones from the other columns
			if (retainables.size() > 0)
			{
				if (retainables.size() == 1)
				{
					return (FOBlock)retainables.first();
				}
				return maxOf(retainables);
			}

			return maxOf(firstLineOfEachColumn);
		}

		/// <summary>
		/// Returns the non-null block with the largest optimum in the range built from its space
		/// before. Ties keep the lower index, and an all-null array gives null. For example,
		/// optimums 6, 12 and 12 choose index 1.
		/// </summary>
		private FOBlock maxOf(FOBlock[] blocks)
		{
			FOBlock chosenBlock = null;
			RangeSpecifier largestSpaceBefore = null;
			for (int l = 0; l < blocks.Length; l++)
			{
				if (blocks[l] != null)
				{
					SpaceSpecifier spaceBefore = new SpaceSpecifier();
					spaceBefore.populateFromSpaceBefore(blocks[l]);

					if (largestSpaceBefore == null)
					{
						largestSpaceBefore = spaceBefore.getRange();
						chosenBlock = blocks[l];
					}
					else
					{
						RangeSpecifier range = spaceBefore.getRange();
						if (range.getOptimum() > largestSpaceBefore.getOptimum())
						{
							largestSpaceBefore = range;
							chosenBlock = blocks[l];
						}
					}
				}
			}
			return chosenBlock;
		}

		private FOBlock maxOf(GenericList blocks)
		{
			// Copies the list into an array so the array overload does the comparison.
			FOBlock[] dimension = new FOBlock[blocks.size()];
			int i = 0;
			foreach (FOBlock block in blocks)
			{
				dimension[i++] = block;
			}
			return maxOf(dimension);
		}

		/// <summary>
		/// Makes the same choice as getLargestFirstBlockAfterFormatting, but over the last block of
		/// each column, reading the property through ids 85 and 284.
		/// </summary>
		public override FOBlock getLargestLastBlockAfterFormatting()
		{
			FOBlock[] lastLineOfEachColumn = new FOBlock[_colCount];
			foreach (FOBlock block in _children)
			{
				int col = block.getColumnNumberInRegion();
				if (col >= 0 && col < lastLineOfEachColumn.Length)
				{
					// Later children overwrite earlier ones, so each entry ends as its column's
					// last block.
					lastLineOfEachColumn[col] = block;
				}
			}

			// Collect all where display align == retain
			GenericList retainables = new GenericList();
			for (int l = 0; l < lastLineOfEachColumn.Length; l++)
			{
				if (lastLineOfEachColumn[l] != null)
				{
					string prop_display_align_value = lastLineOfEachColumn[l].@get((short)85).@get(284).getString(lastLineOfEachColumn[l]);
					if ("retain".Equals(prop_display_align_value))
					{
						retainables.push_back(lastLineOfEachColumn[l]);
					}
				}
			}

			// If there are any retainables, we should a choose from those and not
			// the ones from the other columns
			if (retainables.size() > 0)
			{
				if (retainables.size() == 1)
				{
					return (FOBlock)retainables.first();
				}
				return maxOf(retainables);
			}

			return maxOf(lastLineOfEachColumn);
		}

		/// <summary>
		/// Mirrors the columns for right-to-left layout by shifting each block horizontally into
		/// the column at the opposite end. For example, with columns at x 0, 200 and 400, a
		/// column-0 block moves by +400, a column-2 block by -400, and column 1 stays in place.
		/// </summary>
		public override void reverseColumnsforRTL(xslfo.renderer.RenderingContext rc, FORegion region)
		{
			MultiColumnRegion mcreg = (MultiColumnRegion)region;
			SubRegion[] colRegions = new SubRegion[_colCount];
			for (int col = 0; col < _colCount; col++)
			{
				colRegions[col] = mcreg.getColumnRegion(rc, region, col, false);
			}
			foreach (FOBlock block in _children)
			{
				int column = block.getColumnNumberInRegion();
				if (column >= 0 && column < _colCount)
				{
					int remoteColumn = _colCount - column - 1;
					int xOffset = colRegions[remoteColumn].area_x - colRegions[column].area_x;
					block.offsetObjectAndChildren(xOffset, 0);
				}
			}
		}
	}
}
