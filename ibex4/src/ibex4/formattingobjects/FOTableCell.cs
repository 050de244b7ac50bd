/*
 * Represents a table cell, plus the adaptor that lets the generic SolutionHelper split the cell
 * and lay out its children vertically. The cell holds its grid placement, which the owning row
 * sets: a zero-based start column, colspan and rowspan, flags for first and last cell in the row,
 * the rows it covers, and extra height added for a rowspan. Colspan and rowspan are read lazily
 * from properties and clamped to at least 1. When a cell is split, initialiseHead copies this
 * placement onto the new head, and recalcOwnBPDAfterLockCheck adds the rowspan expansion to the
 * computed height.
 */
namespace ibex4.formattingobjects
{
    using System;
    using ibex4.collections;
    using ibex4.color;
    using ibex4.destinations.pdf.writers;
    using ibex4.interfaces;
    using ibex4.layout;
    using ibex4.logical;
    using ibex4.regions;
    using ibex4.renderer;
    using ibex4.utils;
    using ibex4.utils.creators;
    using ibex4.utils.helpers;

    /// <summary>
    /// Solution helper adaptor for <see cref="FOTableCell" />
    /// </summary>
    internal class SolutionHelperAdaptor_FOTableCell : SolutionHelperAdaptor_BlockWithBlockLevelChildren
    {
        private FOTableCell _cell;

        public SolutionHelperAdaptor_FOTableCell(FOTableCell cell)
            : base(cell)
        {
            _cell = cell;
        }

        /// <summary>
        /// Builds an empty cell that shares the split cell's rendering context but has none of its
        /// children or placement fields.
        /// </summary>
        public override BlockLevelNode createObjectOfSameClass()
        {
            return new FOTableCell(_cell.getRC());
        }

        /// <summary>
        /// Heads that are not cells and children that are not block-level nodes are ignored without
        /// error, so only block content is appended to a split cell.
        /// </summary>
        public override void addChildElementToHeadElement(BlockLevelNode head, ObjectWithAttributes child)
        {
            if (!(head is FOTableCell) || !(child is BlockLevelNode))
            {
                return;
            }

            FOTableCell cell = (FOTableCell)head;
            cell.push_back((BlockLevelNode)child);
        }

        /// <summary>
        /// The splitting solution is bound to the original cell held by this adaptor, not to any
        /// head.
        /// </summary>
        public override Solution getClassSpecificSolution()
        {
            return new TableCellSplittingSolution(_cell);
        }
    }
    
    /// <summary>
    /// <para>fo:table-cell</para>
    /// </summary>
    internal class FOTableCell : BlockWithBlockLevelChildren, ICloneable, AReferenceArea, IPDFWritable
    {
        /// <summary>
        /// It has no initializer and is never assigned, so it keeps the default 0. A _rowspan of 0
        /// therefore means the value has not yet been read from properties.
        /// </summary>
        private static short ROWSPAN_UNDEFINED;
        private int _row_number_of_last_row;
        private int _row_number_of_first_row;
        private short _colspan;
        private short _columnNumber;
        private bool _is_first_cell_in_row;
        private bool _is_last_cell_in_row;
        private bool _cell_ended_row;
        /// <summary>
        /// Extra height given to a cell that spans rows; FOTableRow.resizeCellsFinishingInThisRow
        /// sets it when the spanned rows are taller than the cell.
        /// </summary>
        private int _expansion_for_rowspan;
        
        /// <summary>
        /// =ROWSPAN_UNDEFINED.
        /// </summary>
        private short _rowspan = ROWSPAN_UNDEFINED;
        public FOTableCell(RenderingContext rc) : 
                base(rc)
        {
        }
        
        public override object Clone()
        {
            FOTableCell ret = (FOTableCell)base.Clone();
            return ret;
        }

        /// <summary>
        /// DealWithColspanMultiplyWidth assumes that the colspan here is one.
        /// </summary>
        public void setFlagsColspanEtcFrom(FOTableCell other)
        {
            // A null source leaves every field unchanged; the first and last row numbers are never
            // copied.
            if (other == null)
            {
                return ;
            }
            
            _is_first_cell_in_row = other._is_first_cell_in_row;
            _is_last_cell_in_row = other._is_last_cell_in_row;
            _cell_ended_row = other._cell_ended_row;
            _colspan = other._colspan;
            _rowspan = other._rowspan;
            _columnNumber = other._columnNumber;
            _expansion_for_rowspan = other._expansion_for_rowspan;
        }

        public bool getIsLastCellInRow()
        {
            return _is_last_cell_in_row;
        }

        public bool getIsFirstCellInRow()
        {
            return _is_first_cell_in_row;
        }

        public bool getEndedRow()
        {
            return _cell_ended_row;
        }

        public void setIsFirstCellInRow(bool value)
        {
            _is_first_cell_in_row = value;
        }
        public void setIsLastCellInRow(bool value)
        {
            _is_last_cell_in_row = value;
        }
        public void setCellEndedRow(bool value)
        {
            _cell_ended_row = value;
        }

        public short getColspan()
        {
            if (_colspan == 0)
            {
                // Zero means not yet computed. Property 201 is read once and clamped so any value
                // below 1 becomes 1; for example, a specified 0 or -2 gives colspan 1. Because the
                // cached value is then at least 1, later calls don't read the property again.
                _colspan = (short)get(201).getShort(this);
                _colspan = ShortHelper.Max(1, (_colspan));
            }
            
            return _colspan;
        }

        public override void initialiseHead(ObjectWithAttributes source)
        {
            // When the source is a cell, its placement and borders are copied. The rowspan
            // expansion is zeroed again after the copy, because setFlagsColspanEtcFrom also brings
            // over the source's expansion.
            base.initialiseHead(source);
            setExpansionForRowSpan(0);
            
            if (source is FOTableCell)
            {
                FOTableCell otherCell = (FOTableCell)source;
                setFlagsColspanEtcFrom(otherCell);
                setExpansionForRowSpan(0);
                setBordersToCloneOf(otherCell);
            }
        }
        
        public short getRowspan()
        {
            if (_rowspan == ROWSPAN_UNDEFINED)
            {
                // Same lazy read and clamp to at least 1 as getColspan, here from property 203.
                _rowspan = (short)get(203).getShort(this);
                _rowspan = ShortHelper.Max(1, (_rowspan));
            }
            return _rowspan;
        }
        public short getColumnNumberLowestZeroBased()
        {
            return _columnNumber;
        }
        public void setColumnNumberZeroBased(short colno)
        {
            _columnNumber = colno;
        }

        public override void recalcOwnBPDAfterLockCheck(RenderingContext rc)
        {
            // if this cell has a parent row (in all known cases), the cell can have the block progression dimension set.
            bool has_row_as_parent = true;
            
            if (has_row_as_parent)
            {
                // The same expansion is added to both allocation and content heights, so the space
                // taken by borders and padding stays the same.
                base.recalcOwnBPDAfterLockCheck(rc);
                
                // add expansion for rowspan into this cell's height calculation:
                this.allocation_block_progression_dimension += _expansion_for_rowspan;
                this.content_block_progression_dimension += _expansion_for_rowspan;
            }
            
            // Runs last so that an explicitly specified block-progression-dimension replaces the
            // computed and expanded height.
            setBlockProgressionDimensionIfSpecified(false);
        }

        public override string getDescriptionForErrorMessages()
        {
            return "table-cell";
        }
        public short getColumnNumberHighestZeroBased()
        {
            // Last column covered, inclusive; a cell starting at column 2 with colspan 3 covers
            // columns 2 to 4.
            return (short)(_columnNumber + getColspan() - 1);
        }
        
        public void setExpansionForRowSpan(int exp)
        {
            _expansion_for_rowspan = exp;
        }
        
        public int getExpansionForRowspan()
        {
            return _expansion_for_rowspan;
        }

        public override IPDFWriter getWriter()
        {
            return PDFFOTableCellWriter.getInstance();
        }

        public void clearExpansionToRowSize()
        {
            _expansionToRowSize = 0;
        }
        
        public void setRowspan(short value)
        {
            _rowspan = value;
        }

        public override void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, Solution sol, GetAreaContext context)
        {
            SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_FOTableCell(this);
            SolutionHelper sh = new SolutionHelper();
            sh.createPartialSolutionsForVerticalLayout(rc, stack, sol, context, adaptor);
        }
        
        public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, FORegion region, Solution best, GenericList regionUnpositionedBlocks)
        {
            SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_FOTableCell(this);
            SolutionHelper sh = new SolutionHelper();
            return sh.splitForVerticalLayout(rc, stack, region, best, adaptor, regionUnpositionedBlocks);
        }
        
        /// <summary>
        /// Only the first child is reported, so only that block must split for the cell to split;
        /// an empty cell returns null.
        /// </summary>
        public override GenericList getChildrenWhichWouldNeedToSplitForThisToSplit()
        {
            if (empty())
            {
                return null;
            }
            GenericList ret = new GenericList();
            ret.push_back(_children.first());
            return ret;
        }
        
        

        public void setRowNumberOfLastRow(int value)
        {
            _row_number_of_last_row = value;
        }
        
        public int getRowNumberOfLastRow()
        {
            return _row_number_of_last_row;
        }
        
        public void setRowNumberOfFirstRow(int value)
        {
            _row_number_of_first_row = value;
        }
        
        public int getRowNumberOfFirstRow()
        {
            return _row_number_of_first_row;
        }

        public override void getBordersOnly(RenderingContext rc, SegmentListWrapper seg_list_holder)
        {
            // With fixed borders, one set of borders is created. With variable borders, there is
            // one pass per spanned column, each given the span bounds and the current column. For
            // example, columns 1 to 3 give three calls with column_offset 1, 2 and 3.
            if (getHasAnyBorders())
            {
                BorderCreator bc = new BorderCreator(rc, this, seg_list_holder);
                if (getBordersAreVariable() == false)
                {
                    bc.createBorders(rc, this);
                }
                else
                {
                    short col1 = getColumnNumberLowestZeroBased();
                    short col2 = getColumnNumberHighestZeroBased();
                    for (int column_offset = col1; column_offset <= col2; column_offset++)
                    {
                        bc.createBorders(rc, this, col1, col2, column_offset);
                    }
                }
            }
        }

        public override void getBackgroundOnly(RenderingContext rc, SegmentListWrapper segment_list_holder, GenericList background_image_list)
        {
            BackgroundCreator bgc = new BackgroundCreator(rc, this, segment_list_holder, background_image_list);
            bgc.createBackground(rc, this, 0);
        }

        /// <summary>
        /// Makes this cell take part in the table height algorithms that the base class applies.
        /// </summary>
        protected override bool getApplyTableHeightAlgorithms()
        {
            return true;
        }
        
        public override bool getHeightPropertyAppliesToThisElement(int which_call)
        {
            return true;			// this is a block level formatting object.
        }
    }
}
