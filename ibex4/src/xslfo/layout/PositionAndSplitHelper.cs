using xslfo.collections;
using xslfo.constants;
using xslfo.formattingobjects;
using xslfo.logical;
using xslfo.regions;
using xslfo.renderer;
using xslfo.utils;
using xslfo.utils.helpers;
using System;
using torbera.logging;

namespace xslfo.layout
{
    /// <summary>
    /// Splits a run of blocks at the region's block-progression limit. It puts what fits in blocks,
    /// plus a split part of the first block that does not fit, and sends the rest to overflow.
    /// </summary>
    internal class PositionAndSplitHelper
    {
        public static void layoutFindingOverflow(XMLContext context, GenericList overflow, RenderingContext rc, FORegion region, ObjectWithAttributes container, GenericList blocks, int availableInBlockProgressionDimension, Spacing spacing)
        {
            eReferenceOrientation referenceOrientation = region.traits_orientation;
            // With no blocks, the method returns and overflow is left untouched.
            if (blocks.Count == 0)
            {
                return;
            }
            // The caller's list becomes the output. overflowTmp holds everything not yet
            // committed, in its original order.
            GenericList overflowTmp = new GenericList(blocks);
            blocks.Clear();
            FOBlock previous = null;
            int y = 0;
            bool isPageBreakPending = false;
            FOBlock lastBlockThatWouldntFit = null;
            bool haveEncounteredForcedPageBreak = false;
            int ret = 0;
            int i = 0;
            // Only the first block examined is treated as the first child of the reference area;
            // the flag is cleared after every block.
            spacing.isFirstChildOfReferenceArea = true;
            spacing.stackLevel = 1;
            PositioningContext pc = new PositioningContext(rc, region.getFootnoteRegion());
            FOBlock tmpFOBlock;
            while (!haveEncounteredForcedPageBreak && i < overflowTmp.Count)
            {
                tmpFOBlock = (FOBlock)overflowTmp[i];
                bool forcedPageBreak = false;
                if (tmpFOBlock.isAbsolutelyPositioned())
                {
                    AbstractRegionLayoutManager.positionChildBlock(pc, region.traits_orientation, region, container, tmpFOBlock, y, 1);
                    tmpFOBlock.positionChildBlocks(pc, region, tmpFOBlock.blockProgressionDimensionLimit(), tmpFOBlock.discardOverflow(pc.rc), new Spacing());
                    // Absolutely positioned blocks never advance y. At the head of the queue such
                    // a block is committed at once; otherwise it stays pending and is moved later
                    // with the held blocks before it.
                    if (i > 0)
                    {
                        i++;
                    }
                    else
                    {
                        blocks.Add(tmpFOBlock);
                        overflowTmp.RemoveAt(i);
                    }
                    spacing.isFirstChildOfReferenceArea = false;
                    continue;
                }
                ePageBreak pagebreak = tmpFOBlock.getPageBreakBefore();
                // A value of "page" here lets this block be placed and then ends the loop, without
                // splitting anything.
                forcedPageBreak = ("page").Equals(tmpFOBlock.get(137).getString(tmpFOBlock));

                // A break-before is honoured only once something has been placed. A block at the
                // top of the region therefore never produces an empty region.
                if (PageBreakHelper.causesBreak(pagebreak) && y > 0)
                {
                    haveEncounteredForcedPageBreak = true;
                    if (!isPageBreakPending)
                    {
                        isPageBreakPending = false;
                    }
                    if (context != null)
                    {
                        context.lastPageBreak = pagebreak;
                    }
                }
                if (!haveEncounteredForcedPageBreak)
                {
                    spacing.update(previous, tmpFOBlock);
                    ret = spacing.resolvedSpace;
                    tmpFOBlock.area_resolvedSpaceBefore = ret;
                    AbstractRegionLayoutManager.positionChildBlock(pc, region.traits_orientation, region, container, tmpFOBlock, y, 1);
                    int blockProgressionDimensionLimit = tmpFOBlock.blockProgressionDimensionLimit();
                    bool discardOverflow = tmpFOBlock.discardOverflow(pc.rc);
                    Spacing combinedSpacing = spacing.spawnChild(tmpFOBlock);
                    // The clone is taken before the first pass changes combinedSpacing, so the
                    // second pass starts from the same spacing state.
                    Spacing combinedSpacingClone = (Spacing)combinedSpacing.Clone();
                    tmpFOBlock.positionChildBlocks(pc, region, blockProgressionDimensionLimit, discardOverflow, combinedSpacing);
                    spacing.absorbSpaceAfterFromLastChild(rc, combinedSpacing, tmpFOBlock);
                    // Blocks at 180 or 270 are positioned a second time (pass 2), once their
                    // extent from the first pass is known.
                    if (tmpFOBlock.traits_orientation == eReferenceOrientation.one_eighty ||
                        tmpFOBlock.traits_orientation == eReferenceOrientation.two_seventy)
                    {
                        // The content extent is derived when the first pass left it at zero, e.g.
                        // a BPD of 1000 with 40 of borders and padding gives 960.
                        if (tmpFOBlock.area_content_blockProgressionDimension == 0 &&
                            (tmpFOBlock.area_blockProgressionDimension > 0))
                        {
                            tmpFOBlock.area_content_blockProgressionDimension =
                                tmpFOBlock.area_blockProgressionDimension - tmpFOBlock.amountOfBlockPDBordersAndPadding();
                        }
                        AbstractRegionLayoutManager.positionChildBlock(pc, region.traits_orientation, region,
                                                                        region, tmpFOBlock, y, 2);
                        tmpFOBlock.positionChildBlocks(pc, region, blockProgressionDimensionLimit,
                                                        discardOverflow, combinedSpacingClone);
                    }
                    int dim = 0;
                    // When the block is perpendicular to the region, its inline extent runs along
                    // the region's block-progression axis, so its IPD is what it uses up.
                    if (OrientationHelper.areParallel(referenceOrientation,
                                                      tmpFOBlock.traits_orientation))
                    {
                        dim = tmpFOBlock.area_blockProgressionDimension;
                    }
                    else
                    {
                        tmpFOBlock.recalcOwnBPD(rc);
                        dim = tmpFOBlock.area_inlineProgressionDimension;
                    }
                    int mps = availableInBlockProgressionDimension - y;

                    // When even the space before the block does not fit, the loop stops with
                    // nothing pending, so no split happens and the rest goes to overflow.
                    if (ret > mps)
                    {
                        haveEncounteredForcedPageBreak = true;
                        isPageBreakPending = false;
                    }
                    else if (ret + dim <= mps)
                    {
                        // A block that fits but contains page breaks is treated like one that does
                        // not fit, so that getArea splits it below.
                        if (tmpFOBlock.containsChildrenWithPageBreaks(y == 0))
                        {
                            haveEncounteredForcedPageBreak = true;
                            lastBlockThatWouldntFit = tmpFOBlock;
                            isPageBreakPending = true;
                        }
                        else if (!tmpFOBlock.isAbsolutelyPositioned())
                        {
                            // The block is committed together with every held block before it when
                            // it is at the top, has no keep-with-next, or the region is limited.
                            // Otherwise it is held (i++) so that a keep-with-next chain moves as
                            // one unit.
                            bool stop = false;
                            if (y == 0)
                            {
                                stop = true;
                            }
                            else if (!tmpFOBlock.keepWithNextWithinPage())
                            {
                                stop = true;
                            }
                            else if (region.isLimited())
                            {
                                stop = true;
                            }
                            if (stop)
                            {
                                while (i > 0)
                                {
                                    blocks.Add(overflowTmp.RemoveFirst());
                                    i--;
                                }
                                blocks.Add(overflowTmp.RemoveFirst());
                            }
                            else
                            {
                                i++;
                            }
                            // y advances for held blocks too, so later blocks are measured against
                            // the space the chain already uses.
                            y += ret;
                            y += dim;
                            previous = tmpFOBlock;
                        }
                    }
                    else if (region.isLimited())
                    {
                        // "auto" and any unrecognised value keep the user agent default; "visible"
                        // retains the content without a warning; "hidden" and "scroll" discard it.
                        region.get(145);
                        bool overflowIsVisible = rc.getUserAgent().OverflowIsVisible;
                        bool isVisible = false;
                        string overflow = region.get(145).getString(region);
                        if (("auto").Equals(overflow))
                        {
                            overflowIsVisible = rc.getUserAgent().OverflowIsVisible;
                        }
                        else if (("visible").Equals(overflow))
                        {
                            isVisible = true;
                            overflowIsVisible = true;
                        }
                        else if (("hidden").Equals(overflow))
                        {
                            overflowIsVisible = false;
                        }
                        else if (("scroll").Equals(overflow))
                        {
                            overflowIsVisible = false;
                        }
                        if (overflowIsVisible)
                        {
                            blocks.Add(overflowTmp.RemoveFirst());

                            y += ret;
                            y += tmpFOBlock.area_blockProgressionDimension;
                            previous = tmpFOBlock;
                            if (!isVisible)
                            {
                                Logger.getLogger().warning(
                                    "content overflow in region '" + region.getName() +
                                    "', content will be visible, set overflow='hidden' on region to discard content");
                            }
                        }
                        else
                        {
                            Logger.getLogger().warning("content overflow in region '" + region.getName() +
                                                   "', content will be discarded, set overflow='visible' on region to retain content");
                            // Discarding is handled like a failed fit: the block goes to the split
                            // logic below.
                            haveEncounteredForcedPageBreak = true;
                            lastBlockThatWouldntFit = tmpFOBlock;
                            isPageBreakPending = true;
                        }
                    }
                    else
                    {
                        haveEncounteredForcedPageBreak = true;
                        lastBlockThatWouldntFit = tmpFOBlock;
                        isPageBreakPending = true;
                    }
                }
                // A break that comes from this block after it was placed stops the loop without
                // marking anything for splitting.
                if (forcedPageBreak)
                {
                    if (!haveEncounteredForcedPageBreak)
                    {
                        isPageBreakPending = false;
                    }
                    haveEncounteredForcedPageBreak = true;
                }
                spacing.isFirstChildOfReferenceArea = false;
            }
            FOBlock partialArea = null;
            // Nothing failed to fit, so every block still queued goes to overflow, including held
            // keep-with-next blocks that were never committed. If overflow is null, they are
            // dropped.
            if (!isPageBreakPending)
            {
                // next few lines mean we haven't failed to fit any individual
                // elements in let's add the rest to overflow then and return
                if (overflow != null && overflowTmp.Count > 0)
                {
                    overflow.AddRange(overflowTmp);
                    return;
                }
            }
            else
            {
                int newmps = availableInBlockProgressionDimension - y;

                GetAreaContext context2 = new GetAreaContext();
                context2.mps = newmps;
                context2.atTopOfPage = (y == 0);
                context2.rc = rc;

                // getArea gets only the space left below y. A null result at the top of the region
                // means the block cannot fit even on an empty region. It is removed, because
                // otherwise it would head the next region with the same room and fail again.
                partialArea = lastBlockThatWouldntFit.getArea(context2);
                if (partialArea == null && context2.atTopOfPage)
                {
                    // we can't split the top block on the page because there's not enough room (it can't split)
                    // so we can't just leave it on the overflow but rather must discard it
                    // so we remove it from the queue
                    Logger.getLogger().info("failed to split block across page break, block id is " + lastBlockThatWouldntFit.getId());
                    overflowTmp.RemoveFirst();
                }
                if (partialArea != null)
                {
                    partialArea.moveContentWhichNeedsMovingAfterSplit(pc, region);

                    // Held blocks are committed before the partial area, which keeps the document
                    // order.
                    while (i > 0)
                    {
                        blocks.Add(overflowTmp.RemoveFirst());
                        i--;
                    }
                    blocks.Add(partialArea);
                }

                if (overflow != null)
                {
                    // Everything left in overflowTmp moves to overflow in its original order.
                    while (overflowTmp.Count > 0)
                    {
                        overflow.Add(overflowTmp.RemoveFirst());
                    }
                }
            }
        } // layoutFindingOverflow
    }
}
