/*
 * Lays out the region's top-level blocks into its block-progression space, excluding footnote
 * space, and collects the blocks that do not fit into an overflow list. The code then moves blocks
 * between the two lists so that keep-with-next and keep-with-previous within-page conditions hold.
 * layout runs the layout pass first, then the keep pass when an overflow list is supplied, then
 * optional overflow logging. The keep pass changes the region's top-level block list and the
 * overflow list in place. It moves blocks from the end of the first to the front of the second,
 * then recomputes traits of the block left last.
 */
using xslfo.logical;
using xslfo.properties;
using xslfo.regions;
using xslfo.renderer;
using xslfo.utils;

using xslfo.collections;
using xslfo.formattingobjects;
using xslfo.interfaces;

namespace xslfo.layout
{
	internal class SingleColumnRegionLayoutManager : AbstractRegionLayoutManager, ILayoutManager
	{
        /// <summary>
        /// Property identifiers passed to hasProperty and get; WithinPageComponent selects the
        /// within-page part of the keep-with-next property value.
        /// </summary>
        private const short KeepWithNextProperty = 139;
        private const short KeepWithPreviousProperty = 141;
        private const int WithinPageComponent = 279;

        public SingleColumnRegionLayoutManager(FORegion region, 
            RenderingContext rc)
            : base(region, rc)
        {
        }

        /// <summary>
        /// overflowBlocks may be null; the keep pass is then skipped, but the null list is still
        /// handed to the overflow logger.
        /// </summary>
        public void layout(XMLContext context, GenericList overflowBlocks)
        {
            layoutFindingOverflow(context, overflowBlocks);
            if (overflowBlocks != null)
            {
                // Must follow layoutFindingOverflow, because it reads the overflow list that pass
                // fills.
                checkForKeepWithNextOrPrevious(overflowBlocks);
            }

            RenderingContext rc = getRC();
            if (rc.getUserAgent().LogOverflow)
            {
                FORegion region = getRegion();
                HyperObjects.checkOverflowAndLog(region, rc, overflowBlocks, region.getTopLevelBlocks());
            }
        }

        public void layoutFindingOverflow(XMLContext context, 
            GenericList overflow
            )
        {
            FORegion region = getRegion();
            int avail = region.getBlockProgressionDimensionExcludingFootnotes();
            // A fresh Spacing per call, so no spacing state carries over between layouts.
            Spacing spacing = new Spacing();
            PositionAndSplitHelper.layoutFindingOverflow(context, 
                overflow, 
                getRC(), 
                region, 
                region, 
                region.getTopLevelBlocks(), 
                avail, 
                spacing);
        }

        /// <summary>
        /// Moved blocks are always inserted at index 0 of overflow, so the document order of the
        /// overflowing content is preserved.
        /// </summary>
        private void checkForKeepWithNextOrPrevious(GenericList overflow)
        {
            // With nothing overflowing, or nothing kept, there is no page boundary to adjust.
            if (overflow.size() == 0) return;

            FORegion region = getRegion();
            GenericList blocks = region.getTopLevelBlocks();
            if (blocks.size() == 0) return;

            FOBlock firstChild = (FOBlock)blocks.last();
            
            // When the last kept block must stay with the next block and is not the only one, it
            // moves to the overflow front. For example, blocks [A,B,C] with C keeping with next
            // become [A,B] and overflow [C,...]. This path returns early, so only the new last
            // block's traits are recalculated, and only when it has a parent.
            if ((blocks.size() > 1) && firstChild.keepWithNextWithinPage())
            {
                overflow.Insert(0, (FOBlock)blocks.RemoveLast());

                ObjectWithAttributes parent = (ObjectWithAttributes)blocks.last();
                if (parent.getParent() != null)
                {
                    parent.calcTraits(parent.getParent().traits_orientation);
                }
                return;
            }

            // Walks down the first-child chain of the first overflowing block, at most 10 levels,
            // looking for a within-page keep-with-previous. It stops at the first level that has
            // one, at a block that is not a container, or when a container has no first child.
            bool respectKeepWithPrevious = false;
            FOBlock child = (FOBlock)overflow.first();
            int count = 0;
            while (child != null && count++ < 10)
            {
                bool hasKeepWithPrevious = false;
                if (child.hasProperty(KeepWithPreviousProperty))
                {
                    Property keepWithPrevProp =
                        child.get(KeepWithPreviousProperty);

                    if (child.keepWithinPage(keepWithPrevProp))
                    {
                        hasKeepWithPrevious = true;
                    }
                }

                if (hasKeepWithPrevious)
                {
                    // An unsplit block, or the leading piece of a split one, requests the keep. A
                    // non-leading piece ends the search without requesting it.
                    if (!child.hasBeenSplit())
                    {
                        respectKeepWithPrevious = true;
                        break;
                    }
                    else
                    {
                        if (!child.isLeadingPart())
                        {
                            break;
                        }
                        else
                        {
                            respectKeepWithPrevious = true;
                            break;
                        }
                    }
                }
                else
                {
                    if (!(child is ABlockWithSubordinateObjects))
                    {
                        break;
                    }

                    ABlockWithSubordinateObjects ablock =
                        (ABlockWithSubordinateObjects)child;
                    child = ablock.getFirstChild();
                }
            }

            // Pulls blocks back from the end of the kept list, at most 10 rounds, so that the
            // overflow head takes preceding content with it.
            if (respectKeepWithPrevious)
            {
                bool done = false;
                int overflowSizeBefore = overflow.size();
                count = 0;
                while (!done && count++ < 10)
                {
                    FOBlock lastChild = (FOBlock)blocks.last();
                    bool moveLastChildToOverflow = false;
                    bool tearOffLastChildFromParentChildren = false;
                    ABlockWithSubordinateObjects ablock = null;

                    // First round, before anything has moved: a leaf moves whole. A container
                    // moves whole if its own keep-with-next within-page value is not auto, it has
                    // one child, or all its children keep with next. Otherwise only its trailing
                    // children are torn off.
                    if (overflowSizeBefore == overflow.size())
                    {
                        if (!(lastChild is ABlockWithSubordinateObjects))
                        {
                            moveLastChildToOverflow = true;
                        }
                        else
                        {
                            ablock =
                                (ABlockWithSubordinateObjects)lastChild;

                            if (!lastChild.get(KeepWithNextProperty).get(WithinPageComponent).isAuto())
                            {
                                moveLastChildToOverflow = true;
                            }
                            else if (ablock.onlyOneChild())
                            {
                                moveLastChildToOverflow = true;
                            }
                            else if (ablock.allChildrenHaveKeepWithNext())
                            {
                                moveLastChildToOverflow = true;
                            }
                            else
                            {
                                tearOffLastChildFromParentChildren = true;
                            }
                        }
                    }
                    else
                    {
                        if (!(lastChild is ABlockWithSubordinateObjects))
                        {
                            if (lastChild.keepWithNextWithinPage())
                            {
                                moveLastChildToOverflow = true;
                            }
                            else
                            {
                                done = true;
                            }
                        }
                        else
                        {
                            ablock =
                                (ABlockWithSubordinateObjects)lastChild;

                            if (lastChild.keepWithNextWithinPage())
                            {
                                moveLastChildToOverflow = true;
                            }
                            else if (ablock.allChildrenHaveKeepWithNext())
                            {
                                moveLastChildToOverflow = true;
                            }
                            else
                            {
                                FOBlock sub = ablock.getLastChild();

                                if (sub == null)
                                {
                                    done = true;
                                }
                                else if (sub.keepWithNextWithinPage())
                                {
                                    tearOffLastChildFromParentChildren = true;
                                }
                                else
                                {
                                    done = true;
                                }
                            }
                        }
                    }

                    if (tearOffLastChildFromParentChildren)
                    {
                        // Tearing off needs the container found above; without it the loop ends.
                        if (ablock == null) break;

                        // The torn-off piece leads the overflow and ends the loop, leaving the
                        // container's remaining children in place.
                        FOBlock tear = ablock.tearOffLastChildren();
                        overflow.Insert(0, tear);

                        done = true;
                    }
                    else if (moveLastChildToOverflow)
                    {
                        // The last remaining block is never moved, so the region keeps at least
                        // one block.
                        if (blocks.size() == 1) done = true;
                        else
                        {
                            overflow.Insert(0, (FOBlock)blocks.RemoveLast());
                        }
                    }
                    else
                    {
                        done = true;
                    }

                    // Once fewer than two blocks remain, further moves would empty the region, so
                    // the loop stops.
                    if (!done && blocks.size() < 2) done = true;
                }
            }

            RenderingContext rc = getRC();

            // Recomputes traits of the block now last, using its parent's orientation; tables also
            // collapse their borders again. Blocks without a parent are left untouched.
            if (blocks.size() > 0)
            {
                FOBlock lastblock = (FOBlock)blocks.last();
                ObjectWithAttributes parent = lastblock.getParent();
                if (parent != null)
                {
                    lastblock.calculateTraitsRecursively(rc, parent.traits_orientation);

                    if (lastblock is FOTable)
                    {
                        FOTable table = (FOTable)lastblock;
                        table.collapseBorders(rc);
                    }
                }
            }
        }
	}
}
