/*
 * Lays out an fo:table-and-caption, which holds at most one caption and one table, according to
 * its caption-side. The caption sits above the table for top, below it for undefined, and beside
 * it for left or right. updateAfterAttributesSet must run before layout, because _caption_side
 * picks both the positioning routine and the adaptor that SolutionHelper uses to break the pair
 * across pages. After the children are placed, recalcOwnBPD adds their heights when they are
 * stacked and takes the larger one when they are side by side. Post-layout alignment then
 * stretches side-by-side children to one height and shifts narrower children for right or center
 * text-align.
 */
using System;
using System.Collections;
using ibex4.constants;
using ibex4.layout;
using ibex4.logging;
using ibex4.renderer;
using ibex4.collections;
using ibex4.destinations.pdf.writers;
using ibex4.logical;
using ibex4.interfaces;
using ibex4.regions;
using ibex4.properties;
using ibex4.utils;
using ibex4.utils.helpers;

namespace ibex4.formattingobjects
{
    /// <summary>
    /// Shared adaptor that gives SolutionHelper its view of a table-and-caption. The subclasses
    /// override the child order, first and remove_first for each caption side, and the horizontal
    /// subclass switches layout to side by side.
    /// </summary>
    internal abstract class SolutionHelperAdaptor_FOTableAndCaption : SolutionHelperAdaptor
    {
        /// <summary>
        /// The node being split. The subclasses read and detach its caption and table through this
        /// field.
        /// </summary>
        protected FOTableAndCaption _t_and_c;
        /// <summary>
        /// Cached once in the constructor, so a table set later through setTable is not seen by the
        /// base first and getChildElementsRO.
        /// </summary>
        protected FOTable _inner_table;
        public SolutionHelperAdaptor_FOTableAndCaption(FOTableAndCaption block)
            :base(block)
        {
            _t_and_c = block;
            if (_t_and_c != null)
            {
                _inner_table = _t_and_c.getTable();
            }
        }
        public override bool empty() 
        {
            return _t_and_c.empty();
        }
        public override ObjectWithAttributes first()
        {
            // The base view looks through to the inner table's own children. With no table there
            // is nothing to offer.
            if (_inner_table == null)
                return null;
            return _inner_table.first();
        }
        public override ObjectWithAttributes remove_first()
        {
            if (_inner_table == null)
                return null;
            return _inner_table.first();
        }
        public override GenericListRO getChildElementsRO()
        {
            if (_inner_table == null)
                return null;
            return _inner_table.getChildren();
        }
        public override void addChildElementToHeadElement(BlockLevelNode head,  ObjectWithAttributes child)
        {
            // Only a caption or a table can be attached, and only to a table-and-caption head.
            // Anything else is dropped without an error.
            if (!(head is FOTableAndCaption) || 
                !( ((child is FOTableCaption) || (child is FOTable))))
                return;

            FOTableAndCaption foT = (FOTableAndCaption) head;
            if (child is FOTableCaption)
            {
                foT.setCaption((FOTableCaption)child);
                return;
            }
            if (child is FOTable)
            {
                foT.setTable((FOTable)child);
                return;
            }
        }
        public override Solution getClassSpecificSolution()
        {
            return new TableAndCaptionSplittingSolution(_t_and_c);
        }

        public override BlockLevelNode createObjectOfSameClass()
        {
            // Clone copies the caption and table only while the clone-children flag is set.
            // Clearing it here produces an empty shell that a split can fill. The flag is restored
            // afterwards so later full clones still copy the children, and the new shell gets the
            // flag set too.
            _t_and_c.setCloneChildren(false);
            FOTableAndCaption newObject = (FOTableAndCaption) _t_and_c.Clone();
            _t_and_c.setCloneChildren(true);
            if (newObject != null)
                newObject.setCloneChildren(true);

            return newObject;
        }

        public override bool getTypeCannotBeSplit(ObjectWithAttributes obj)
        {
            // A caption is treated as a unit that cannot be split. Only the table can break across
            // areas.
            if (obj is FOTableCaption)
                return true;
            return base.getTypeCannotBeSplit(obj);
        }

    }
    /// <summary>
    /// Adaptor for caption-side top. The caption is offered first and the table second.
    /// </summary>
    internal class SolutionHelperAdaptor_FOTableAndCaption_top : SolutionHelperAdaptor_FOTableAndCaption
    {
        public SolutionHelperAdaptor_FOTableAndCaption_top(FOTableAndCaption block)
            : base(block)
        {
        }

        public override ObjectWithAttributes first()
        {
            FOTableCaption caption = _t_and_c.getCaption();
            if (caption != null)
                return caption;

            FOTable table = _t_and_c.getTable();
            if (table != null)
                return table;

            // Returns null only when both caption and table are absent.
            return null;
        }

        /// <summary>
        /// Builds a new list on each call, so changes to the list do not affect the node.
        /// </summary>
        public override GenericListRO getChildElementsRO()
        {
            GenericList rval = new GenericList();

            FOTableCaption caption = _t_and_c.getCaption();

            if (caption != null)
                rval.push_back(caption);

            FOTable table = _t_and_c.getTable();

            if (table != null)
                rval.push_back(table);

            return rval;
        }

        /// <summary>
        /// Detaches the caption first through setCaption(null), then the table, so repeated calls
        /// empty the node in caption-then-table order.
        /// </summary>
        public override ObjectWithAttributes remove_first()
        {
            FOTableCaption caption = _t_and_c.getCaption();
            if (caption != null)
            {
                _t_and_c.setCaption(null);
                return caption;
            }
            
            FOTable table = _t_and_c.getTable();
            if (table != null)
            {
                _t_and_c.setTable(null);
                return table;
            }
            return null;
        }
    }
    /// <summary>
    /// Adaptor used for caption-side undefined, which is laid out with the caption below the table.
    /// The table comes first in every listing and in removal.
    /// </summary>
    internal class SolutionHelperAdaptor_FOTableAndCaption_bottom : SolutionHelperAdaptor_FOTableAndCaption
    {
        public SolutionHelperAdaptor_FOTableAndCaption_bottom(FOTableAndCaption block)
            : base(block)
        {
        }

        public override GenericListRO getChildElementsRO()
        {
            GenericList rval = new GenericList();

            FOTable table = _t_and_c.getTable();

            if (table != null)
                rval.push_back(table);

            FOTableCaption caption = _t_and_c.getCaption();

            if (caption != null)
                rval.push_back(caption);

            return rval;
        }

        public override ObjectWithAttributes first()
        {
            FOTable table = _t_and_c.getTable();
            if (table != null)
                return table;

            FOTableCaption caption = _t_and_c.getCaption();
            if (caption != null)
                return caption;

            return null;
        }

        /// <summary>
        /// The table is detached before the caption, the mirror of the top adaptor. A node with
        /// only a caption yields that caption on the first call.
        /// </summary>
        public override ObjectWithAttributes remove_first()
        {
            FOTable table = _t_and_c.getTable();
            if (table != null)
            {
                _t_and_c.setTable(null);
                return table;
            }

            FOTableCaption caption = _t_and_c.getCaption();
            if (caption != null)
            {
                _t_and_c.setCaption(null);
                return caption;
            }
            return null;
        }
    }
    /// <summary>
    /// Base for the left and right sides. It reports a non-vertical layout so the partial-solution
    /// and split code take their horizontal paths.
    /// </summary>
    internal class SolutionHelperAdaptor_FOTableAndCaption_horizontal : SolutionHelperAdaptor_FOTableAndCaption
    {
        public SolutionHelperAdaptor_FOTableAndCaption_horizontal(FOTableAndCaption block)
            : base(block)
        {
        }
        public override Solution getClassSpecificSolutionForChild(BlockLevelNode child)
        {
            // Each child gets the splitting solution that matches its own type. Any other child
            // gets null.
            if (child is FOTable)
                return new TableSplittingSolution(child);
            if (child is FOTableCaption)
                return new TableCaptionSplittingSolution(child);
            return null;
        }

        public override bool getLayoutIsVertical()
        {
            return false;
        }

        /// <summary>
        /// The side-by-side children are not consumed one at a time here, so first and remove_first
        /// always give null.
        /// </summary>
        public override ObjectWithAttributes first()
        {
            return null;
        }

        public override ObjectWithAttributes remove_first()
        {
            return null;
        }
    }
    /// <summary>
    /// Caption-side left. The caption is listed before the table, matching their order from left to
    /// right.
    /// </summary>
    internal class SolutionHelperAdaptor_FOTableAndCaption_left : 
        SolutionHelperAdaptor_FOTableAndCaption_horizontal 
    {
        public SolutionHelperAdaptor_FOTableAndCaption_left(FOTableAndCaption block)
            : base(block)
        {
        }
        public override GenericListRO getChildElementsRO()
        {
            GenericList rval = new GenericList();

            FOTableCaption caption = _t_and_c.getCaption();

            if (caption != null)
                rval.push_back(_t_and_c.getCaption());

            FOTable table = _t_and_c.getTable();

            if (table != null)
                rval.push_back(table);

            return rval;
        }

    }
    /// <summary>
    /// Caption-side right. The table is listed before the caption, matching their order from left
    /// to right.
    /// </summary>
    internal class SolutionHelperAdaptor_FOTableAndCaption_right : SolutionHelperAdaptor_FOTableAndCaption_horizontal
    {
        public SolutionHelperAdaptor_FOTableAndCaption_right(FOTableAndCaption block)
            : base(block)
        {
        }
        public override GenericListRO getChildElementsRO()
        {
            GenericList rval = new GenericList();

            FOTable table = _t_and_c.getTable();

            if (table != null)
                rval.push_back(table);

            FOTableCaption caption = _t_and_c.getCaption();

            if (caption != null)
                rval.push_back(_t_and_c.getCaption());

            return rval;
        }

    }
    /// <summary>
    /// The caption and table are held in separate fields rather than the generic child list. The
    /// enumerator, the visitor and the splitting overrides each expose them in their own order.
    /// </summary>
    internal class FOTableAndCaption : BlockWithBlockLevelChildren,
        ICloneable, IPDFWritable, SupportsPartialSolutions, IEnumerable
    {
        private FOTableCaption _caption;
        private FOTable _table;

        public FOTableAndCaption(RenderingContext rc): base(rc)
        {
        }
        public override object  Clone()
        {
            // The base clone copies both reference fields, so each branch below either deep-copies
            // them and re-parents the copies to the clone, or clears them so the clone does not
            // share children with this node.
            FOTableAndCaption rval = (FOTableAndCaption) base.Clone();
            if (getCloneChildren())
            {
                if (_caption != null)
                {
                    rval._caption = (FOTableCaption) _caption.Clone();
                    rval._caption.setParent(rval);
                }
                if (_table != null)
                {
                    rval._table = (FOTable) _table.Clone();
                    rval._table.setParent(rval);
                }
            }
            else
            {
                rval._caption = null;
                rval._table = null;
            }
            return rval;
        }

        public FOTableCaption getCaption()
        {
            return _caption;
        }
        public FOTable getTable()
        {
            return _table;
        }

        /// <summary>
        /// Sets the parent on the new caption but does not clear the parent of any caption it
        /// replaces. Passing null simply detaches.
        /// </summary>
        public void setCaption(FOTableCaption caption)
        {
            _caption = caption;

            if (_caption != null)
                _caption.setParent(this);
        }

        public void setTable(FOTable table)
        {
            _table = table;
            if (_table != null)
                _table.setParent(this);
        }

        public override string getDescriptionForErrorMessages()
        {
            return "table-and-caption";
        }

        /// <summary>
        /// Adds the borders and padding to each child's block size and its space before and after.
        /// For example, 2 + (3 + caption 20 + 3) + (0 + table 100 + 5) = 133.
        /// When the caption and table sit side by side, only the larger of the two is added.
        /// </summary>
        public override void recalcOwnBPDAfterLockCheck(RenderingContext rc)
        {
            // Starts from this node's own borders and padding. The children's heights, including
            // their resolved spaces, are added below.
            allocation_block_progression_dimension = getBordersAndPaddingBlockProgressionDimension();
            int captionBPD = 0;
            int tableBPD = 0;

            if (_caption != null)
            {
                captionBPD += _caption.space_before;
                captionBPD += _caption.space_after;
                captionBPD += _caption.allocation_block_progression_dimension;
            }
            if (_table != null)
            {
                tableBPD += _table.space_before;
                tableBPD += _table.space_after;
                tableBPD += _table.allocation_block_progression_dimension;
            }
            if (getHasMoreThanOneBlockHorizontally())
                allocation_block_progression_dimension += Math.Max(captionBPD, tableBPD);
            else
                allocation_block_progression_dimension += captionBPD + tableBPD;
            setBlockProgressionDimensionIfSpecified(false);
        }

        private void positionTableOrCaption(RenderingContext rc, BlockLevelNode tableOrCaption, 
            AreaStack stack, int blockProgressionDimensionLimit, bool discardOverflow, Spacing spacing, int cumulativeBlockProgressionDimension)
        {

            if (tableOrCaption == null)
                return;

            spacing.update(null, tableOrCaption, true);

            tableOrCaption.space_before = spacing.getResolvedSpace();

            LayoutManager.positionChildBlock(rc, stack, tableOrCaption, cumulativeBlockProgressionDimension);
            Spacing childSpacing = spacing.spawnChild(tableOrCaption);
            tableOrCaption.positionChildBlocks(rc, stack, tableOrCaption.getBlockProgressionDimensionLimit(),
                tableOrCaption.getDiscardOverflow(rc), childSpacing);
            
            spacing.absorbSpaceAfterFromLastChild(rc, childSpacing, tableOrCaption);
        }

        /// <summary>
        /// Used only for left or right layouts. The inner height is the allocation minus borders
        /// and padding: an allocation of 120 with 20 of borders and padding gives 100. Both
        /// children are then expanded to 100 so the caption and table end level.
        /// </summary>
        private void expandCellsToRowHeight()
        {
            int bpd = allocation_block_progression_dimension - getBordersAndPaddingBlockProgressionDimension();

            if (getHasMoreThanOneBlockHorizontally())
            {
                if (_caption != null)
                {
                    // The earlier expansion is cleared before expanding again, so repeated layout
                    // passes do not build on the last target.
                    _caption.clearExpansionToRowSize();
                    _caption.expandInRowBPDTo(bpd);
                }
                if (_table != null)
                {
                    _table.clearExpansionToRowSize();
                    _table.expandInRowBPDTo(bpd);
                }
            }
        }

        public override void performPostLayoutExpansionAndAlignment(RenderingContext rc)
        {
            // The relative-positioning step runs before the children are aligned and recursed
            // into.
            applyAnyRelativePositioning();

            string textAlign = getTextAlignConsideringWritingMode();
            eHorizontal halign = HorizontalAlignment.translate(rc, this, textAlign);

            int contentIPD = content_inline_progression_dimension;

            // Get the children sorted out
            if (getHasMoreThanOneBlockHorizontally())
                expandCellsToRowHeight();

            // A child narrower than the content width is shifted by the whole gap for right
            // alignment and by half of it for center. With a content width of 400 and a caption
            // 300 wide, the gap is 100, so center moves the caption by 50. Any other alignment
            // leaves it in place.
            if (_caption != null)
            {
                int space = contentIPD - _caption.allocation_inline_progression_dimension;
                if (space > 0)
                {
                    if (halign == eHorizontal.right)
                    {
                        _caption.offsetObject(space,0);
                    }
                    else if (halign == eHorizontal.center)
                    {
                        _caption.offsetObject(space/2,0);
                    }
                }
                // Each child runs its own post-layout pass after it has been offset, and the
                // caption's pass runs before the table's.
                _caption.performPostLayoutExpansionAndAlignment(rc);
            }
            if (_table != null)
            {
                int space = contentIPD - _table.allocation_inline_progression_dimension;
                if (space > 0)
                {
                    if (halign == eHorizontal.right)
                    {
                        _table.offsetObject(space,0);
                    }
                    else if (halign == eHorizontal.center)
                    {
                        _table.offsetObject(space/2,0);
                    }
                }
                _table.performPostLayoutExpansionAndAlignment(rc);
            }
        }

        public override IPDFWriter getWriter()
        {
            return new PDFFOTableAndCaptionWriter();
        }

        /// <summary>
        /// Only the table is offered for splitting. With no table the result is null instead of an
        /// empty list.
        /// </summary>
        protected override IList getChildrenForSplitting()
        {
            if (_table == null)
                return null;

            GenericList rval = new GenericList();
            rval.push_back(_table);

            return rval;
        }

        public override GenericList getChildrenWhichWouldNeedToSplitForThisToSplit()
        {
            // The cast assumes getChildrenForSplitting returns a GenericList, which it does here
            // or returns null.
            return (GenericList) getChildrenForSplitting();
        }

        /// <summary>
        /// Starts as top but is overwritten whenever updateAfterAttributesSet runs.
        /// </summary>
        private caption_side _caption_side = caption_side.top;
        public caption_side getCaptionSide()
        {
            return _caption_side;
        }
        public override void updateAfterAttributesSet()
        {
            // With no caption-side property the value becomes undefined, which both positioning
            // and makeAdaptor treat as caption below the table.
            if (!getHasProperty(eProperty.CAPTIONSIDE))
            {
                _caption_side = caption_side.undefined;
                return;
            }

            // Comparisons are exact and case-sensitive. Before maps to top, while bottom, end and
            // any unknown value map to undefined.
            string value = this.get(eProperty.CAPTIONSIDE).getSpecifiedWithUnits();

            if ("left".Equals(value))
            {
                _caption_side = caption_side.left;
            }
            else if ("right".Equals(value))
            {
                _caption_side = caption_side.right;
            }
            else if ("top".Equals(value) || "before".Equals(value))
            {
                _caption_side = caption_side.top;
            }
            else if ("bottom".Equals(value) || "end".Equals(value))
            {
                _caption_side = caption_side.undefined;
            }
            else
            {
                _caption_side = caption_side.undefined;
            }
        }

        public override bool positionChildElementsImpl(RenderingContext rc, 
            AreaStack stack, int blockProgressionDimensionLimit, bool discardOverflow, Spacing spacing)
        {
            // The side decides the positioning routine. After any of them, the node's own block
            // size is recomputed from the children's new sizes, and the result is always true.
            switch (_caption_side)
            {
                case caption_side.top: positionChildBlocksImpl_top(rc, stack, blockProgressionDimensionLimit, 
                    discardOverflow, spacing);
                    break;
                case caption_side.undefined: positionChildBlocksImpl_bottom(rc, stack, blockProgressionDimensionLimit, 
                    discardOverflow, spacing);
                    break;
                case caption_side.left: positionChildBlocksImpl_left(rc, stack, blockProgressionDimensionLimit, 
                    discardOverflow, spacing);
                    break;
                case caption_side.right: positionChildBlocksImpl_right(rc, stack, blockProgressionDimensionLimit, 
                    discardOverflow, spacing);
                    break;
                default: positionChildBlocksImpl_bottom(rc, stack, blockProgressionDimensionLimit, 
                    discardOverflow, spacing);
                    break;
            }
            recalcOwnBPD(rc);
            return true;
        }

        /// <summary>
        /// Stacks the caption and table in the block direction. The offset of the second child is
        /// the first child's allocation plus its resolved spaces: a caption of 20 with 3 before and
        /// 3 after puts the table at 26.
        /// </summary>
        private void positionChildBlocksImpl_top(RenderingContext rc, AreaStack stack, int blockProgressionDimensionLimit, bool discardOverflow, Spacing spacing)
        {
            // Put the caption before the table
            int boffset = 0;

            if (_caption != null)
            {
                positionTableOrCaption(rc, _caption, stack, blockProgressionDimensionLimit, 
                    discardOverflow, spacing, boffset);
                boffset += _caption.allocation_block_progression_dimension
                    + _caption.space_before + _caption.space_after;
            }
            if (_table != null)
            {
                positionTableOrCaption(rc, _table, stack, blockProgressionDimensionLimit, 
                    discardOverflow, spacing, boffset);
            }
        }
        /// <summary>
        /// Same stacking as top with the order reversed, so the caption's offset is the table's
        /// allocation plus the table's spaces.
        /// </summary>
        private void positionChildBlocksImpl_bottom(RenderingContext rc, AreaStack stack, int blockProgressionDimensionLimit, bool discardOverflow, Spacing spacing)
        {
            // position the table      
            int boffset = 0;

            if (_table != null)
            {
                positionTableOrCaption(rc, _table, stack, blockProgressionDimensionLimit, 
                    discardOverflow, spacing, boffset);
                boffset += _table.allocation_block_progression_dimension
                    + _table.space_before + _table.space_after;
            }

            // Now position the caption below the table
            if (_caption != null)
            {
                positionTableOrCaption(rc, _caption, 
                    stack, blockProgressionDimensionLimit, discardOverflow, 
                    spacing, boffset);
            }
        }
        /// <summary>
        /// Picks one adaptor per call. Top, left, right and undefined are the only cases that
        /// produce one.
        /// </summary>
        private SolutionHelperAdaptor makeAdaptor()
        {
            SolutionHelperAdaptor adapter = null;
            switch (_caption_side)
            {
                case caption_side.top: adapter = new SolutionHelperAdaptor_FOTableAndCaption_top(this); break;
                case caption_side.left: adapter = new SolutionHelperAdaptor_FOTableAndCaption_left(this); break;
                case caption_side.right: adapter = new SolutionHelperAdaptor_FOTableAndCaption_right(this); break;
                case caption_side.undefined: adapter = new SolutionHelperAdaptor_FOTableAndCaption_bottom(this); break;
            }
            return adapter;
        }

        public override void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, Solution sol, GetAreaContext context)
        {
            // A new adaptor and helper are made on each call, so no splitting state carries over
            // between calls.
            SolutionHelperAdaptor adapter = makeAdaptor();
            SolutionHelper helper = new  SolutionHelper();
            if (adapter.getLayoutIsVertical())
            {
                helper.createPartialSolutionsForVerticalLayout(rc, stack, sol, context, adapter);
                return;
            }
            helper.createPartialSolutionsForHorizontalLayout(rc, stack, sol, context, adapter);
        }

        public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, 
            FORegion region, Solution best, GenericList regionUnpositionedBlocks)
        {
            SolutionHelperAdaptor adapter = makeAdaptor();
            SolutionHelper helper = new  SolutionHelper();
            if (adapter.getLayoutIsVertical())
            {
                return helper.splitForVerticalLayout(rc, stack, region, best, adapter, regionUnpositionedBlocks);
            }
            return helper.splitForHorizontalLayout(rc, stack, region, best, adapter, regionUnpositionedBlocks);
        }


        /// <summary>
        /// A node holding only a caption still counts as empty, because the table is the substance
        /// of the object.
        /// </summary>
        public override bool empty()
        {
            return (_table == null);
        }

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            GenericList rval = new GenericList();

            // Left lists the caption first. Every other side, including top, lists the table
            // first.
            if (_caption_side == caption_side.left)
            {
                if (_caption != null)
                    rval.push_back(_caption);
                if (_table != null)
                    rval.push_back(_table);
            }
            else
            {
                if (_table != null)
                    rval.push_back(_table);
                if (_caption != null)
                    rval.push_back(_caption);
            }
            return rval.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Places both children at block offset 0, side by side. The caption goes first, and its
        /// allocated width becomes the table's start encroachment, pushing the table to the right
        /// of it.
        /// </summary>
        private void positionChildBlocksImpl_left(RenderingContext rc, AreaStack stack, int blockProgressionDimensionLimit, bool discardOverflow, Spacing spacing)
        {
            // The returned width is not used here. The call is made for its side effect of
            // creating the caption's inline-progression-dimension.optimum when it is missing.
            getCaptionWidth(rc);

            // position the caption to the left
            int italics = 0;
            if (_caption != null)
            {
                positionTableOrCaption(rc, _caption, stack, blockProgressionDimensionLimit, discardOverflow, spacing, 0);
                italics = _caption.allocation_inline_progression_dimension;
            }

            // position the table      
            if (_table != null)
            {
                _table.start_encroachment = italics;
                positionTableOrCaption(rc, _table, stack, blockProgressionDimensionLimit, discardOverflow, spacing, 0);
            }
        }


        /// <summary>
        /// Returns the caption's optimum inline-progression-dimension in millipoints, or 0 with no
        /// caption. When the caption has no such property, it first creates one from the default
        /// caption width percentage in the rendering settings.
        /// </summary>
        private int getCaptionWidth(RenderingContext rc)
        {
            if (_caption == null)
                return 0;

            //Makes sure that the compound property for "inline-progression-dimension.optimum" is set
            // This must be done after attribute sets are resolved.
            if (_caption.getHasProperty(ePropertyNameIndex.INLINE_PROGRESSION_DIMENSION))
            {
                return _caption.get(ePropertyNameIndex.INLINE_PROGRESSION_DIMENSION).get(ePropertyNameIndex.OPTIMUM).getMps(_caption);
            }
            else
            {
                _caption.createCompoundProperty(rc, "inline-progression-dimension.optimum",                    
                    rc.Settings.TableCaptionDefaultWidthPercentage);
                
                return _caption.get(ePropertyNameIndex.INLINE_PROGRESSION_DIMENSION).get(ePropertyNameIndex.OPTIMUM).getMps(this);
            }
        }

        /// <summary>
        /// Reserves the caption width as the table's end encroachment so the table stops short of
        /// it. The table's allocated width then becomes the caption's start encroachment, placing
        /// the caption after the table. Both children sit at block offset 0.
        /// </summary>
        private void positionChildBlocksImpl_right(RenderingContext rc, AreaStack stack, int blockProgressionDimensionLimit, bool discardOverflow, Spacing spacing)
        {
            // position the table      
            int italics = 0;
            int capSize = getCaptionWidth(rc);
            if (_table != null)
            {
                _table.end_encroachment = capSize;//set the start of the caption
                positionTableOrCaption(rc, _table, stack, blockProgressionDimensionLimit, discardOverflow, spacing, 0);
                italics = _table.allocation_inline_progression_dimension;
            }

            // position the caption to the right
            if (_caption != null)
            {
                _caption.start_encroachment = italics;//set the start of the caption
                positionTableOrCaption(rc, _caption, stack, blockProgressionDimensionLimit, discardOverflow, spacing, 0);
            }
        }

        /// <summary>
        /// True only for left and right. This choice switches recalcOwnBPD to the larger child
        /// height and turns on row-height expansion.
        /// </summary>
        public override bool getHasMoreThanOneBlockHorizontally()
        {
            return _caption_side == caption_side.left ||
                _caption_side == caption_side.right;
        }
        public override void accept(IVisitor visitor)
        {
            // Push and pop bracket the whole visit. The children are skipped once the visitor
            // reports it is finished, and the caption is visited before the table.
            visitor.push(this);
            visitor.visit(this);

            if (!visitor.getFinished())
            {
                if (_caption != null)
                    _caption.accept(visitor);
                if (_table != null)
                    _table.accept(visitor);
            }

            visitor.pop();
        }
    }
}
