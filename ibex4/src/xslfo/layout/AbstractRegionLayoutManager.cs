using System;
using xslfo.logical;
using xslfo.formattingobjects;
using xslfo.logical.properties;
using xslfo.properties;
using xslfo.regions;
using xslfo.collections;
using xslfo.renderer;
using xslfo.layoutmanagers.table;
using xslfo.formattingobjects.markers;
using xslfo.layoutmanagers;
using xslfo.layoutmanagers.tree;
using torbera.logging;
using xslfo.constants;
using xslfo.traits;
using xslfo.utils;
using xslfo.interfaces;

using Exception = System.Exception;

namespace xslfo.layout
{
    class AbstractRegionLayoutManager
    {
        private const short MARGIN_BOTTOM = 81;
        private const short MARGIN_LEFT = 82;
        private const short MARGIN_RIGHT = 83;
        private const short INLINE_PROGRESSION_DIM = 101;
        private const int MAXIMUM = 283;

        private FORegion _region;
        private RenderingContext _rc;

        public AbstractRegionLayoutManager(FORegion region, RenderingContext rc)
        {
            this._rc = rc;
            this._region = region;
        }

        protected FORegion getRegion()
        {
            return this._region;
        }

        protected RenderingContext getRC()
        {
            return this._rc;
        }

        /// <summary>
        /// sometimes having an inline-progression-dimension bigger than the parent container could crash us.
        /// so we now check for it and resize
        /// </summary>
        /// <param name="pc">the positioning context of the block</param>
        /// <param name="ipd">int inline-progression-dimension</param>
        /// <param name="paddingOnBlock">int amount of padding on block</param>
        /// <returns>int inline-progression-dimension</returns>
        private static int checkIPDNotBiggerThanRegion(PositioningContext pc, int ipd, int paddingOnBlock)
        {
            // Without a reference area or region there is nothing to clamp against, so the
            // requested size is kept as it is.
            if (pc.controllingReferenceArea == null)
            {
                return ipd;
            }
            FORegion fReg = pc.controllingReferenceArea.getContainingRegion();
            if (fReg == null)
            {
                return ipd;
            }
            int reference = 0;
            bool inlineProgressionDimension = true;
            // When the block's orientation differs from the region's, the block's inline direction
            // runs along the region's block-progression axis, so that axis becomes the limit.
            if (OrientationHelper.isDifferent(pc.block.traits_orientation, fReg.traits_orientation))
            {
                reference = fReg.area_content_blockProgressionDimension;
                inlineProgressionDimension = false;
            }
            else
            {
                reference = fReg.area_content_inlineProgressionDimension;
            }
            // A zero reference means the region is not measured yet, and clamping against it would
            // collapse the block.
            if (reference == 0)
            {
                return ipd;
            }
            if ((int)(ipd + paddingOnBlock) > reference)
            {
                if (inlineProgressionDimension)
                {
                    Logger.getLogger().warning(pc.block.getBlockDescriptionForErrorMessages() + " at " + pc.block.getXMLLocation() + " specified inline-progression-dimension(" + (ipd / 1000) + "pts) + padding-and-borders(" + (paddingOnBlock / 1000) + "pts) exceeds width of containing region (" + (reference / 1000) + "pts)");
                }
                else
                {
                    Logger.getLogger().warning(pc.block.getBlockDescriptionForErrorMessages() + " at " + pc.block.getXMLLocation() + " specified height (+padding and borders) exceeds height of containing region");

                }
                // The result is clamped so that size plus padding equals the reference. For
                // example, with a reference of 400000, an ipd of 420000 and padding of 20000, the
                // result is 380000.
                return (int)(reference - paddingOnBlock);
            }
            return ipd;
        }

        /// <summary>
        /// position a block on a page
        /// </summary>
        /// <param name="pc">the PositioningContext for this block</param>
        /// <param name="containerOrientation">the orientation of the block's container</param>
        /// <param name="controllingReferenceArea">the area which controls the measurement of the block</param>
        /// <param name="container">the container of the block</param>
        /// <param name="block">the block we are positioning</param>
        /// <param name="cumulativeBlockProgressionDimension">for formatting blocks sequentially (ie for multiple blocks), this is the total block progression dimension so far.</param>
        /// <param name="passNumber">which pass is this for the above case</param>
        public static void positionChildBlock(
                PositioningContext pc,
                eReferenceOrientation containerOrientation,
                ObjectWithAttributes controllingReferenceArea,
                ObjectWithAttributes container,
                FOBlock block,
                int cumulativeBlockProgressionDimension,
                int passNumber
            )
        {
            pc.controllingReferenceArea = controllingReferenceArea;
            pc.container = container;
            pc.block = block;
            pc.startIndentToContentRect = block.getIndentStartEx();
            pc.endIndentToContentRect = block.getIndentEndEx();
            pc.passNumber = passNumber;
            pc.cumulativeBlockProgressionDimension = cumulativeBlockProgressionDimension;
            pc.inlinePD = block.get(INLINE_PROGRESSION_DIM);
            // For a compound inline-progression-dimension, only its maximum component is used for
            // sizing.
            if (pc.inlinePD is ACompoundProperty)
            {
                pc.inlinePD = pc.inlinePD.get(MAXIMUM);
            }
            pc.beforeIndentToContentRect = block.getIndentBefore();
            pc.afterIndentToContentRect = block.getIndentAfter();
            // For right-to-left text, start and end are swapped here so the orientation routines
            // can treat start as the physical left. Border and padding are swapped the same way
            // below.
            if (block.traits_rtl)
            {
                int tmp = pc.startIndentToContentRect;
                pc.startIndentToContentRect = pc.endIndentToContentRect;
                pc.endIndentToContentRect = tmp;
            }
            // Processing before the indents are calculated runs only on the first pass. Later
            // passes of multi-block formatting reuse that result.
            if (pc.passNumber == 1)
            {
                pc.block.processBeforeCalculatingIndents(pc.rc);
            }
            // The top margin is always zero here; the space before is applied instead through
            // area_resolvedSpaceBefore.
            pc.marginTop = 0;
            pc.marginBottom = block.get(MARGIN_BOTTOM).getMps(block);
            pc.marginLeft = block.get(MARGIN_LEFT).getMps(block);
            pc.marginRight = block.get(MARGIN_RIGHT).getMps(block);
            pc.startBorderAndPadding = block.amountOfBorderAndPaddingStartEx();
            pc.endBorderAndPadding = block.amountOfBorderAndPaddingEndEx();
            pc.beforeBorderAndPadding = block.amountOfBorderAndPaddingBefore();
            pc.afterBorderAndPadding = block.amountOfBorderAndPaddingAfter();
            if (block.traits_rtl)
            {
                int tmp = pc.startBorderAndPadding;
                pc.startBorderAndPadding = pc.endBorderAndPadding;
                pc.endBorderAndPadding = tmp;
            }
            // Any orientation other than the four handled here leaves the block unpositioned,
            // apart from absolute placement.
            if (containerOrientation == eReferenceOrientation.zero)
            {
                positionChildBlock000(pc);
            }
            else if (containerOrientation == eReferenceOrientation.ninety)
            {
                positionChildBlock090(pc);
            }
            else if (containerOrientation == eReferenceOrientation.one_eighty)
            {
                positionChildBlock180(pc);
            }
            else if (containerOrientation == eReferenceOrientation.two_seventy)
            {
                positionChildBlock270(pc);
            }
            //[2007-08-31 Fri 16:52] If this block is absolutely positioned then override the above positioning with 
            //                       it's absolute positioning
            if (block.isAbsolutelyPositioned())
            {
                block.placeBlockPositionedByUser(pc, controllingReferenceArea, container);
            }

            //[2008-02-05 Tue 14:06] only ABlockWhichNeedsToKnowThePageItIsOn should have estimated page number set
            if (block is ABlockWhichNeedsToKnowThePageItIsOn)
            {
                LogicalPage page = pc.rc.getCurrentPage();
                if (page != null)
                {
                    // so we check whether the block already is a child block of some other block
                    bool blockIsChildBlock = false;
                    FORegion fReg = block.getContainingRegion();
                    if (fReg != null)
                    {
                        // this is the y value of the containing region
                        int blockLower = fReg.area_y;
                        // we subtract its block progression dimension to get its lower y value
                        if (OrientationHelper.isHorizontal(fReg.traits_orientation))
                        {
                            // The region's lower edge is its y minus its extent along the page's
                            // vertical axis, and which dimension that is depends on the region's
                            // orientation.
                            blockLower -= fReg.area_blockProgressionDimension;
                        }
                        else
                        {
                            blockLower -= fReg.area_inlineProgressionDimension;
                        }
                        // now we check whether the block we are placing is lower down on the page than the 
                        // lower y of the block it is being placed into, if so we don't save this page number
                        // to it because the other block will do that instead. 
                        // e.g. a regular block in an fo:table-cell won't save its estimated page number to the cell, because
                        // the cell will do that later (so we skip this step because we know that's going to happen).  However
                        // block-containers with absolute positioning will have a lower y value that the top level child block
                        // of the cell, so they will have to save their estimated page no.
                        if (block.area_y < blockLower)
                        {
                            blockIsChildBlock = true;
                        }
                    }
                    if (!blockIsChildBlock)
                    {
                        ABlockWhichNeedsToKnowThePageItIsOn needsToKnow = block as ABlockWhichNeedsToKnowThePageItIsOn;
                        needsToKnow.setLogicalPageOnWhichMarkerOccurs(page.getLogicalPageNumber());
                    }
                }
            }

            if (block is IContainFootnotes)
            {
                // [2007-08-01 Wed 11:40] we want to see after the block has been adjusted/moved, is it a candidate for
                // us to get footnotes from it now.  Because of the way we positioned the block above, the block will either
                // be directly under the region, or it will be directly under its ancestor child.
                IContainFootnotes f = (IContainFootnotes)(block as IContainFootnotes);
                f.getFootnotes(pc);
            }
            // [2008-02-22 Fri 18:18] set block progression dimension to be that of the page for side floats, marginal-notes,
            // and what have you.  Reset it to 0 when the cell has finished being layed out so that the block is the size required
            // by the fo:table-cell
            bool blockIsDifferentOrientationToContainer = OrientationHelper.isDifferent(container, block);
            bool blockWritingMode = OrientationHelper.isHorizontal(block);
            // Vertical blocks in a container of a different orientation take the full container
            // length as their block progression dimension. The lock keeps later content from
            // growing it.
            if (blockIsDifferentOrientationToContainer && !blockWritingMode)
            {
                int pageHeight = 0;
                // For a horizontal container, the page height of the rotated block is the
                // container's inline extent, otherwise its block extent.
                if (OrientationHelper.isHorizontal(containerOrientation))
                {
                    pageHeight = container.area_content_inlineProgressionDimension;
                }
                else
                {
                    pageHeight = container.area_content_blockProgressionDimension;
                }
                pc.block.area_blockProgressionDimension = pageHeight;
                // The content size is the full size minus the before and after border-and-padding.
                pc.block.area_content_blockProgressionDimension = pc.block.area_blockProgressionDimension - pc.beforeBorderAndPadding - pc.afterBorderAndPadding;
                pc.block.area_bpdLocked = true; // [2008-02-25 Mon 17:39] lock it against expanding
            }
        }

        private static void positionChildBlock000(PositioningContext pc)
        {
            /* for this orientation we just use area_content_x, area_content_y etc directly */
            int startXToContentRect = pc.startIndentToContentRect;
            int marginToContentRectY = -pc.marginTop;
            /* Set block y to progression dimension in border rect */
            pc.block.area_content_x = pc.controllingReferenceArea.area_content_x + startXToContentRect;
            pc.block.area_y = pc.container.area_content_y + marginToContentRectY;
            // In this orientation y decreases down the page, so the blocks stacked before this one
            // and the resolved space before both move it down.
            pc.block.area_y -= pc.cumulativeBlockProgressionDimension;
            pc.block.area_y -= pc.block.area_resolvedSpaceBefore;
            if (pc.inlinePD.isAuto())
            {
                pc.block.area_content_inlineProgressionDimension = pc.controllingReferenceArea.area_content_inlineProgressionDimension - pc.startIndentToContentRect - pc.endIndentToContentRect;
                pc.block.area_inlineProgressionDimension = pc.block.area_content_inlineProgressionDimension + pc.startBorderAndPadding + pc.endBorderAndPadding;
                // [2008-02-12 Tue 17:13] check that the block isn't bigger than its container and nasty things will happen - this could happen when the 
                // padding on the block is making the ipd bigger than the conainer
                if (OrientationHelper.isHorizontal(pc.block) && pc.container != null && pc.container.area_content_inlineProgressionDimension != 0
                    && pc.block.area_inlineProgressionDimension > pc.container.area_content_inlineProgressionDimension)
                {
                    bool fooB = true;
                    if (pc.block.propertyExistsOrExistsOnSomeParent((short)86, (short)87))
                    {
                        fooB = false;
                    }
                    if (fooB)
                    {
                        // Both the outer and the content size shrink by the same overflow. For
                        // example, with 520000 outer in a 500000 container, both lose 20000.
                        int diff = pc.block.area_inlineProgressionDimension - pc.container.area_content_inlineProgressionDimension;
                        pc.block.area_inlineProgressionDimension -= diff;
                        pc.block.area_content_inlineProgressionDimension -= diff;
                    }
                }
            }
            else
            {
                int max = pc.inlinePD.getMps(pc.block);
                int padd = pc.block.amountOfBordersAndPaddingInline();
                // Vertical blocks are clamped against the region, while horizontal ones keep their
                // explicit size plus padding.
                if (!OrientationHelper.isHorizontal(pc.block))
                {
                    max = checkIPDNotBiggerThanRegion(pc, max, padd);
                }
                pc.block.area_inlineProgressionDimension = max;
                pc.block.area_inlineProgressionDimension += padd;
            }
            /* Set area_x */
            int fromStartXToEndX = -pc.startBorderAndPadding;
            int fromYAxisToTopYBorder = -pc.beforeBorderAndPadding;
            pc.block.area_x = pc.block.area_content_x + fromStartXToEndX; // header and footer markers in other containers are not right, this seems to have fixed it
            pc.block.area_content_y = pc.block.area_y + fromYAxisToTopYBorder;
            // The content width is always recomputed from the outer width, so each branch above
            // only needs to set the outer size correctly.
            pc.block.area_content_inlineProgressionDimension = pc.block.area_inlineProgressionDimension - pc.startBorderAndPadding - pc.endBorderAndPadding;
        }

        private static void positionChildBlock090(PositioningContext pc)
        {
            int startYToContentRect = 0;
            int startXToContentRect = 0;
            // In rotated orientations the before and after indents are reduced to border and
            // padding alone.
            pc.beforeIndentToContentRect = pc.beforeBorderAndPadding;
            pc.afterIndentToContentRect = pc.afterBorderAndPadding;
            startYToContentRect = pc.beforeIndentToContentRect;
            startXToContentRect = -pc.endIndentToContentRect + pc.endBorderAndPadding;
            /* Set block y to progression dimension in border rect */
            pc.block.area_content_x = pc.container.area_content_x + startYToContentRect;
            pc.block.area_y = pc.controllingReferenceArea.area_content_y + startXToContentRect;
            // At 90 degrees the block progression runs along +x, so the accumulated stack and the
            // space before move the block right.
            pc.block.area_content_x += pc.cumulativeBlockProgressionDimension;
            pc.block.area_content_x += pc.block.area_resolvedSpaceBefore;
            int max;
            if (pc.inlinePD.isAuto())
            {
                pc.block.area_content_inlineProgressionDimension = pc.controllingReferenceArea.area_content_inlineProgressionDimension - pc.startIndentToContentRect - pc.endIndentToContentRect;
                pc.block.area_inlineProgressionDimension = pc.block.area_content_inlineProgressionDimension + pc.startBorderAndPadding + pc.endBorderAndPadding;
            }
            else
            {
                max = pc.inlinePD.getMps(pc.block);
                int padd = pc.block.amountOfBordersAndPaddingInline();
                max = checkIPDNotBiggerThanRegion(pc, max, padd);
                // The explicit size is used without adding padding, unlike orientation zero, so
                // the padding comes out of the content size computed below.
                pc.block.area_inlineProgressionDimension = max;
            }
            /* Set area_x */
            int fromStartXToEndX = -pc.beforeBorderAndPadding;
            int fromYAxisToTopYBorder = -pc.endBorderAndPadding;
            pc.block.area_x = pc.block.area_content_x + fromStartXToEndX;
            pc.block.area_content_y = pc.block.area_y + fromYAxisToTopYBorder;
            pc.block.area_content_inlineProgressionDimension = pc.block.area_inlineProgressionDimension - pc.startBorderAndPadding - pc.endBorderAndPadding;
        }

        private static void positionChildBlock180(PositioningContext pc)
        {
            /* This is a little confusing here. For orientations 180 and 270, 
               startIndentToContentRect > endIndentToContentRect, because start-indent is the left indent, 
               and end-indent is the right indent, both of which when added with start-border gives an int which is 
               less than the end-border (as x increases from left to right) */
            int startYToContentRect = 0;
            int startXToContentRect = 0;
            pc.beforeIndentToContentRect = pc.beforeBorderAndPadding;
            pc.afterIndentToContentRect = pc.afterBorderAndPadding;

            startYToContentRect = pc.endIndentToContentRect;
            // A container whose content size has not been derived yet gets it from its outer size
            // minus inline border and padding, so the flipped offset below has a base.
            if (pc.container.area_content_blockProgressionDimension == 0 && pc.container.area_blockProgressionDimension > 0)
            {
                pc.container.area_content_blockProgressionDimension = pc.container.area_blockProgressionDimension - pc.container.amountOfBordersAndPaddingInline();
            }
            if (pc.container.area_content_blockProgressionDimension != 0)
            {
                // At 180 degrees blocks stack from the opposite edge, so the start offset is the
                // block's depth minus the container depth.
                startXToContentRect = -pc.container.area_content_blockProgressionDimension + pc.block.area_blockProgressionDimension;
            }
            else
            {
                startXToContentRect = -pc.container.area_blockProgressionDimension + pc.block.area_blockProgressionDimension;
            }
            /* Set block y to progression dimension in border rect */
            pc.block.area_content_x = pc.controllingReferenceArea.area_content_x + startYToContentRect;
            pc.block.area_y = pc.container.area_content_y + startXToContentRect;
            // Here the progression runs toward +y, the reverse of orientation zero.
            pc.block.area_y += pc.cumulativeBlockProgressionDimension;
            pc.block.area_y += pc.block.area_resolvedSpaceBefore;
            int max;
            if (pc.inlinePD.isAuto())
            {
                pc.block.area_content_inlineProgressionDimension = pc.controllingReferenceArea.area_content_inlineProgressionDimension - pc.startIndentToContentRect - pc.endIndentToContentRect;
                pc.block.area_inlineProgressionDimension = pc.block.area_content_inlineProgressionDimension + pc.startBorderAndPadding + pc.endBorderAndPadding;
            }
            else
            {
                max = pc.inlinePD.getMps(pc.block);
                int padd = pc.block.amountOfBordersAndPaddingInline();
                max = checkIPDNotBiggerThanRegion(pc, max, padd);
                pc.block.area_inlineProgressionDimension = max;
            }
            /* Set area_x */
            int fromStartXToEndX = -pc.endBorderAndPadding;
            int fromYAxisToTopYBorder = -pc.afterBorderAndPadding;
            pc.block.area_x = pc.block.area_content_x + fromStartXToEndX;
            pc.block.area_content_y = pc.block.area_y + fromYAxisToTopYBorder;
            pc.block.area_content_inlineProgressionDimension = pc.block.area_inlineProgressionDimension - pc.startBorderAndPadding - pc.endBorderAndPadding;
        }

        private static void positionChildBlock270(PositioningContext pc)
        {
            /* This is a little confusing here. For orientations 180 and 270,
               startIndentToContentRect > endIndentToContentRect, because start-indent is the left indent, 
               and end-indent is the right indent, both of which when added with start-border gives an int which is 
               less than the end-border (as x increases from left to right) */
            int startYToContentRect = 0;
            pc.beforeIndentToContentRect = pc.beforeBorderAndPadding;
            pc.afterIndentToContentRect = pc.afterBorderAndPadding;
            if (pc.container.area_content_blockProgressionDimension == 0 && pc.container.area_blockProgressionDimension > 0)
            {
                pc.container.area_content_blockProgressionDimension = pc.container.area_blockProgressionDimension - pc.container.amountOfBordersAndPaddingInline();
            }
            // At 270 degrees the start is the far edge of the container, less the block depth,
            // with the after border and padding added.
            startYToContentRect = pc.afterIndentToContentRect + (pc.container.area_content_blockProgressionDimension) - pc.block.area_blockProgressionDimension;
            /* Set block y to progression dimension in border rect */
            pc.block.area_content_x = pc.container.area_content_x + startYToContentRect;
            pc.block.area_y = pc.controllingReferenceArea.area_content_y + (-pc.startIndentToContentRect) + pc.startBorderAndPadding;
            // The progression runs toward -x, so both the stack and the space before are
            // subtracted.
            pc.block.area_content_x -= pc.cumulativeBlockProgressionDimension;
            pc.block.area_content_x -= pc.block.area_resolvedSpaceBefore;
            int max;
            if (pc.inlinePD.isAuto())
            {
                pc.block.area_content_inlineProgressionDimension = pc.controllingReferenceArea.area_content_inlineProgressionDimension - pc.startIndentToContentRect - pc.endIndentToContentRect;
                pc.block.area_inlineProgressionDimension = pc.block.area_content_inlineProgressionDimension + pc.startBorderAndPadding + pc.endBorderAndPadding;
            }
            else
            {
                max = pc.inlinePD.getMps(pc.block);
                int padd = pc.block.amountOfBordersAndPaddingInline();
                max = checkIPDNotBiggerThanRegion(pc, max, padd);
                pc.block.area_inlineProgressionDimension = max;
            }
            /* Set area_x */
            int fromStartXToEndX = -pc.afterBorderAndPadding;
            int fromYAxisToTopYBorder = -pc.startBorderAndPadding;
            pc.block.area_x = pc.block.area_content_x + fromStartXToEndX;
            pc.block.area_content_y = pc.block.area_y + fromYAxisToTopYBorder;
            pc.block.area_content_inlineProgressionDimension = pc.block.area_inlineProgressionDimension - pc.startBorderAndPadding - pc.endBorderAndPadding;
        }
    }


}
