namespace ibex4.formattingobjects;

using System;
using collections;
using constants;
using intermediateformat;
using layout;
using logical;
using renderer;
using utils;
using utils.columnwidthcalcs;
using interfaces;
using destinations.pdf.writers;

// common class for fo:table-cell, fo:float, fo:block-container, fo:list-item, body, 

abstract class BlockWithBlockLevelChildren: BlockLevelNode, IContainBlocks, IPDFWritable, IHasVerticalChildren, IHasChildren, System.Collections.IEnumerable
{
    /// <summary>
    /// Children are kept in document order; layout, enumeration, splitting and the last-child
    /// checks all depend on that order.
    /// </summary>
    protected GListBase<BlockLevelNode> _children = new GListBase<BlockLevelNode>();

    public BlockWithBlockLevelChildren(RenderingContext rc):base(rc) {
        // empty
    }
    
    /// <summary>
    /// Lays out the children one after another down the page, adding each child's allocation plus
    /// its resolved space before and after to this container's running block-progression total.
    /// Returns false when the running total goes past the point where formatting may stop, so the
    /// caller knows this container did not finish.
    /// </summary>
    public override bool position_child_elements_impl(RenderingContext rc, ibex4.collections.AreaStack stack, int limit, bool discardOverflow, Spacing spacing, int current_column_number_zerobased)
    {
        // A reference area starts a fresh context, so floats recorded for it are cleared before
        // its children are placed.
        if( this is AReferenceArea) { // normally this should be a leaf because a reference area usually stops formatting because it's full.  
            clear_floats_contained_in_this_ref_area();
        }

        int i = 0;
        bool ret = true;

        // Worked out once before the loop, because the stop test needs the absolute position,
        // which is this offset plus the running total.
        int thisCumOffsetFromRegionV = this.getCumulativeOffsetFromRegionV(stack);
        BlockLevelNode previousChild = null;
        while (i < _children.size())
        {
            BlockOrInlineLevelNode b = _children.getAt(i); // this should be either a blocklevelnode of an inlinelevelnode.  it should handle an inlinelevelnode;
            // Traits are calculated before spacing is resolved, because the spacing and
            // positioning below read them.
            b.calcTraits();
            BlockLevelNode thisChild = (BlockLevelNode)b; // not sure we need to do this cast.  np.
            // Encroachment and indent caches are reset because the same child may be laid out
            // again after a split or a re-layout, and stale values would shift it.
            thisChild.start_encroachment = 0;
            thisChild.invalidateIndentCaches();

            // remember: spacing, is responsible for the accumulation of the spaces between this block and the previous one.
            // and this code is calling handle_space which is reponsible for accumuluating this value for the next element.
            spacing.update(previousChild, thisChild, previousChild == null);
            // Must be set before position_child_block, which places the child using its space
            // before.
            thisChild.space_before = spacing.getResolvedSpace();


            ObjectWithAttributes areaForChild = stack.getReferenceArea(); // this could be printed out to the PDF but this isn't used in PDF.

            thisChild.calcBackgroundTraits();
            LayoutManager.position_child_block(rc, stack, thisChild, this.cumulative_block_progression_dimension, current_column_number_zerobased);
            // The child gets its own spacing context so that space collapsing inside it does not
            // merge with its siblings. Its trailing space is taken back into this context once the
            // child is done.
            Spacing spacingChild = spacing.spawnChild(thisChild);

            int limitChild =  thisChild.getBlockProgressionDimensionLimit(); // I think children only need to know about the children under them, not the length of the rest of this container.   That would be simpler but lead to different spacings than Apache.
            bool discardOverflowChild = thisChild.getDiscardOverflow(rc);

            thisChild.position_child_blocks(rc, stack, limitChild, discardOverflowChild, spacingChild, current_column_number_zerobased);
            spacing.absorbSpaceAfterFromLastChild(rc, spacingChild, thisChild);
            
            
            // Absolutely positioned children neither advance the running total nor become the
            // previous child, so the spacing of the next sibling is resolved against the last
            // in-flow child.
            if( ! thisChild.getIsAbsolutelyPositioned() ) {
                // For example, an allocation of 12000 with 3000 before and 1500 after advances the
                // total by 16500.
                int incrementer = thisChild.allocation_block_progression_dimension + thisChild.space_before + thisChild.space_after;
                this.cumulative_block_progression_dimension += incrementer;
           
                // The test uses the position reached after this child, so the child that crosses
                // the limit is kept and the ones after it are not placed.
                bool shouldStopThisContainer = ChildPlacer.getCanStopFormattingBecausePointIsOffRegion(stack, limit, this, thisCumOffsetFromRegionV + this.cumulative_block_progression_dimension);
                if( shouldStopThisContainer ) { 
                    ret = false;
                    break;
                }
                // Only set after the stop test; on a break it is not needed.
                previousChild = thisChild;
            }
            i++;
        }
        
        // Also runs after a break, so the container's size reflects the children placed so far.
        recalculate_own_block_progression_dimension(rc );
        return ret;
    }

    public void add(BlockLevelNode child)
    {
        _children.push_back(child);
    }
    
    public override void recalcOwnBPDAfterLockCheck(RenderingContext rc)
    {
        bool recalculateBPDFromChildren = true; // this is true when this container's height is determined by its children.  
        // Reset first, because this may run again after children are added, removed or resized;
        // accumulating without the reset would double-count them.
        this.content_block_progression_dimension = 0; // for this container.
        if( ! this._children.empty()) {
            foreach (BlockLevelNode child in _children)
            {
                if( ! child.getIsAbsolutelyPositioned() ) { // absolutely positioned children aren't included in the content block progression dimension.
                    this.content_block_progression_dimension += child.allocation_block_progression_dimension + child.space_before + child.space_after;
                }
            }
        }
    
        // A specified block-progression dimension is applied after the children have been summed.
        this.setBlockProgressionDimensionIfSpecified(bParentIsReferenceArea: false);

        if (recalculateBPDFromChildren)
        {
            // have to add system total because this container may have borders and padding
            if( this.content_rotation_ccw_degrees == 0 || this.content_rotation_ccw_degrees == 180) {
                // Allocation is content plus borders and padding only when the content is not
                // turned sideways. At 90 or 270 degrees the allocation is left as it was.
                this.allocation_block_progression_dimension = content_block_progression_dimension + getBordersAndPaddingBlockProgressionDimension();
            }
        }
    }

    public virtual ibex4.interfaces.IPDFWriter getWriter() {
        return PDFBlockWithBlockLevelChildrenWriter.getInstance();
    }

    public override void performPostLayoutExpansionAndAlignment(RenderingContext rc)
    {
        // this is a major difference between block formatting objects and inline formatting objects.
        // vertical alignment doesn't automatically happen for all inline stuff, just for certain kinds of
        // inlines.
        if( this is  AReferenceArea) {
            // Vertical alignment applies only to reference areas, and only when the context
            // supplies a helper for this node.
            VerticalAlignmentHelperForBlockWithBlockLevelChildren vHelper = rc.getVerticalAlignmentHelper(this);
            if( vHelper != null ) {
                vHelper.align(this);
            }
        }
        
        // Relative offsets are applied to this node before its children are handled, in the same
        // top-down order.
        this.applyAnyRelativePositioning();
        this.performPostLayoutExpansionAndAlignmentOfChildren(rc);
    }

    protected void performPostLayoutExpansionAndAlignmentOfChildren(RenderingContext rc)
    {
        foreach (BlockLevelNode child in this._children)
        {
            BlockLevelNode b = child; // I had to do this for some reason, why couldn't I use the foreach to avoid it?
            b.performPostLayoutExpansionAndAlignment(rc);
        }
    }

    public override object getHorizontalChildrenWhichWouldNeedToSplitForThisToSplit() // some containers can't split because they contain inlinelevels which can't split in that manner with page breaking
    {
        return null; // this container's content will always split no matter where we break it, so this returns null always
    }
    
    protected sealed override System.Collections.IEnumerable getChildrenDownPageForSplitting()
    {
        // The node enumerates its own children, so splitting walks the same list that layout uses.
        return this;
    }

    public override void getLengthOfLongestLineForTableAutoFormat(MinContent mc)
    {
        if( this.empty() ) {
            return;
        }

        foreach(BlockLevelNode bln in this._children) { 
            bln.getLengthOfLongestLineForTableAutoFormat(mc);
        }
    }

    public override bool getCanContainBlockLevelChildren()
    {
        return true;
    }

    /// <summary>
    /// List item bodies and labels return false, so the writer draws no background or borders of
    /// their own.
    /// </summary>
    public virtual bool getGeneratesAnyAreasOtherThanChildren()
    {
        return true;
    }

    // deprecate this, do not use
    public override void setSpaceAfterOnLastChild(RenderingContext rc, int requestedSpaceAfter)
    {
        if (this.empty())
        {
            return;
        }
        // Changing the last child's space after alters this container's total, so it is
        // recalculated.
        ObjectWithAttributes ea = _children.last();
        ea.space_after = requestedSpaceAfter;
        recalculate_own_block_progression_dimension(rc);
    }
    
    // our parent has passed us the tree below, with a limit.   return the auto data.
    // mimic block containing block level children code
    public override AutoData getCalculateAutoDataImpl( RenderingContext rc, int depth ) {
        // Returned as-is when widths are specified, without visiting the children.
        AutoData ret = new AutoData(); // min length and max length.
        if( this.checkForSpecifiedWidths(ret) ) {
            return ret;
        }
        
        foreach (BlockOrInlineLevelNode inherited in _children)
        {
            if( inherited is BlockLevelNode ) {
                // this line is why we don't need any table funcitons in block:
                AutoData returnedBlockData = inherited.getCalculateAutoDataImpl(rc, depth);
                // not sure escape layout exception works here, I added the line in the if, this doesn't seem
                // to work here the same way it does in bodyhelper.  
                if( returnedBlockData != null ) {
                    // we want to keep track of the length that this child is going to set the outdoor width of the
                    // container to.
                    int inlinePBMAfter = this.getBorderAndPaddingInline();
                    // Adds this container's inline borders and padding to the child's longest
                    // word, so the minimum width includes this container's edges.
                    returnedBlockData.longest_word_mps += inlinePBMAfter;

                    if( ret != null ) {
                        // Children stack vertically, so the container needs the widest child, not
                        // the sum of the children.
                        ret.all_words_mps = Math.Max(ret.all_words_mps, returnedBlockData.all_words_mps);
                        ret.longest_word_mps = Math.Max(ret.longest_word_mps, returnedBlockData.longest_word_mps);
                        // are these maxima correct?
                        ret.maximum_width_specified = Math.Max(ret.maximum_width_specified, returnedBlockData.maximum_width_specified);
                        ret.minimum_width_specified = Math.Max(ret.minimum_width_specified, returnedBlockData.minimum_width_specified);
                        
                    }
                }
            } 
        }

        return ret;
    }
    
    
    public ObjectWithAttributes getFirstChild() { 
        if(ibex4.collections.GenericList.empty(_children) ) {
            return null;
        }
        return _children.first();
    }

    public ObjectWithAttributes first()
    {
        if( ibex4.collections.GenericList.empty(_children)) { 
            return null;
        }
        return _children.first();
    }
    
    public void push_back(BlockLevelNode child)
    {
        _children.push_back(child);
    }
    
    public override void accept(IVisitor visitor)
    {
        visitor.push(this);
        visitor.visit(this);
        
        // A visitor that reports it is finished stops the descent into children, but pop still
        // runs to keep the visitor's stack balanced.
        if (!visitor.getFinished())
        {
            if( !ibex4.collections.GenericList.empty(_children) ) 
            {
                _children.accept(visitor);
            }
        }            
        visitor.pop();
    }

    
    public int getCountOfChildren()
    {
        return ibex4.collections.GenericList.size(_children);
    }

    public int getCountOfVerticalChildren()
    {
        return ibex4.collections.GenericList.size(_children);
    }
    
    
    public ObjectWithAttributes getLastChild()
    { 
        if(ibex4.collections.GenericList.empty(_children) ) {
            return null;
        }
        return _children.last();
    }

    
    public override bool empty()
    {
        return ibex4.collections.GenericList.empty(_children);
    }

    
    public override object Clone()
    {
        BlockWithBlockLevelChildren t = (BlockWithBlockLevelChildren)base.Clone();

        // where .Clone is used, there is no difference between an empty collection and a null collection
        if (_children != null)
        {
            // The collection is cloned and then re-parented, so the copied children report the
            // clone as their parent and not the original.
            t._children = (GListBase<BlockLevelNode>)_children.Clone();
            FormattingHelper.setParentOfAllChildrenInCollection(t, t._children);
        }
        return t;
    }

    public object remove_first()
    {
        if (_children != null && _children.empty() == false ) {
            return _children.remove_first();
        }

        return null;
    }

    public void remove_last()
    {
        if (_children != null) {
            _children.remove_last();
        }
    }

    public System.Collections.IEnumerator GetEnumerator()
    {
        if (_children == null) {
            return new GenericList().GetEnumerator();
        }
        return _children.GetEnumerator();
    }

    public BlockLevelNode getAt (int index)
    {
        // Negative indexes are not checked here; they are left to the collection.
        if (_children == null || _children.size() <= index) {
            throw new IndexOutOfRangeException();
        }
        return (BlockLevelNode) _children.getAt(index);
    }
    
    public override bool getShouldBreakAfterOnThisObjectBePromoted(ObjectWithAttributes child)
    {
        // A break-after is promoted only from the last child, and only once this node has been
        // completely loaded, because before that the last child may not be final.
        return ( this.getCompletelyLoaded() && _children != null && Object.ReferenceEquals(child, getLastChild()));
    }

}
