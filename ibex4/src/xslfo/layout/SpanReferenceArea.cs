using System;
using System.Collections;
using System.Drawing;
using System.Xml.XPath;
using torbera.logging;
using xslfo.datatypes;
using xslfo.formattingobjects;
using xslfo.regions;
using xslfo.renderer;
using xslfo.utils;
using xslfo.visitors;
using xslfo.dom;
using xslfo.fonts;
using xslfo.fonts.otf;
using xslfo.logical;
using xslfo.destination;
using xslfo.properties;
using xslfo.collections;
using Hashtable = System.Collections.Hashtable;
using xslfo.interfaces;
using FONT = xslfo.fonts.Font;

namespace xslfo.layout
{
    internal class SpanReferenceAreaFactory
    {
        private SpanReferenceAreaFactory()
        {
        }

        /// <summary>
        /// A block spanning all columns gets an "all" area; every other block gets a "none" area.
        /// </summary>
        public static SpanReferenceArea make(RenderingContext rc, FOBlock block) 
        {
            if (block.isSpanAll()) 
            {
                return new SpanReferenceArea_All(rc);
            }

            return new SpanReferenceArea_None(rc);
        }
    }

    internal abstract class SpanReferenceArea : FOBlock, AReferenceArea
    {
        protected int _remainingSpace;

        protected bool _all;

        protected GenericList _children = new GenericList();

        public SpanReferenceArea(RenderingContext rc) : base(rc) 
        {
        }

        /**
		 * This is only used for bottom-to-top writing.
		 * RTL does not work with columns unless the writing is also bottom-to-top.
		 * When column direction is RTL then the whole set of columns will be written
		 * from last to first.
		 */
        public virtual void reverseColumnsforRTL(RenderingContext rc, FORegion region) 
        {

        }


        public void dump() 
        {
            String str =  "all";
            if (!_all) 
            {
                str = "none";
            }

            Logger.getLogger().info("DUMP: sra:" + str + " count=" + _children.size());
            FOBlock block;
            foreach (FOBlock b in _children) 
            {
                block = (FOBlock) b;
                Logger.getLogger().info("sra.area_y " + area_y + " block.area_y " + block.area_y);
            }
        }

        public bool isAllColumns() 
        {
            return _all;
        }

        public FOBlock getFirstBlock() 
        {
            if (_children.size() > 0) 
            {
                return (FOBlock) _children.first();
            }

            return null;
        }

        public FOBlock getLastBlock() 
        {
            if (_children.size() > 0) 
            {
                return (FOBlock) _children.last();
            }

            return null;
        }

        public abstract FOBlock getLargestFirstBlockAfterFormatting();
        public abstract FOBlock getLargestLastBlockAfterFormatting();
        public abstract bool formatAndSplit(PositioningContext pc, FORegion region, int bpdLimit, bool discard, Spacing childSpacing, GenericList overflowBlocks, bool rearrangeForSmallerHeight);


        public void setRemainingSpace(int rem) 
        {
            _remainingSpace = rem;
        }

        public virtual bool rearrange() 
        {
            return false;
        }

        public bool loadFrom(GenericList candidates) 
        {
            while (candidates.size() > 0) 
            {
                FOBlock candidate = (FOBlock) candidates.first();

                if (!candidate.isAbsolutelyPositioned()) 
                {
                    bool candidateIsAll = candidate.isSpanAll();

                    // A page break before the candidate ends loading once; the context remembers
                    // the block so that reloading it on the next page does not break again.
                    if (candidate.getPageBreakBefore() != BreakAfterBeforeOption.AUTO) 
                    {
                        if (!_r.alreadyActedOnThisPageBreak(candidate)) 
                        {
                            _r.saveActedOnPageBreak(candidate);
                            return true;
                        }
                    }

                    // Only blocks whose span matches this area are absorbed; a mismatch stops
                    // loading and leaves the block first in the candidates for an area of the
                    // other kind.
                    if (_all == candidateIsAll) 
                    {
                        FOBlock c = absorb((FOBlock) candidates.RemoveFirst());

                        //The unabsorbables get buffered into the candidates buffer
                        //so they may be reprocessed immediately the next time around.
                        //They are pushed onto the front of the candidates so they may fill
                        //the remaining part (if any) of the reference area, before the contents
                        //of the parent solely are processed again.
                        if (c != null) 
                        {
                            // A returned unabsorbable is put back at the front so it is the next
                            // candidate, ahead of the remaining ones.
                            candidates.push_front(c);
                            return true;
                        }

                        if (candidate.getPageBreakAfter()) 
                        {
                            return true;
                        }
                    } 
                    else 
                    {
                        if (candidate.getPageBreakAfter()) 
                        {
                            return true;
                        } 
                        break;
                    }
                }
                else 
                {
                    push_back((FOBlock) candidates.RemoveFirst());
                }
            }
            return false;
        }

        private void push_back(FOBlock block) 
        {
            if (block != null) 
            {
                _children.push_back(block);
            }
        }

        //We return unabsorbable candidates here, as we want to allow continuous
        //layout of flows when they are not prevented by non page contained block
        //such as block-with-full-page-with-contexts (which may not container any flows).
        //The pagination engine will then only deal with the flow issue (pagination model depends on this),
        //thereby preventing different page contexts all being added to the same page.
        private FOBlock absorb(FOBlock candidate) 
        {
            FOBlock ret = candidate;
            FOBlock unabsorbable = null;

            // Blocks holding page breaks are cut at the first break with an unlimited height; the
            // remainder comes back as unabsorbable for the next page.
            if (candidate.containsChildrenWithPageBreaks(true)) 
            {
                GetAreaContext qc = new GetAreaContext();
                qc.mps = int.MaxValue;
                qc.atTopOfPage = true;
                qc.rc = _r;
                qc.multiColumn = true;

                FOBlock qa = candidate.getArea(qc);

                if (qa == null) 
                {
                    ret = null;
                    unabsorbable = candidate;
                } 
                else 
                {
                    ret = qa;
                    unabsorbable = candidate;
                }
            }

            // We know candidate will start a new column by virtue of the test above
            // in the caller (and our own test in loadFrom).
            // However, we only want to put a break in the column list if the sub block 
            // does not also start a new column.
            // However, if the subblock does not start a new column, then we want to
            // start a new column after all the fragments have been pushed back.
            if (ret != null) 
            {
                // Each pass takes one column-break fragment off the block, until the rest holds no
                // column break or can no longer be split.
                for (;;) 
                {
                    ContainsChildrenWithColumnBreaksVisitor v = new ContainsChildrenWithColumnBreaksVisitor();
                    ret.accept(v);
                    if (!v.getResult()) 
                    {
                        push_back(ret);
                        break;
                    }
                    {
                        GetAreaContext qc = new GetAreaContext();
                        qc.mps = int.MaxValue;
                        qc.atTopOfPage = true;
                        qc.rc = _r;
                        qc.multiColumn = true;

                        bool startNewColumn = ret.startsNewColumn();

                        FOBlock qa = ret.getArea(qc);

                        if (qa == null) 
                        {
                            push_back(ret);
                            break;
                        }

                        if (startNewColumn) 
                        {
                            qa.setStartsNewColumn(true);
                        }

                        push_back(qa);
                        // Whatever remains after a fragment is taken must begin in a fresh column.
                        if (!ret.isEmpty()) 
                        {
                            ret.setStartsNewColumn(true);
                        } 
                    }
                }
            }

            return unabsorbable;
        }

        public override void performPostLayoutExpansionAndAlignment(RenderingContext rc) 
        {
            //not called for SRAs
        }

        protected override GenericList getChildrenWhichWouldNeedToSplitForThisToSplit() 
        {
            return null;
        }


        public void setParents(ObjectWithAttributes parent) 
        {
            foreach (ObjectWithAttributes child in _children) 
            {
                child.setParent(parent);
            }
        }


        public GenericList getBlocks() 
        {
            return _children;
        }

        /// <summary>
        /// Only the last child takes the space-after; an empty area ignores the request.
        /// </summary>
        public override void setSpaceAfterOnLastChild(RenderingContext rc, int requestedSpaceAfter) 
        {
            if (_children != null && _children.size() > 0) 
            {
                FOBlock fb = (FOBlock) _children.last();
                fb.area_resolvedSpaceAfter = requestedSpaceAfter;
            }
        }
    }

    internal class SpanReferenceArea_All : SpanReferenceArea
    {
        public SpanReferenceArea_All(RenderingContext rc) : base(rc) 
        {
            _all = true;
        }

        public override bool formatAndSplit(PositioningContext pc, FORegion region, int blockProgressionDimensionLimit, bool discardOverflow, Spacing spacing, GenericList overflowBlocks, bool rearrangeForSmallerHeight) 
        {
            int curAvail = _remainingSpace;
            PositionAndSplitHelper.layoutFindingOverflow(null, overflowBlocks, pc.rc, region, this, _children, curAvail, spacing);

            if (pc.rc.getUserAgent().LogOverflow) 
            {
                HyperObjects.checkOverflowAndLog(region, pc.rc, overflowBlocks, _children);
            }
            // True when any blocks overflowed into the supplied list; a null list is read as no
            // overflow.
            return overflowBlocks != null && overflowBlocks.size() > 0;
        }

        public override void recalcOwnBPDAfterLockCheck(RenderingContext rc) 
        {
            // The loop adds each non-absolute child's height plus resolved space before and after;
            // a child in a non-parallel orientation contributes its inline dimension instead.
            int bpd = 0;

            area_blockProgressionDimension = bpd;

            int totalContentHeight = 0;
            foreach (ACompositeChild child in _children) 
            {

                if (!child.isAbsolutelyPositioned()) 
                {
                    if (child is FOBlock) 
                    {

                        FOBlock block = (FOBlock) child;

                        if (OrientationHelper.areParallel(this, block)) 
                        {
                            area_blockProgressionDimension +=
                                    block.area_blockProgressionDimension +
                                    block.area_resolvedSpaceBefore +
                                    block.area_resolvedSpaceAfter;
                        } 
                        else 
                        {
                            area_blockProgressionDimension += block.area_inlineProgressionDimension;
                        }
                    }
                }
            }

            area_blockProgressionDimension = Math.Max(area_blockProgressionDimension, totalContentHeight);
            setBlockProgressionDimensionIfSpecified(rc);

            area_content_blockProgressionDimension = area_blockProgressionDimension - bpd;

        }

        public override FOBlock getLargestFirstBlockAfterFormatting() 
        {
            return getFirstBlock();
        }

        public override FOBlock getLargestLastBlockAfterFormatting() 
        {
            return getLastBlock();
        }
    }

    internal class Spacing : ICloneable
    {
        private const short PR_SPAN = 147;

        //These two are applicable to spacing after processing of all blocks
        //once we have started a reference area, as not all blocks impart the space set on them
        //because e.r. they are discarded.
        public bool isFirstChildOfReferenceArea;
        public int resolvedSpace;

        public int stackLevel;

        public int requestedSpaceAfter;
        public int requestedSpaceAfterPrecedence;
        public bool requestedSpaceAfterForced;
        public bool requestedSpaceAfterRetain;


        //Spacing before continues to be useful in the parent object, because
        //we expect all children to have a space before, even if in want of it.
        public int spaceBeforeParent;


        //If true, means that subsequent children MAY have space-before that must be discarded
        public bool childrenShouldHaveDisarding431;

        //If true, means that children MUST have space-before that must be discarded
        public bool discarding431;


        public bool multiColumn;


        public Object Clone() 
        {
            Spacing spacing = null;
            spacing = (Spacing) MemberwiseClone();
            return spacing;
        }

        public void update(FOBlock prev, FOBlock next) 
        {
            // In a multi-column flow a block counts as first in its reference area when there is
            // no previous block or its span value differs from the previous one.
            if (multiColumn) 
            {
                isFirstChildOfReferenceArea = false;
                if (prev == null) 
                {
                    isFirstChildOfReferenceArea = true;
                }
                else if (spanValuesAreDifferent(prev, next)) 
                {
                    isFirstChildOfReferenceArea = true;
                }
            }

            // Space-before must be resolved before space-after is overwritten, because resolve()
            // reads the previous block's space-after fields.
            updateSpaceBeforeNext(prev, next);
            updateSpaceAfterNext(next);
        }

        public void updateSpaceBeforeNext(FOBlock prev, FOBlock next) 
        {
            SpaceSpecifier spaceBefore = new SpaceSpecifier();
            spaceBefore.populateFromSpaceBefore(next);

            if (prev == null) 
            {
                if (isFirstChildOfReferenceArea && next != null) 
                {
                    ObjectWithAttributes parent = next.getParent();

                    if (parent != null) 
                    {
                        // The Reference Area takes precedence over the
                        // FOFlow.
                        if (parent is FOFlow) 
                        {
                            parent = parent.getParent();
                        }

                        if (parent is AReferenceArea) 
                        {
                            // A space-before discardable at the top of a reference area is
                            // dropped, and the flag tells later children to drop theirs as well.
                            if (spaceBefore.discardAtTopOfReferenceArea()) 
                            {
                                resolvedSpace = 0;

                                //We know that all subsequent children of the ref area will be affected by
                                //this discarding, as we are a "multi-column" area, so can piggy back on the
                                //childrenAreAffectedBy431 to mean that all subsequent children need discarding.
                                childrenShouldHaveDisarding431 = true;

                                return;
                            }

                            //We are at the top of page, so no 431 flag
                            childrenShouldHaveDisarding431 = false;
                            discarding431 = false;
                        } 
                        else 
                            //We know that all subsequent children of the ref area will be affected by
                            //this discarding (exception spaceBefore condition tested),
                            //so can piggy back on the
                            if (discarding431) 
                            {
                                if (spaceBefore.discardAtTopOfReferenceArea()) 
                                {
                                    resolvedSpace = 0;
                                    return;
                                }

                                childrenShouldHaveDisarding431 = false;
                                discarding431 = false;
                            }
                    }
                }

                // With no previous sibling the block's own space-before is reduced by what the
                // parent already resolved above it, clamped at zero; e.g. optimum 12 with 8
                // already on the parent gives 4, optimum 6 gives 0.
                resolvedSpace = spaceBefore.getRange().getOptimum() - spaceBeforeParent;

                if (resolvedSpace < 0) 
                {
                    resolvedSpace = 0;
                }
            }
            else 
            {
                resolve(spaceBefore);
            }
        }

        private void updateSpaceAfterNext(FOBlock next) 
        {
            SpaceSpecifier spaceAfter = new SpaceSpecifier();
            spaceAfter.populateFromSpaceAfter(next);
            // Retain is recorded as the opposite of the discard rule so that a later merge at the
            // top of an area can decide whether to zero the space-after.
            requestedSpaceAfterRetain = !spaceAfter.discardAtTopOfReferenceArea();


            requestedSpaceAfter = spaceAfter.getRange().getOptimum();
            requestedSpaceAfterPrecedence = spaceAfter.getPrecedenceValue();
            requestedSpaceAfterForced = spaceAfter.isForced();
        }

        private void resolve(SpaceSpecifier spaceBefore) 
        {

            // Forced values add rather than compete: after 10 forced and before 6 forced resolve
            // to 16; otherwise a forced side wins outright over an unforced one.
            if (requestedSpaceAfterForced && spaceBefore.isForced()) 
            {
                resolvedSpace = requestedSpaceAfter + spaceBefore.getRange().getOptimum();
            } 
            else 
                if (requestedSpaceAfterForced) 
                {
                    resolvedSpace = requestedSpaceAfter;
                } 
                else 
                    if (spaceBefore.isForced()) 
                    {
                        resolvedSpace = spaceBefore.getRange().getOptimum();
                    } 
                    else 
                        if (requestedSpaceAfterPrecedence > spaceBefore.getPrecedenceValue()) 
                        {
                            resolvedSpace = requestedSpaceAfter;
                        } 
                        else 
                            if (requestedSpaceAfterPrecedence < spaceBefore.getPrecedenceValue()) 
                            {
                                resolvedSpace = spaceBefore.getRange().getOptimum();
                            } 
                            else 
                            {
                                // Equal precedence keeps the larger of the two optimums, e.g. 10
                                // after and 6 before give 10; at the top of a multi-column
                                // reference area either side may first be zeroed when its discard
                                // rule applies.
                                int k = spaceBefore.getRange().getOptimum();

                                if (multiColumn && isFirstChildOfReferenceArea) 
                                {
                                    if (spaceBefore.discardAtTopOfReferenceArea()) 
                                    {
                                        k = 0;
                                    }

                                    if (!requestedSpaceAfterRetain) 
                                    {
                                        requestedSpaceAfter = 0;
                                    }
                                }

                                resolvedSpace = Math.Max(requestedSpaceAfter, k);
                            }
        }

        public Spacing spawnChild(FOBlock block) 
        {
            Spacing child = new Spacing();
            child.isFirstChildOfReferenceArea = true;
            child.stackLevel = stackLevel + 1;
            child.multiColumn = multiColumn;

            if (isFirstChildOfReferenceArea) 
            {
                child.discarding431 = childrenShouldHaveDisarding431;
                child.childrenShouldHaveDisarding431 = childrenShouldHaveDisarding431;
            }

            // The discard flag is handed to the first child only, then cleared so later siblings
            // do not inherit it again.
            childrenShouldHaveDisarding431 = false;

            // A block fenced at the top stops the parent's space from reaching its first child, so
            // that child subtracts nothing from its own space-before.
            if (block != null && block.isFencedAtTop()) 
            {
                child.spaceBeforeParent = 0;
            }
            else 
            {
                child.spaceBeforeParent = resolvedSpace;
            }

            return child;
        }

        public void mergeSpaceAfterFromLastChild(Spacing childSpacing) 
        {
            // Same precedence rules as resolve(): two forced values add, a forced value beats an
            // unforced one, higher precedence wins, and equal precedence keeps the larger amount.
            if (requestedSpaceAfterForced && childSpacing.requestedSpaceAfterForced) 
            {
                requestedSpaceAfter += childSpacing.requestedSpaceAfter;
            } 
            else 
                if (requestedSpaceAfterForced) 
                {
                    //don't change
                } 
                else 
                    if (childSpacing.requestedSpaceAfterForced) 
                    {
                        requestedSpaceAfter = childSpacing.requestedSpaceAfter;
                        requestedSpaceAfterForced = true;
                    }
                    else 
                        if (requestedSpaceAfterPrecedence > childSpacing.requestedSpaceAfterPrecedence) 
                        {
                            //ignore child
                        } 
                        else 
                            if (requestedSpaceAfterPrecedence < childSpacing.requestedSpaceAfterPrecedence) 
                            {
                                requestedSpaceAfter = childSpacing.requestedSpaceAfter;
                                requestedSpaceAfterPrecedence = childSpacing.requestedSpaceAfterPrecedence;
                            } 
                            else 
                            {
                                requestedSpaceAfter = Math.Max(requestedSpaceAfter, childSpacing.requestedSpaceAfter);
                            }
        }

        //Used when a block splits, the no split pseudo ends with child block,
        //where said block fences at the bottom and the second pseudo split begins with
        //a split child block which fences at the top (for example)
        public void absorbSpaceAfterFromLastChild(RenderingContext rc, Spacing childSpacing, FOBlock block) 
        {
            // Only a positive space-after is carried; a fenced-at-bottom block keeps it on its own
            // last child and the amount is zeroed so it is not counted again by the parent.
            if (childSpacing.requestedSpaceAfter > 0) 
            {
                if (block != null && block.isFencedAtBottom()) 
                {
                    //if the block has had space after retained at the top, then set the space after. :)
                    bool retainThePreviousSpaceAfter = true;
                    // A reference area keeps its last child's space-after only when that space is
                    // not discarded at the top of a reference area.
                    if (block is AReferenceArea && !childSpacing.requestedSpaceAfterRetain) 
                    {
                        retainThePreviousSpaceAfter = false;
                    }

                    if (retainThePreviousSpaceAfter) 
                    {
                        block.setSpaceAfterOnLastChild(rc, childSpacing.requestedSpaceAfter);
                    }

                    childSpacing.requestedSpaceAfter = 0;
                } 
                else 
                {
                    mergeSpaceAfterFromLastChild(childSpacing);
                }
            }
        }

        //Used when adding two blocks together to form a pseudo.
        //See the PCB_Below_Floated_Or_Abs_Children test, where a floated table
        //is the last child of a layout (and contains a page break), and a block follows
        //that - if the space-after is highest on the table (which it would be if it had two
        //space-after specifiers and was fencing at both top and bottom, then the padding after
        //the table would be added to the top of the following block, which would take into account
        //the padding/borders of the block for the second half of the pseudo layout.
        public void absorbSpaceAfterFromLastChild(RenderingContext rc, Spacing childSpacing1, Spacing childSpacing2, FOBlock block1,
                FOBlock block2) 
        {
            //Exit if there is no space after on either block
            if (childSpacing1.requestedSpaceAfter <= 0 && childSpacing2.requestedSpaceAfter <= 0) 
            {
                return;
            }

            //First establish the space-after winner
            Spacing absorber = null;
            FOBlock absorberBlock = null;

            // On a tie block2's spacing is chosen, since only a strictly larger value on block1
            // selects it.
            if (childSpacing1.requestedSpaceAfter > childSpacing2.requestedSpaceAfter) 
            {
                absorber = childSpacing1;
                absorberBlock = block1;
            } 
            else 
            {
                absorber = childSpacing2;
                absorberBlock = block2;
            }

            //Handle the absorber was at the bottom
            if (absorberBlock != null && absorberBlock.isFencedAtBottom()) 
            {
                absorberBlock.setSpaceAfterOnLastChild(rc, absorber.requestedSpaceAfter);
                absorber.requestedSpaceAfter = 0;
            }
                //Handle the absorber was at the top - use the merge method.
            else 
            {
                mergeSpaceAfterFromLastChild(absorber);
            }
        }

        /// <summary>
        /// Compares the span property text of both blocks; null on either side gives false.
        /// </summary>
        private bool spanValuesAreDifferent(FOBlock prevBlock, FOBlock block) 
        {
            bool ret = false;
            if (prevBlock != null && block != null) 
            {
                String prevSpan = prevBlock.get(PR_SPAN).getString(prevBlock);
                String span = block.get(PR_SPAN).getString(block);
                if (!prevSpan.Equals(span)) 
                {
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// Two span reference areas differ when one spans all columns and the other does not; null
        /// on either side gives false.
        /// </summary>
        private bool spanValuesAreDifferent(SpanReferenceArea prevBlock, SpanReferenceArea block) 
        {
            bool ret = false;
            if (prevBlock != null && block != null) 
            {
                ret = !(prevBlock.isAllColumns() == block.isAllColumns());
            }
            return ret;
        }
    }
}
