namespace xslfo.formattingobjects
{

    using System;

    using torbera.exceptions;
    using torbera.logging;
    using xslfo;
    using collections;
    using constants;
    using interfaces;
    using layout;
    using logical;
    using properties;
    using properties.compound;
    using regions;
    using renderer;
    using utils;
    using utils.creators;
    using utils.helpers;

    // A fo:block is the most common formatting object and is generally used for
    // any kind of text that has commonly appeared in the flow of a paper document.
    internal abstract class FOBlock : ObjectWithAttributes, AnObjectWithBorders, ACompositeChild, Estimateable, AnObjectWhichCanBeSplit, IVisitable
    {		
        //if we're splitting it causes us problems - have to offset everything, which is bad
        //and offseting the blocks requires knowledge of the regions in an area tree
        //having this here forces the layout manager to do the splitting a little earlier which
        //is rarely an issue
        protected abstract GenericList getChildrenWhichWouldNeedToSplitForThisToSplit();

        private bool _startsNewColumn = false;

        private int _blockProgressionDimensionLimit = 0;

        /// <summary>
        /// the following flags only apply to children of FODD_Block container objects
        /// </summary>
        /// <remarks>
        ///	See the set<i>xxxx</i> methods for the bit allocations
        ///</remarks>
        private byte _flags = 0;

        private ePositionedByUser _isAbsolutelyPositioned = ePositionedByUser.unknown;

        private int _columnNumberInRegion; //only block in a flow should have this at all
        private bool _relativePosnApplied = false; //only call offsetObject once in positionChildBlocks


        public abstract void performPostLayoutExpansionAndAlignment(RenderingContext rc);

        public FOBlock(RenderingContext rc)
            : base(rc)
        {
        }

        public FOBlock(XMLContext context, GenericMap attrs)
            : base(context.rc)
        {
            createProperties(context, attrs);
        }

        public override Object Clone()
        {
            // No fields of this class are adjusted after the base clone.
            FOBlock b = (FOBlock)base.Clone();
            return b;
        }

        /// <summary>
        /// bit flag setters and getters
        /// </summary>
        public void setIsContainedInBlock(bool b)
        {
            // Bit 1 of _flags. The XOR in the else branch only clears the bit because it was just
            // tested as set.
            if (b) _flags = (byte)(_flags | 1);
            else if ((_flags & 1) != 0) _flags = (byte)(_flags ^ 1);
        }
        public bool isContainedInBlock()
        {
            return ((_flags & 1) == 0) ? false : true;
        }

        protected int subtractStartAndEnd(int mps, short startAttrId, short endAttrId)
        {
            // resolve start and end attributes if defined
            int startSubtract = @get(startAttrId).getMps(this);
            int endSubtract = @get(endAttrId).getMps(this);
            // Start and end are subtracted unconditionally, so undefined attributes must resolve
            // to 0 via getMps.
            mps -= startSubtract;
            mps -= endSubtract;
            return mps;
        }

        public virtual void getBorders(RenderingContext rc, SegmentListHolder append, GenericList putBackgroundImagesHere, bool backgroundOnly)
        {
            // Borders are created only when some border exists, but backgrounds are always
            // requested, so a borderless block still paints its background.
            if (_borders.hasAny())
            {
                //segments for the before, start, end and after borders will be created
                //and returned in the segment list which is passed in

                BorderCreator bc = rc.getBorderCreator(this, this, traits, append);
                bc.createBorders(rc, this, backgroundOnly);
            }
            BackgroundCreator a = rc.getBackgroundCreator(this, this, traits, append, putBackgroundImagesHere);
            a.createBackground(rc, this, backgroundOnly);

        }

        public int amountOfBlockPDBordersAndPadding()
        {
            //fo:block only
            int space = amountOfBorderAndPaddingBefore(); //before border is independent of the "before" precedence rules
            int pad = getPaddingAfter(); //as is after padding
            //but for borders, we need to know the after border width, since this
            //indicates whether the after border will be drawn at all
            space += getBorderWidthAfter();
            space += pad;
            return space;
        }
        public int amountOfInlinePDBordersAndPadding()
        {
            //fo:block only
            int space = amountOfBorderAndPaddingStartEx();
            int pad = getPaddingEndEx();
            //but for borders, we need to know the end border width, since this
            //indicates whether the end border will be drawn at all
            space += getBorderWidthEndEx();
            space += pad;
            return space;
        }
        protected int amountOfBlockPDPadding()
        {
            int space = getPaddingBefore() + getPaddingAfter();
            return space;
        }

        public FlowOrStaticContent getContainingFlowOrStaticContent()
        {
            ObjectWithAttributes parent = getParent();
            // Walks up past non-flow ancestors. Reaching the root without a flow or static content
            // throws, so this must not be called on detached blocks.
            while (parent != null && !(parent is FlowOrStaticContent))
            {
                parent = parent.getParent();
            }

            if (parent == null)
            {
                throw new TORBERAException("Cannot locate parent flow of block");
            }
            return (FlowOrStaticContent)parent;
        }

        public FOFlow getContainingFlow()
        {

            ObjectWithAttributes parent = getParent();
            // Like above, but static content does not qualify. A block in static content therefore
            // throws here.
            while (parent != null && !(parent is FOFlow))
            {
                parent = parent.getParent();
            }
            if (parent == null)
            {
                throw new TORBERAException("Cannot locate parent flow of block");
            }
            return (FOFlow)parent;
        }


        public override void dumpPosition()
        {
        }

        /// <summary>
        /// takes a block's contentWidth and returns the actual block's width, also accounting
        /// for border and padding
        /// </summary>
        public int expandContentWidthToGetBlockWidth(int contentWidth)
        {
            return contentWidth + amountOfBordersAndPaddingInline();
        }

        public virtual void processBeforeCalculatingIndents(RenderingContext rc)
        {
        }
        public virtual void calculateTraitsRecursively(RenderingContext rc, eReferenceOrientation orientationOfParent)
        {
            calcTraits(orientationOfParent);
        }

        public override string getBlockDescriptionForErrorMessages()
        {
            return "block";
        }

        public virtual FOBlock getAreaImpl(GetAreaContext context) //refer this to  implementors of attributes
        {
            return null;
        }

        private bool spaceBeforeIsTooBig(GetAreaContext context)
        {
            // Space before that does not fit is deferred only when not at the top of a page. At
            // the top, a later page would not be roomier.
            if (area_resolvedSpaceBefore > context.mps && !context.atTopOfPage)
            {
                //if there's any chance a subsequent sibling block might be able to fit,
                //tell the manager we're not fitting yet - so he'll catch us in a later call (usually the next) to getArea()
                return true;
            }
            return false;
        }

        private bool paddingIsTooBig(GetAreaContext context)
        {
            // Same deferral rule for borders and padding: too big off the top of the page means
            // try again later, at the top means lay out anyway.
            if (context.padding > context.mps && !context.atTopOfPage)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// assumes this is not a container
        /// </summary>
        private bool keepTogetherAndNotAtTopOfPage(GetAreaContext context, GetAreaContext childContext)
        {
            //assumes this is not a container

            if (!childContext.inColumnRearrange)
            {
                // Keep-together only forces a move when the block is not at the top and its full
                // BPD exceeds the child space. At the top of a page the block is allowed to split.
                if (keepTogetherInPageOrColumn(childContext.mps) &&
                    !context.atTopOfPage &&
                    area_blockProgressionDimension > childContext.mps)
                {
                    //no matter if it's too big for the rest of the page, if we're at the top - we can split and continue on anyway
                    // But if we're not at the top - move it to the next page,
                    //any intelligent splitting of the children  - that we could be doing instead
                    //is done on the next call, when atTopOfPage == true
                    //this prevents us from trying to split a child (and succeeding), when
                    //we know we are not at the top of a page
                    return true;
                }
                return false;
            }

            //in a block stacking reference area - we don't have to fit onto the same page as the parent

            if (keepTogetherInPageOrColumn(childContext.mps) &&
                area_blockProgressionDimension > childContext.mps)
            {
                return true;
            }
            return false;
        }

        protected virtual bool widowsAndOrphansPreventSplit(int widows, int orphans)
        {
            return false;
        }

        protected virtual System.Collections.IList getChildrenForSplitting()
        {
            return null;
        }

        protected virtual int sizeOfHeader()
        {
            return 0;
        }

        protected virtual int sizeOfTrailer()
        {
            return 0;
        }

        public bool canBeSplit(GetAreaContext inputContext)
        {
            // Copies the input context so that the padding written below does not leak back to the
            // caller, unlike getArea.
            GetAreaContext context = new GetAreaContext(inputContext);
            //widows and orphans
            if (spaceBeforeIsTooBig(context))
            {
                return false;
            }
            context.padding = amountOfBlockPDBordersAndPadding();
            if (paddingIsTooBig(context))
            {
                return false;
            }

            // A block that already fits needs no split, so it reports true without checking keeps
            // or children.
            if (area_blockProgressionDimension < context.mps)
            {
                return true;
            }
            GetAreaContext childContext = new GetAreaContext(context);
            childContext.mps = context.mps - area_resolvedSpaceBefore - context.padding;

            // Header and trailer sizes (for example repeated table parts) are removed from the
            // child space only here in canBeSplit, not in getArea.
            childContext.mps -= sizeOfHeader();
            childContext.mps -= sizeOfTrailer();

            if (keepTogetherAndNotAtTopOfPage(context, childContext))
            {
                return false;
            }

            //fixes bug 782427
            int widows = @get(142).getInteger();
            int orphans = @get(143).getInteger();
            if (widowsAndOrphansPreventSplit(orphans, widows))
            {
                return false;
            }
            //end of fix

            //we want to walk the children of all we have - until we find one that will not fit
            //there is no point in offering to split halfway through a line or table row etc
            //even offering to split halfway through some of these children would not make sense
            //so we offer the latest child which will fit onto the page
            //If a child is found which will not fit at all in the available - we think about how
            //to split


            //in effect - what space have we left?:
            int available = context.mps - context.padding - area_resolvedSpaceBefore;
            if (available <= 0)
            {
                return false;
            }

            // Containers that lay out several blocks side by side can only split where every
            // side-by-side child can split.
            if (this is AnFOWithMoreThanOneBlockHorizontally)
            {
                return canBeSplitMoreThanOneBlockAcross(context, childContext, available);
            }
            return canBeSplitOneBlockAcross(context, childContext, available);
        }

        public bool canBeSplitOneBlockAcross(GetAreaContext context, GetAreaContext childContext, int available)
        {
            System.Collections.IList children = getChildrenForSplitting();
            if (children == null || children.Count == 0)
            {
                return false;
            }

            int accumulated = 0;
            //special case
            ObjectWithAttributes first = (ObjectWithAttributes)children[0];

            foreach (ObjectWithAttributes child in children)
            {
                // The first child is always counted, even if it alone exceeds the available space.
                // A split point only exists after at least one child.
                if (object.ReferenceEquals(first, child))
                {
                    accumulated += child.area_blockProgressionDimension;
                    continue;
                }
                //if we're keep-with-next - then we need to keep together with lowest child -
                //we do not need to check here
                if (child.keepWithNextWithinPage())
                {
                    accumulated += child.area_blockProgressionDimension;
                    continue;
                }

                // The running total covers the children before the current one. If they fit, a
                // split before this child works.
                if (accumulated < available)
                {
                    return true;
                }

                break;
            }
            if (accumulated < available)
            {
                return true;
            }

            //note the ancestor orders are reversed (list starts with geneation closest to it)
            GenericList list = getChildrenWhichWouldNeedToSplitForThisToSplit();
            if (list == null) return false;
            foreach (ObjectWithAttributes child in list)
            {
                if (child is AnObjectWhichCanBeSplit)
                {
                    if (!(child as AnObjectWhichCanBeSplit).canBeSplit(childContext))
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        //this is called on container blocks only - i.e.block.table.XXXX
        //anyway the children of the container block are offered up (with border and padding stripped off )
        //to see if they will fit in the space available
        //there may be more than one block in a row, which makes our job a little more difficult
        public bool canBeSplitMoreThanOneBlockAcross(GetAreaContext context, GetAreaContext childContext, int available)
        {
            AnFOWithMoreThanOneBlockHorizontally parentBlock = (AnFOWithMoreThanOneBlockHorizontally)this;
            GenericList list = parentBlock.getHorizontalChildren();
            // No side-by-side children means nothing blocks a split, so this returns true, unlike
            // the one-across case, which returns false for no children.
            if (list == null || list.Count == 0)
            {
                return true;
            }
            foreach (ObjectWithAttributes child in list)
            {
                if (!(child is AnObjectWhichCanBeSplit)) return false;

                AnObjectWhichCanBeSplit blk = child as AnObjectWhichCanBeSplit;
                if (!blk.canBeSplit(childContext))
                {
                    return false;
                }
            }
            return true;
        }

        protected virtual void performPostSplitPatching(RenderingContext rc)
        {
        }
        public FOBlock getArea(GetAreaContext context)
        {
            if (spaceBeforeIsTooBig(context))
            {
                return null;
            }
            //for renderer - only the border width before is included
            context.padding = amountOfBlockPDBordersAndPadding();
            if (paddingIsTooBig(context))
            {
                return null;
            }

            GetAreaContext childContext = new GetAreaContext(context);
            // Child space is what remains after the resolved space before and the before border,
            // padding and after padding. For example, mps 50000 minus space 6000 minus padding
            // 4000 leaves 40000.
            childContext.mps = context.mps - area_resolvedSpaceBefore - context.padding;

            // When clipping, keep-together is ignored and the block is cut wherever the space runs
            // out.
            if (!context.clipping && keepTogetherAndNotAtTopOfPage(context, childContext))
            {
                return null;
            }

            bool hadAlreadyBeenSplit = hasBeenSplit();
            FOBlock theArea = getAreaImpl(childContext);
            // A retry happens only at the top of a page with positive space before. If the block
            // still cannot produce an area there, the space before is dropped, because no later
            // page will offer more room. Without this, the block would be offered to every new
            // page and never placed.
            if (theArea == null && context.atTopOfPage && area_resolvedSpaceBefore > 0)
            {
                //trying to reduce not splitting immediately when there is a fit on the next page
                Logger.getLogger().warning("object at "
                    + getXMLLocation() + " with space before = "
                    + area_resolvedSpaceBefore / 1000 + "pts is too big to fit on page, reducing space before to 0");
                // The retry must also see atTopOfPage, so that keep rules in the child context do
                // not reject it again.
                childContext.atTopOfPage = true;
                area_resolvedSpaceBefore = 0;
                theArea = getAreaImpl(childContext);
            }

            if (theArea != null)
            {
                // Slice bookkeeping: a block split before yields a middle piece, otherwise a
                // leading piece. What stays in this object is always the trailing remainder.
                if (hadAlreadyBeenSplit)
                    theArea.setPart(eSlice.middle);
                else
                    theArea.setPart(eSlice.leading);

                setPart(eSlice.trailing);
                // Patching and both BPD recalculations run after the slice flags are set, because
                // border suppression and sizing depend on which part each object is.
                theArea.performPostSplitPatching(context.rc);

                theArea.recalcOwnBPD(context.rc);
                recalcOwnBPD(context.rc);
                // The piece remembers the block it was cut from.
                theArea.setOriginalBlock(this);


                //check the content of the leaf text area to ensure it is not too wide
                //and too tall for this page, this can happen for content which cannot
                //break, such as a table, or a very long word
                //
                //we could just check the parent blocks onto the page, but we want to
                //catch this sort of formatting error early - this might happen quite
                //late if an ancestor of the table is floated and on its own
                if (theArea.area_blockProgressionDimension + theArea.area_resolvedSpaceBefore > context.mps && !hasProperty(97))
                {
                    //don't try this with table rows - they can never be broken at the bottom
                    //of a page when the content exceeds the page
                    bool display = false;
                    if (this is FOTableRow)
                    {
                        int extraBPDNeeded = theArea.area_blockProgressionDimension - context.mps;
                        SeparationHelper.isSeparate(this);
                        int blockProgressionDimension = SeparationHelper.getBlockProgressionDimension(this);
                        if (extraBPDNeeded <= blockProgressionDimension) display = false;
                    }

                    if (display)
                    {
                        Logger.getLogger().severe("formatting error, failed to split a " + getBlockDescriptionForErrorMessages() + " loaded from " + getXMLLocation());
                    }
                }

                // The leading piece loses its after border and the remainder loses its before
                // border, unless the retain-on-split rules ask to keep them. Each call
                // recalculates traits so the change takes effect.
                theArea.suppressBottomBorderOfLeadingPart();

                suppressTopBorderOfTrailingPart();
            }
            return theArea;
        }

        public void suppressBottomBorderOfLeadingPart()
        {
            if (!retainAfterBorderOnSplit())
            {
                //suppress border after
                traits.borderAfter.setStyle(eBorderStyle.NONE);
                calcTraits(traits_orientation);
            }
        }
        public void suppressTopBorderOfTrailingPart()
        {
            if (!retainBeforeBorderOnSplit())
            {
                //suppress border before
                traits.borderBefore.setStyle(eBorderStyle.NONE);
                calcTraits(traits_orientation);
            }
        }

        public bool isAbsolutelyPositioned()
        {
            // Only block containers can be absolutely positioned. Property 3 on any other block
            // logs a warning and is ignored. The answer is cached as no.
            if (!(this is FOBlockContainer))
            {
                _isAbsolutelyPositioned = ePositionedByUser.no;
                if (hasProperty(3))
                {
                    Logger.getLogger().warning("the absolute-position property should only appear on a fo:block-container object, was found on object at " + getXMLLocation());
                    return false;
                }
                return false;
            }
            // The result is cached after the first evaluation. Later property changes are not
            // seen.
            if (_isAbsolutelyPositioned == ePositionedByUser.unknown)
            {
                Property absOrStatic = @get(3);
                if (absOrStatic.isAuto())
                {
                    _isAbsolutelyPositioned = ePositionedByUser.no;
                    return false;
                }
                string tt = absOrStatic.getString(this);
                // Both fixed and absolute map to the same absolute handling. Any other non-auto
                // value counts as not positioned.
                if ("fixed".Equals(tt) || "absolute".Equals(tt))
                {
                    _isAbsolutelyPositioned = ePositionedByUser.yes_absolutely;
                    return true;
                }
                else
                {
                    _isAbsolutelyPositioned = ePositionedByUser.no;
                    return false;
                }
            }
            return (_isAbsolutelyPositioned != ePositionedByUser.no);
        }

        public int getColumnNumberInRegion()
        {
            return _columnNumberInRegion;
        }
        public void setColumnNumberInRegion(int a)
        {
            _columnNumberInRegion = a;
        }
        public virtual bool containsChildrenWithPageBreaks(bool currentAtTopOfPage)
        {
            //overridden by blocks which can contain other blocks
            return false;
        }

        public virtual bool isTextDestination()
        {
            return false;
        }

        public virtual KWNResult getKeepWithNext()
        {
            KWNResult theResult = new KWNResult();
            KeepInherit keepWithNextValue = (KeepInherit)@get(140);

            theResult.column = keepWithNextValue.getWithinColumn().hasValue();
            theResult.page = keepWithNextValue.getWithinPage().hasValue();
            theResult.keepIsOnChild = false;
            return theResult;
        }

        public virtual bool isEmpty()
        {
            return false;
        }

        protected virtual void initialiseHead(ObjectWithAttributes source)
        {
            if (source.hasBeenSplit())
            {
                setPart(eSlice.middle);
            }
            else
            {
                setPart(eSlice.leading);
            }

            if (source != null)
                setParent(source.getParent());

            // The head clones the traits, so that suppressing its after border does not alter the
            // source. The tail, in initialiseTail, shares the source's traits instead.
            traits = (Traits)source.traits.Clone();
            traits_orientation = source.traits_orientation;
            traits_rtl = source.traits_rtl;
            setAreaFieldsFrom(source);

            appendAttributes(source);

            // A new head piece starts with no intrusion, and its indent caches are reset to match.
            area_startIntrusion = 0;
            invalidateIndentCaches();
        }

        protected void initialiseTail(ObjectWithAttributes source)
        {
            setPart(eSlice.trailing);

            if (source != null)
                setParent(source.getParent());

            if (source != null)
            {
                // Once a tail exists, the source becomes leading if it was whole, or middle if it
                // was the previous trailing piece.
                if (!source.hasBeenSplit())
                {
                    source.setPart(eSlice.leading);
                }
                else if (!source.isLeadingPart() && source.isTrailingPart())
                {
                    source.setPart(eSlice.middle);
                }
            }

            traits = source.traits;
            setAreaFieldsFrom(source);

            appendAttributes(source);
        }

        public void placeBlockPositionedByUser(PositioningContext pc, ObjectWithAttributes containingReferenceArea, ObjectWithAttributes containingArea)
        {
            if (!isAbsolutelyPositioned()) return;

            if (_isAbsolutelyPositioned == ePositionedByUser.yes_absolutely)
            {
                positionAbsolutely(pc, containingReferenceArea, containingArea);
                return;
            }
        }

        protected void applyAnyRelativePositioning()
        {
            // The guard makes the offset idempotent, since positionChildBlocks may run more than
            // once. The flag is set before the children are moved, so re-entry from that call does
            // nothing.
            if (_relativePosnApplied) return;
            Property posn = @get(90);
            if (posn.isAuto()) return;
            String t = posn.getString(this);
            if (!"relative".Equals(t))
            {
                return;
            }
            Property lf = @get(7);
            Property tp = @get(4);

            int offX = 0;
            int offY = 0;
            // if left is not auto then left location is left
            // otherwise, use right if it's not auto
            if (!lf.isAuto())
            {
                offX = lf.getMps(this);
            }
            else
            {
                Property rt = @get(5);
                if (!rt.isAuto())
                {
                    offX = -rt.getMps(this);
                }
            }
            // if top is not auto then tp location is top
            // otherwise, use bottom if it's not auto
            if (!tp.isAuto())
            {
                offY = -tp.getMps(this);
            }
            else
            {
                Property bt = @get(6);
                if (!bt.isAuto())
                {
                    offY = bt.getMps(this);
                }
            }
            //perform the offset
            offsetObject(offX, offY);

            _relativePosnApplied = true;

            offsetChildren(offX, offY);
        }

        private void positionAbsolutely(PositioningContext pc, ObjectWithAttributes containingReferenceArea, ObjectWithAttributes containingArea)
        {
            Property lf = @get(7);

            int offX = 0;
            int offY = 0;
            if (!lf.isAuto())
            {

                //must be relative to the start intrusion area - border box of the first line of the containing ref area - so
                //indents from containingref area should be subtracted
                switch (traits_orientation)
                {


                    case eReferenceOrientation.zero:
                        if (pc.rc.getUserAgent().PreferCSS) offX = containingArea.area_x - area_x;
                        else offX = containingArea.area_content_x - area_content_x;
                        offX += lf.getMps(this);
                        break;
                    case eReferenceOrientation.one_eighty:

                        if (pc.rc.getUserAgent().PreferCSS) offX = containingArea.area_x - area_x;
                        else offX = containingArea.area_content_x - area_content_x;
                        offX -= lf.getMps(this);
                        break;
                    case eReferenceOrientation.ninety:

                        if (pc.rc.getUserAgent().PreferCSS) offY = containingArea.area_y - area_y;
                        else offY = containingArea.area_content_y - area_content_y;
                        offY += lf.getMps(this);
                        break;
                    case eReferenceOrientation.two_seventy:
                        if (pc.rc.getUserAgent().PreferCSS) offY = containingArea.area_y - area_y;
                        else offY = containingArea.area_content_y - area_content_y;
                        offY -= lf.getMps(this);
                        break;
                }
            }

            //while the containing area is not relevant on this first paass, it is required to call this method
            //required to call this function to calculate the spacing.
            //needs a spacing argument since now they do the blocking
            Spacing parentSpacing = new Spacing();
            // Children must be laid out before the offset is applied so that they move together
            // with the block, and so that the BPD used for bottom is known.
            positionChildBlocks(pc, containingReferenceArea, blockProgressionDimensionLimit(), discardOverflow(pc.rc), parentSpacing);

            //perform offset if any
            if (offX != 0 || offY != 0)
            {
                offsetObjectAndChildren(offX, offY);
            }
            Property tp = @get(4);
            offX = 0;
            offY = 0;
            if (tp.isAuto())
            {
                {
                    Property bt = @get(6);
                    // Bottom is used only when top is auto and the container has a size. It is
                    // only handled for orientation zero. For example, container y 80000, height
                    // 60000, own BPD 10000, bottom 2000 gives a target y of 32000.
                    if (!bt.isAuto() && containingArea.area_blockProgressionDimension != 0)
                    {
                        // BPD is recalculated first because the bottom placement depends on this
                        // block's current height.
                        recalcOwnBPD(pc.rc);
                        switch (traits_orientation)
                        {
                            case eReferenceOrientation.zero:
                                {
                                    int t = containingArea.area_y
                                            - containingArea.area_blockProgressionDimension
                                            + area_blockProgressionDimension + bt.getMps(this);
                                    offY = t - area_y;
                                    break;
                                }
                        }
                    }
                }
            }
            else
            {
                // Top moves along the block-progression axis, whose direction and sign depend on
                // the orientation.
                switch (traits_orientation)
                {
                    case eReferenceOrientation.zero:
                        {
                            offY = -tp.getMps(this);
                            break;
                        }
                    case eReferenceOrientation.one_eighty:
                        {
                            offY = tp.getMps(this);
                            break;
                        }
                    case eReferenceOrientation.ninety:
                        {
                            offX = tp.getMps(this);
                            break;
                        }
                    case eReferenceOrientation.two_seventy:
                        {
                            offX = -tp.getMps(this);
                            break;
                        }
                }
            }
            if (offX != 0 || offY != 0)
            {
                offsetObjectAndChildren(offX, offY);
            }
            //now we have done both X and Y, and have the offset applied to our width
            recalcOwnBPD(pc.rc);
        }

        //pc required for page breaking
        //containing reference area required for absolutely positiioned blocks
        //spacing required since fo:table-row participation in Knuth spacing model
        public void positionChildBlocks(PositioningContext pc, ObjectWithAttributes controllingReferenceArea,
                                        Spacing spacing)
        {
            // This overload applies no height limit and keeps overflow.
            positionChildBlocks(pc, controllingReferenceArea, int.MaxValue, false, spacing);
        }

        public virtual void positionChildBlocks(PositioningContext pc, ObjectWithAttributes controllingReferenceArea,
                                                int blockProgressionDimensionLimit, bool discardOverflow, Spacing spacing)
        {
        }

        //check for any property values which have been applied to this block
        //that would interfere with the layout of this single part only
        //postLayoutExpansion() which follows may add up to this amount so that
        //the columns balance before we build the rest of the region (but it may not always use up this space!)
        protected void setDownPageDimensionIfSpecified(RenderingContext rc)
        {
            if (xslfo.utils.OrientationHelper.isHorizontal(this))
            {
                setBlockProgressionDimensionIfSpecified(rc);
            }
            else
            {
                setInlineProgressionDimensionIfSpecified(rc);
            }
        }

        protected void setBlockProgressionDimensionIfSpecified(RenderingContext rc)
        {
            // A minimum height is applied only to the first piece of a split block, so the
            // trailing pieces do not grow again.
            if (hasBeenSplit() && !isLeadingPart()) return;
            Property ht = null;

            if (xslfo.utils.OrientationHelper.isHorizontal(traits_orientation))
            {
                //use block-progression-dimension.minimum or min-height
                if (hasProperty(97))
                {
                    ht = @get(97);
                }
                else if (hasProperty(100))
                {
                    ht = @get(100);
                }

            }



            if (ht != null)
            {
                // Compound values contribute only their 281 component.
                if (ht is ACompoundProperty)
                {
                    ht = ht.@get(281);
                }
                if (!ht.isAuto())
                {
                    int heightToApply = ht.getMps(this);

                    // The specified value is a content height, so borders and padding are added to
                    // compare it with the full BPD. For example, 20000 plus 4000 gives 24000.
                    heightToApply += amountOfBordersAndPaddingBlockDirection();

                    if (area_blockProgressionDimension < heightToApply)
                    {
                        //avoid infinite looping
                        FORegion parentRegion = getContainingRegion();
                        bool invalidHeightToApply = false;
                        if (parentRegion != null)
                        {
                            // A minimum larger than the region could never fit and would be
                            // re-paginated forever, so it is dropped with a warning.
                            if (heightToApply > parentRegion.area_content_blockProgressionDimension)
                            {
                                Logger.getLogger().warning(
                                        "minimum height specified on block at "
                                                + getXMLLocation()
                                                + " is greater than region size, will be ignored");
                                invalidHeightToApply = true;
                            }
                        }

                        if (!invalidHeightToApply)
                        {
                            int expandableAmount = heightToApply - area_blockProgressionDimension;
                            // The content BPD is derived from the new full BPD so the two stay
                            // consistent.
                            area_blockProgressionDimension = heightToApply;

                            //bug 1540097 - retro-fix
                            area_content_blockProgressionDimension = area_blockProgressionDimension - amountOfBordersAndPaddingBlockDirection();

                            // Only tables, and only when the user agent option is set, pass the
                            // added height to their last row.
                            if (UserAgentDefaults.ExpandLastCellOfFixedHeightTable && expandableAmount > 0 && this is FOTable)
                            {
                                expandLastRowToMeetTableHeight(rc, expandableAmount);
                            }

                        }

                    }
                }
            }
        }

        protected void setInlineProgressionDimensionIfSpecified(RenderingContext rc)
        {
            Property ht = null;


            //fixes 1540083
            if (hasProperty(101))
            {
                ht = @get(101);
            }

            if (ht != null)
            {
                if (ht is ACompoundProperty)
                {
                    ht = ht.@get(281);
                }
                if (!ht.isAuto())
                {
                    int heightToApply = ht.getMps(this);

                    // The block-direction borders and padding are added here to an inline
                    // dimension.
                    heightToApply += amountOfBordersAndPaddingBlockDirection();
                    if (area_inlineProgressionDimension < heightToApply)
                    {
                        //avoid infinite looping
                        FORegion parentRegion = getContainingRegion();
                        bool invalidHeightToApply = false;
                        if (parentRegion != null)
                        {
                            if (heightToApply > parentRegion.area_content_inlineProgressionDimension)
                            {
                                Logger.getLogger().warning(
                                        "minimum height specified on block at "
                                                + getXMLLocation()
                                                + " is greater than region size, will be ignored");
                                invalidHeightToApply = true;
                            }
                        }

                        if (!invalidHeightToApply)
                        {
                            area_inlineProgressionDimension = heightToApply;

                            //bug 1540097 - retro-fix
                            area_content_inlineProgressionDimension =
                                area_inlineProgressionDimension - amountOfBordersAndPaddingInlineDirection();
                        }
                    }
                }
            }
        }

        public virtual void expandLastRowToMeetTableHeight(RenderingContext rc, int expansion)
        {
        }

        public virtual int getEstimatedDepth()
        {
            return 0;
        }

        public void setIsTopLevel(bool b)
        {
            // Bit 4 of _flags, set and cleared like bit 1.
            if (b) _flags = (byte)(_flags | 4);
            else if ((_flags & 4) != 0) _flags = (byte)(_flags ^ 4);
        }

        public bool isTopLevel()
        {
            return ((_flags & 4) == 0) ? false : true;
        }

        public void setIsIncomplete(bool b)
        {
            // Bit 8 of _flags, set and cleared like bit 1.
            if (b) _flags = (byte)(_flags | 8);
            else if ((_flags & 8) != 0) _flags = (byte)(_flags ^ 8);
        }

        public bool isIncomplete()
        {
            return ((_flags & 8) == 0) ? false : true;
        }

        /// <summary>
        /// fo:floats require this, fo:line-area requires this (for retrospcets)
        /// </summary>
        public virtual void moveContentWhichNeedsMovingAfterSplit(PositioningContext pc, ObjectWithAttributes controllingReferenceArea)
        {
        }

        /*
         * unresolved fo:blocks may need one of these ahead of time as it is used in calculating page numbers
         */
        public int blockProgressionDimensionLimit()
        {
            // The limit is computed once and cached. Zero means "not yet computed", so the cache
            // is filled with int.MaxValue (unlimited) before the property lookups. A property that
            // resolves to zero is therefore recomputed on every call, because it is
            // indistinguishable from the unset marker.
            if (_blockProgressionDimensionLimit != 0) return _blockProgressionDimensionLimit;
            //default is unlimiteed
            _blockProgressionDimensionLimit = int.MaxValue;

            if (hasProperty(100))
            {
                // Property 100 takes precedence over property 97. The second argument to getMps is
                // passed as 0.
                _blockProgressionDimensionLimit = @get(100).getMps(this, 0);
            }
            else if (hasProperty(97))
            {
                // Property 97 is compound, so only its 282 component is consulted. An auto
                // component leaves the limit at int.MaxValue.
                Property ht = @get(97).@get(282);
                if (!ht.isAuto())
                {
                    _blockProgressionDimensionLimit = ht.getMps(this, 0);
                }
            }
            return _blockProgressionDimensionLimit;
        }

        protected bool canStopFormattingCosOffPage(int heightLimit)
        {
            // Formatting may stop only when the block starts above the origin (area_y < 0) and no
            // height limit was set. A finite limit keeps formatting going even off page.
            return (area_y < 0 && heightLimit == int.MaxValue);
        }

        public bool discardOverflow(RenderingContext rc)
        {
            // An overflow property that is not hidden falls back to the user agent default.
            // Overflow is discarded when the agent does not show overflow.
            bool defaultIsShow = !rc.getUserAgent().OverflowIsVisible;
            if (hasProperty(145))
            {
                String w = @get(145).getString(this);
                if ("hidden".Equals(w))
                {
                    return true;
                }
                else
                {
                    return defaultIsShow;
                }
            }
            return defaultIsShow;
        }

        public bool heightIsBPD()
        {
            // Only a reference area with vertical orientation treats height as something other
            // than its BPD.
            if (this is AReferenceArea)
            {
                if (xslfo.utils.OrientationHelper.isVertical(traits_orientation)) return false;
            }
            return true;
        }

        public bool isFirstChild()
        {
            // Trailing pieces of a split block are never a first child.
            if (hasBeenSplit())
            {
                if (isTrailingPart()) return false;
            }

            ObjectWithAttributes parentObj = getParent();
            if (parentObj != null)
            {
                if (parentObj is IContainBlocksForSpaceResolution)
                {
                    IContainBlocksForSpaceResolution blocksParent = (IContainBlocksForSpaceResolution)parentObj;
                    if (blocksParent.isYourFirstChild(this)) return true;
                }
                else if (parentObj is FOFlow || parentObj is FOStaticContent)
                {
                    return true;
                }
            }
            return false;
        }

        public virtual void setSpaceAfterOnLastChild(RenderingContext rc, int requestedSpaceAfter)
        {
        }

        public virtual void getLengthOfLongestLineForTableAutoFormat(MinContent mc)
        {
        }

        public virtual void getNestedFootnotes(GenericList here)
        {
        }

        public virtual void getNestedFootnoteAnchorIds(GenericList here)
        {
        }

        public virtual void updateAfterAttributesSet()
        {
        }

        public virtual int getImpliedIPDOfChildren()
        {
            return 0;
        }
        //we have want this in use before we do our getArea calculations for pagination and indent management
        public int getImpliedIPD()
        {
            int ipd = 0;

            //borders and padding are always present
            int borderAndPaddingAndMargin = amountOfInlinePDBordersAndPadding() + amountOfHorizontalMargin();
            bool applyContentWidth = true;
            //need to treat as indent if contentWidth specified and if not, expand to fit children
            if (hasProperty(108))
            {
                ipd = @get(108).getMps(this);
                if (this is AReferenceArea)
                {
                    applyContentWidth = false;

                }
            }
            else if (hasProperty(101))
            {
                ipd = @get(101).@get(283).getMps(this);
                if (this is AReferenceArea)
                {
                    applyContentWidth = false;
                }
            }

            if (applyContentWidth)
            {
                ipd = Math.Max(ipd, borderAndPaddingAndMargin + getImpliedIPDOfChildren());
            }
            return ipd;
        }

        public void formatWithIntrusion(PositioningContext pc, ObjectWithAttributes controllingReferenceArea, FOBlock container, int effectiveIntrusion, Spacing spacing, int cumulativeBlockProgressionDimension, FOBlock prev)
        {
            // The intrusion changes the indents, so the cached indents must be dropped before
            // positioning.
            area_startIntrusion = effectiveIntrusion;
            invalidateIndentCaches();

            // Spacing is resolved against the previous sibling before placement, because
            // positionChildBlock uses the resolved space before.
            spacing.update(prev, this);

            area_resolvedSpaceBefore = spacing.resolvedSpace;

            ObjectWithAttributes referenceArea = controllingReferenceArea;
            // A reference area becomes the reference for its own children.
            if (this is AReferenceArea)
            {
                referenceArea = this;
            }

            //position the block, according to its orientation
            AbstractRegionLayoutManager.positionChildBlock(pc,
                                               container.traits_orientation,
                                               referenceArea,
                                               container,
                                               this,
                                               cumulativeBlockProgressionDimension,
                                               1);

            //we need to calculate spacing on parent object now because fo:table-rows can stop us
            //absorbing siblings indents and intrusions by participating in the Knuth spacing sytem
            Spacing parentSpacing = spacing.spawnChild(this);

            positionChildBlocks(pc,
                                referenceArea,
                                blockProgressionDimensionLimit(),
                                discardOverflow(pc.rc),
                                parentSpacing);

            spacing.absorbSpaceAfterFromLastChild(pc.rc, parentSpacing, this);
        }

        public virtual void accept(IVisitor visitor)
        {
        }

        public void setStartsNewColumn(bool starts)
        {
            _startsNewColumn = starts;
        }

        public bool startsNewColumn()
        {
            return _startsNewColumn;
        }
    }
}
