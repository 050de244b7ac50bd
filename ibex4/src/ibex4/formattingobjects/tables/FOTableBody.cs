namespace ibex4.formattingobjects.tables;

using System;
using System.Collections;
using ibex4.collections;
using ibex4.constants;
using ibex4.destinations.pdf.writers;
using ibex4.interfaces;
using ibex4.intermediateformat;
using ibex4.layout;
using ibex4.logical;
using ibex4.reading.ps;
using ibex4.regions;
using ibex4.renderer;
using ibex4.utils;
using ibex4.utils.borderresolvers;
using ibex4.utils.columnwidthcalcs;
using ibex4.utils.helpers;
using ibex4.xml;


/// <summary>
/// The body of a table, which contains all of the content, and is the child
/// of a fo:table;  see XSL-1.1 6.7.11.
/// </summary>
internal class FOTableBody : BlockLevelNode, AnObjectWithBorders, ICloneable, SupportsPartialSolutions, IPDFWritable, IVisitable, IEnumerable
{
    /// <summary>
    /// These flags are public fields, and layout does not read them; it asks the table instead.
    /// </summary>
    public bool is_first_body = false; //For header/footer variability and priority
    public bool is_last_body = false; //For header/footer variability and priority

    /// <summary>
    /// This means that rows created after the end of this body held this number of cells.
    /// </summary>
    private PendingRowspanList _pending_rowspans = null;

    /// <summary>
    /// The rows in the table body.
    /// </summary>
    private GListBase<FOTableRow> _rows = new GListBase<FOTableRow>();

    /// <summary>
    /// Constructor
    /// </summary>
    public FOTableBody(RenderingContext rc)
        : base(rc)
    {
    }

    /// <summary>
    /// Deep copies this body.
    /// </summary>
    /// 
    /// <returns>a deep copy of this body</returns>
    override public object Clone()
    {
        FOTableBody copy = (FOTableBody)base.Clone();
        if (_pending_rowspans != null)
        {
            copy._pending_rowspans = (PendingRowspanList)_pending_rowspans.Clone();
        }
        if (_rows != null)
        {
            copy._rows = (GListBase<FOTableRow>)_rows.Clone();
            // The cloned rows must point at the copy, not at this body.
            FormattingHelper.setParentOfAllChildrenInCollection(copy, copy._rows);
        }
        else
        {
            // A copy never ends up with a null row list.
            copy._rows = new GListBase<FOTableRow>();
        }
        return copy;
    }

    /// <summary>
    /// Can our formatter stop drawing this page because it can't draw any additional rows?
    ///
    /// We can once the row lies further down than five times the height of the region,
    /// unless overflow is being logged, the row is rotated or the region is a limited region.
    /// </summary>
    private bool getCanStopBecauseOffPage
        (RenderingContext rc
        , FORegion region
        , AreaStack stack
        , FOTable table
        , FOTableRow row
        , int minFormattingDepth
        , int rowCumulativeDegreesFromRegion
        , int bodyCumulativeOffsetFromRegionV)
    {
        // Each of these cases keeps formatting rows however far down they go.
        if (rc.Settings.LogOverflow) { return false; } //avoids a second LogOverflow error.
        if (rowCumulativeDegreesFromRegion != 0) //rows in rotated tables must not be stopped!
        { return false; }
        if (region is LimitedRegion) //a body row in a header or footer!  would be discarded!
        { return false; }
        // The row's top, measured from the region rather than from the body.
        int local_top = bodyCumulativeOffsetFromRegionV + row.allocation_offset_top_edge;
        if (region == null) { return false; }
        // Stopping waits until the row lies beyond five region heights. For a region 100000 high,
        // the limit is 500000.
        int factor = 5;
        // With variable headers only the row's top is tested. Otherwise the row's bottom edge must
        // pass the limit.
        if (table is FOTableWithVariableHeaders)
        {
            if (local_top > region.allocation_block_progression_dimension * factor)
            {
                return true;
            }
        }
        else
        {
            if ((local_top + row.allocation_block_progression_dimension) > region.allocation_block_progression_dimension * factor)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Adds a FOTableRow to the body.
    /// </summary>
    /// <param name="row">a row which belongs to this body</param>
    public void addRow(FOTableRow row)
    {
        // Null rows are ignored. Otherwise the row is appended and reparented to this body.
        if (row != null)
        {
            this._rows.push_back(row);
            row.setParent(this);
        }
    }

    /// <summary>
    /// Calculate how many rows hang over into the next body (for head or foot)
    /// </summary>
    /// <param name="new_row"></param>
    public void updateRowspansAfterReadingAllCellsInRow(FOTableRow new_row)
    {
        if (_pending_rowspans != null)
        {
            // The new row gets the spans still open before this update, meaning the spans that
            // cover it.
            new_row.setPendingRowspansAtCreationTime(_pending_rowspans);
        }
        if (_rows.size() > 0)
        {
            FOTableRow previous_last_row = _rows.last();
            if (!PendingRowspanList.empty(_pending_rowspans))
            {
                // The index advances only when nothing is removed, because removing an entry
                // shifts the next one into slot i.
                for (int i = 0; i < _pending_rowspans.Count; )
                {
                    PendingRowspan pr = _pending_rowspans[i];
                    pr.rows_pending--;
                    if (pr.rows_pending <= 0)
                    {
                        _pending_rowspans.remove_at(i);
                    }
                    else
                    {
                        i++;
                    }
                }
            }
            // The cells of the row that was last before this one start new pending spans. Each
            // holds the rows it still covers beyond its own row, for example rowspan 3 gives 2.
            foreach (FOTableCell cell in previous_last_row)
            {
                short rowspan = cell.getRowspan();
                if (rowspan > 1)
                {
                    PendingRowspan pending_rowspan = new PendingRowspan();
                    pending_rowspan.cell = cell;
                    pending_rowspan.rows_pending = (short)(rowspan - 1);
                    if (_pending_rowspans == null)
                    {
                        _pending_rowspans = new PendingRowspanList();
                    }
                    _pending_rowspans.push_back(pending_rowspan);
                }
            }
        }
    }

    /// <summary>
    /// Get the pending rowspans, for header/footer marker capture
    /// </summary>
    /// <returns></returns>
    public PendingRowspanList getRowspans()
    {
        return _pending_rowspans;
    }

    /// <summary>
    /// Adds a FOTableRow to the body at the top.
    /// </summary>
    /// <param name="row">a row which belongs to this body</param>
    public void addFirst(FOTableRow row)
    {
        // Null rows are ignored. Otherwise the row goes to the front and is reparented to this
        // body.
        if (row != null)
        {
            this._rows.push_front(row);
            row.setParent(this);
        }
    }

    /// <summary>
    /// Recalculate row height based on content being in columns, then
    /// expand cells until they match the row height, after column split.
    /// </summary>
    /// <param name="rc"></param>
    public void postSplitCalcRowHeightThenExpandCellsToRowHeight(RenderingContext rc)
    {
        foreach (FOTableRow row in this)
        {
            row.recalculate_own_block_progression_dimension(rc);
        }
    }

    /// <summary>
    /// Actually lay out the data which we read from the fo file.
    /// Each table body has a variety of rows, which are positioned and
    /// then each cell in turn is passed to FOTableRow where it is laid out.
    /// </summary>
    /// <param name="rc"></param>
    /// <param name="stack"></param>
    /// <param name="bpd_limit">bpd limit has no meaning for tables; ignored; discardOverflow also ignored</param>
    /// <param name="discardOverflow">Can be ignored since bpd is ignored</param>
    /// <param name="spacing">controls spacing between adjacent rows</param>
    /// <param name="current_column_number_zerobased">the current column</param>
    /// <returns>was the last element fully laid out?</returns>
    public override bool position_child_elements_impl(RenderingContext rc, AreaStack stack, int bpd_limit, bool discardOverflow, Spacing spacing, int current_column_number_zerobased)
    {
        bool ret = true;
        FORegion region = stack.getRegion();
        GenericMap dangling_cells = new GenericMap(); //empty!!
        int minFormattingDepth = rc.getMinFormattingDepth();
        if (!empty())
        {
            FOTable table = this.getContainingTable();

            int rowCumulativeDegreesFromRegion = this.getCumulativeRotationDegreesFromRegion();
            int bodyCumulativeOffsetFromRegionV = this.getCumulativeOffsetFromRegionV(stack);

            // Collapsed borders only

            bool is_header_or_footer = !(this is FOTableHeaderOrFooter); //one body by definition

            bool this_is_first_body = false;
            bool this_is_last_body = false;
            bool use_collapsed_borders = false;
            CollapsedBorderResolver cbr = null;
            FOTableHeader header_for_collapse = null;
            FOTableFooter footer_for_collapse = null;
            if (is_header_or_footer)
            {
                this_is_first_body = table.getIsFirstBody(this);
                this_is_last_body = table.getIsLastBody(this);
                use_collapsed_borders = SeparationHelper.getIsCollapse(table);
                if (use_collapsed_borders)
                {
                    bool table_is_rtl = table.getRTL();
                    if (table_is_rtl)
                    {
                        cbr = new CollapsedBorderResolverRTL(rc, table.getParent(), table, this);
                    }
                    else
                    {
                        cbr = new CollapsedBorderResolverLTR(rc, table.getParent(), table, this);
                    }
                    if (this_is_first_body)
                    {
                        header_for_collapse = table.getHeaderForBorderCollapse();
                    }
                    if (this_is_last_body)
                    {
                        footer_for_collapse = table.getFooterForBorderCollapse();
                    }
                }
            }

            int current_row = 0;

            // Every row gets its columns before any row is laid out, so the border collapse can
            // look at neighbouring rows.
            foreach (FOTableRow row in this)
            {
                row.assignCellsToColumns(table);
            }
            // Layout!
            foreach (FOTableRow row in this)
            {
                row.calcTraits();

                // This compares with the size of this body, so it is true for the last row of each
                // body.
                bool row_is_last_row_in_table = (current_row + 1 == this.size());

                row.setIsLastRowInTable(row_is_last_row_in_table); //so that cells know...

                // Collapsed borders only
                if (is_header_or_footer)
                {
                    if (!use_collapsed_borders)
                    {
                        row.clearBorders(); //ensure full remove of any borders.
                    }
                    else
                    {
                        FOTableHeader unrowed_header = null;
                        // Only the first row collapses its borders with the header. The footer is
                        // passed on every row, and the resolver is given the first- and last-body
                        // flags.
                        if (current_row == 0)
                        {
                            unrowed_header = header_for_collapse;
                        }
                        if (cbr != null)
                        {
                            cbr.collapse(_rows, current_row, unrowed_header, footer_for_collapse, this_is_first_body, this_is_last_body);
                        }
                    }
                }

                LayoutManager.position_child_block(rc, stack, row, cumulative_block_progression_dimension, current_column_number_zerobased);

                Spacing s = spacing.spawnChild(row); //room for borders and padding

                int row_bpd_limit = row.getBlockProgressionDimensionLimit();
                bool row_discardOverflow = row.getDiscardOverflow(rc);
                row.position_child_blocks(rc, stack, row_bpd_limit, row_discardOverflow, s, current_column_number_zerobased); // layout the cells
                row.formatted = true;

                spacing.absorbSpaceAfterFromLastChild(rc, s, row);

                // Existing counts are reduced before this row's cells are added. The cells
                // reported for this row are then those whose span ends here.
                reduceCountOnExistingDanglingCells(dangling_cells);
                addNewDanglingCells(dangling_cells, row);

                GenericList cells_ending_in_this_row = getDanglingCellsFinishingInThisRow(dangling_cells, row_is_last_row_in_table);

                if (cells_ending_in_this_row != null && !cells_ending_in_this_row.empty())
                {
                    row.resizeCellsFinishingInThisRow(rc, this, current_row, cells_ending_in_this_row);
                }

                // The height is added before the stop test, so the row that triggers the stop is
                // still counted.
                cumulative_block_progression_dimension += row.allocation_block_progression_dimension;

                if (!(this is FOTableHeaderOrFooter) && getCanStopBecauseOffPage(rc, region, stack, table, row, minFormattingDepth, rowCumulativeDegreesFromRegion, bodyCumulativeOffsetFromRegionV))
                {
                    // Returning false tells the caller that this body was not fully laid out.
                    ret = false;
                    break;
                }
                // With variable headers, each body row gets the header and footer rebuilt with its
                // markers. They are laid out at the height reached so far, without a limit.
                if (table is FOTableWithVariableHeaders)
                {
                    if ((!(this is FOTableHeader)) && (!(this is FOTableFooter)))  //a <table-body>, not a header or footer body!  Update header/footer content before the row
                    {
                        FOTableWithVariableHeaders this_table = (FOTableWithVariableHeaders)table;
                        FOTableHeader h = reloadHeaderFromXMLToGetNewMarkers(rc, stack, this_table, row);
                        if (h != null)
                        {
                            formatPrevailingHeaderOrFooter(rc, stack, cumulative_block_progression_dimension, int.MaxValue, false, this_table, h, current_column_number_zerobased);
                        }
                        FOTableFooter f = reloadFooterFromXMLToGetNewMarkers(rc, stack, this_table, row);
                        if (f != null)
                        {
                            formatPrevailingHeaderOrFooter(rc, stack, cumulative_block_progression_dimension, int.MaxValue, false, this_table, f, current_column_number_zerobased);
                        }
                    }
                }
                current_row++;
            }
        }

        // The body height is recomputed on every path, including an empty body or an early stop.
        recalculate_own_block_progression_dimension(rc);

        return ret;
    }

    /// <summary>
    /// Retrieves the final version of a table header / footer from the intermediate file, for assigning the last marker.
    /// </summary>
    /// <param name="rc">standard</param>
    /// <param name="stack">standard</param>
    /// <param name="table">standard</param>
    /// <param name="row">the row being considered in progress, needed to get last footer and resolve counters if any</param>
    private FOTableHeader reloadHeaderFromXMLToGetNewMarkers(RenderingContext rc, AreaStack stack, FOTableWithVariableHeaders table, FOTableRow row)
    {
        FOTableHeader ret = (FOTableHeader)reloadHeaderOrFooterFromXMLToGetNewMarkers(rc, stack, table, row, true);
        row.setApplicableHeader(ret); //may be null - in which case it isn't adopted!!!! 
        return ret;
    }

    /// <summary>
    /// Retrieves the final version of a table header / footer from the intermediate file, for assigning the last marker.
    /// </summary>
    /// <param name="rc">standard</param>
    /// <param name="stack">standard</param>
    /// <param name="table">standard</param>
    /// <param name="row">the row being considered in progress, needed to get last footer and resolve counters if any</param>
    private FOTableFooter reloadFooterFromXMLToGetNewMarkers(RenderingContext rc, AreaStack stack, FOTableWithVariableHeaders table, FOTableRow row)
    {
        FOTableFooter ret = (FOTableFooter)reloadHeaderOrFooterFromXMLToGetNewMarkers(rc, stack, table, row, false);
        row.setApplicableFooter(ret); //may be null - in which case it isn't adopted!!!! 
        return ret;
    }

    /// <summary>
    /// Retrieves the final version of a table header / footer from the intermediate file, for assigning the last marker.
    /// </summary>
    /// <param name="rc">standard</param>
    /// <param name="stack">standard</param>
    /// <param name="table">standard</param>
    /// <param name="is_header">if false, is footer</param>
    public FOTableHeaderOrFooter reloadHeaderOrFooterFromXMLToGetNewMarkers(RenderingContext rc, AreaStack stack, FOTableWithVariableHeaders table, FOTableRow row, bool is_header)
    {
        long byte_offset = 0;
        if (is_header)
        {
            byte_offset = table.getHeaderByteOffset();
        }
        else
        {
            byte_offset = table.getFooterByteOffset();
        }
        // A zero offset means the table recorded no header or footer of this kind, so there is
        // nothing to reload.
        if (byte_offset == 0) { return null; }
        FOTableHeaderOrFooter fresh_header_or_footer = null;
        if (is_header)
        {
            fresh_header_or_footer = new FOTableHeader(rc);
        }
        else
        {
            fresh_header_or_footer = new FOTableFooter(rc);
        }
        // The fresh header or footer is parented to the table and told the last row, so markers
        // and counters resolve against that row.
        fresh_header_or_footer.setParent(table);
        fresh_header_or_footer.setLastRowForMarkers(row);
        XMLContext XMLContext = new XMLContext();
        if (is_header)
        {
            fresh_header_or_footer.setProperties_ZOrder_Parent(table.getHeaderAttributes(), XMLContext, false);
        }
        else
        {
            fresh_header_or_footer.setProperties_ZOrder_Parent(table.getFooterAttributes(), XMLContext, false);
        }
        IntermediateFormat intermediateFormat = rc.getIntermediateFormat();
        SubsetIterator ifile = null; //two options, reading one or the other
        if (is_header)
        {
            ifile = new HeaderIterator(intermediateFormat, byte_offset, intermediateFormat.getTempFileFullPath());
        }
        else
        {
            ifile = new FooterIterator(intermediateFormat, byte_offset, intermediateFormat.getTempFileFullPath());
        }
        MultiFlowReader multiFlowReader = rc.getCurrentMultiFlowReader();
        FlowReader reader = multiFlowReader.getReader();
        if (reader != null)
        {
            // The fresh object is on the stack only while the intermediate content is read into
            // it, then removed so the stack is unchanged.
            stack.push(fresh_header_or_footer);
            reader.advanceWithNewContext(rc, ifile, true, stack);
            stack.pop();
        }
        return fresh_header_or_footer;
    }

    /// <summary>
    /// Finish off any remaining unfinished content such as getting areas built with final areas,
    /// resolving final positions of percent-based absolutely positioned objects, etc.
    /// </summary>
    /// <param name="rc">standard</param>
    public override void performPostLayoutExpansionAndAlignment(RenderingContext rc)
    {
        applyAnyRelativePositioning();

        getContainingTable();

        foreach (FOTableRow row in this)
        {
            row.performPostLayoutExpansionAndAlignment(rc);
        }
    }

    /// <summary>
    /// A table body is an auto-width element, so after laying out the rows,
    /// calculate the width of each formatted row by adding up its cells and then including
    /// the row's start and end border and padding dimensions.
    /// </summary>
    /// <param name="rc">standard</param>
    /// <param name="region">standard</param>
    /// <param name="stack">standard</param>
    /// <param name="table">standard</param>
    public void setRowWidthToWidthOfCells
        (RenderingContext rc
        , FORegion region
        , AreaStack stack
        , FOTable table)
    {
        int rowCumulativeDegreesFromRegion = this.getCumulativeRotationDegreesFromRegion();
        int bodyCumulativeOffsetFromRegionV = this.getCumulativeOffsetFromRegionV(stack);
        int minFormattingDepth = rc.getMinFormattingDepth();
        foreach (FOTableRow row in this)
        {
            // Rows after the first unformatted one are left untouched; rows are formatted in
            // order, so the loop stops there.
            if (!row.formatted) { break; }
            int content = 0;
            content += row.getBorderAndPaddingStart();
            content += row.getBorderAndPaddingEnd();
            foreach (FOTableCell cell in row)
            {
                content += cell.allocation_inline_progression_dimension;
            }
            row.allocation_inline_progression_dimension = content;
        }
    }

    /// <summary>
    /// For now (in the absence of evidence to the contrary), a table splits by rows;
    /// see XSL-1.1 6.7.14.
    /// </summary>
    /// <returns>the child fo elements that a possible split might take place on</returns>
    protected override IEnumerable getChildrenDownPageForSplitting()
    {
        return this; //<table-row>s
    }

    /// <summary>
    /// Get the first row, which would need to split for this body to split.
    /// </summary>
    /// <returns>the first row, or null if there are no rows</returns>
    public override object getHorizontalChildrenWhichWouldNeedToSplitForThisToSplit()
    {
        // Only a null list is checked here; what first() returns on an empty list is not shown.
        if (_rows == null) { return null; }
        return _rows.first();
    }

    /// <summary>
    /// Expand the last row until it matches expansion and align it so the other rows lie flat.
    /// </summary>
    /// <param name="rc">standard</param>
    /// <param name="expansion">difference between the table BPD and the current value</param>
    public void expandLastRowToMeetTableHeight(RenderingContext rc, int expansion)
    {
        // The body grows by the same amount as its last row. An empty body still grows, but no row
        // is changed.
        this.allocation_block_progression_dimension += expansion;
        this.content_block_progression_dimension += expansion;
        if (_rows != null && _rows.size() > 0)
        {
            FOTableRow last_row = _rows.last();
            last_row.expandLastRowToMeetTableHeight(rc, expansion);
            last_row.performPostLayoutExpansionAndAlignment(rc);
        }
    }

    /// <summary>
    /// Recalc the BPD of this body based on the rows.
    /// </summary>
    /// <param name="rc">standard</param>
    public override void recalcOwnBPDAfterLockCheck(RenderingContext rc)
    {
        // The base is padding only with separate borders, and borders plus padding with collapsed
        // borders.
        allocation_block_progression_dimension = 0;
        if (SeparationHelper.getIsSeparate(this))
        {
            allocation_block_progression_dimension = this.amountOfBlockPDPadding();
        }
        else
        {
            allocation_block_progression_dimension = this.getBordersAndPaddingBlockProgressionDimension();
        }
        if (_rows.empty()) { return; }
        int minFormattingDepth = rc.getMinFormattingDepth();
        foreach (FOTableRow row in this)
        {
            // Summing stops at the first row not yet formatted, so the height covers only rows
            // laid out so far.
            if (!row.formatted) { break; } //valid for overflow - for supplied markers do a full formatting pass at the start
            allocation_block_progression_dimension += row.allocation_block_progression_dimension;
        }
        // A specified block-progression dimension is applied last, over the sum of the rows.
        setBlockProgressionDimensionIfSpecified(false);
    }

    /// <summary>
    /// Get the PDF writer object.
    /// </summary>
    /// <returns>the writer</returns>
    public IPDFWriter getWriter()
    {
        return new ibex4.destinations.pdf.writers.PDFFOTableBodyWriter();
    }

    /// <summary>
    /// Delete the specified number of rows from the table.
    /// </summary>
    /// <param name="after">delete from this index</param>
    /// <param name="count">delete this many rows</param>
    protected void deleteRows(int after, int count)
    {
        if (_rows != null)
        {
            for (int i = 0; i < count; i++)
            {
                // Each removal takes from the same index, so later rows shift down into it.
                if (after < _rows.size())
                {
                    _rows.remove_at(after);
                }
            }
        }
    }

    /// <summary>
    /// Delete a row from a body.
    /// </summary>
    /// <param name="row">row to delete</param>
    protected void deleteRow(FOTableRow row)
    {
        if (_rows != null)
        {
            // Only this body's list is changed; the removed row keeps its parent.
            _rows.Remove(row);
        }
    }

    /// <summary>
    /// Visitor pattern method, used to visit the body.
    /// </summary>
    /// <param name="visitor">the visitor</param>
    public override void accept(IVisitor visitor)
    {
        visitor.push(this);
        visitor.visit(this);
        // Rows are visited only if the visitor has not finished on the body itself. The pop always
        // balances the push.
        if ((!visitor.getFinished()) && _rows != null)
        {
            _rows.accept(visitor);
        }
        visitor.pop();
    }

    /// <summary>
    /// This rarely-used function creates a monolithic "all partial solutions" object
    /// that represents every possible layout.
    /// </summary>
    /// <param name="rc">standard</param>
    /// <param name="stack">standard</param>
    /// <param name="sol">Like a cons cell, either a stub (with null in the first slot) or a complete solution</param>
    public override void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, Solution sol, GetAreaContext context, int current_column_number)
    {
        SolutionHelperAdaptor sha = new SolutionHelperAdaptor_FOTableBody(this);
        SolutionHelper sh = new SolutionHelper();
        sh.createPartialSolutionsForVerticalLayout(rc, stack, sol, context, sha, current_column_number);
    }

    /// <summary>
    /// Given a body, split it into the parts which can fit into the region.
    /// </summary>
    /// <param name="rc">standard</param>
    /// <param name="stack">standard</param>
    /// <param name="region">standard</param>
    /// <param name="best">standard</param>
    /// <returns>remainder of this body</returns>
    override public BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, FORegion region, Solution best, GenericList regionUnpositionedBlocks, int current_column_number)
    {
        SolutionHelperAdaptor sha = new SolutionHelperAdaptor_FOTableBody(this);
        SolutionHelper sh = new SolutionHelper();
        return sh.splitForVerticalLayout(rc, stack, region, best, sha, regionUnpositionedBlocks, current_column_number);
    }

    /// <summary>
    /// Can this row be split?  It can't if it's hit a discarded overflow, or if it's marked keep-together
    /// with no overflow options, or if it doesn't exist.
    /// </summary>
    /// <param name="rc">standard</param>
    /// <param name="acceptedBlocks">standard</param>
    /// <param name="blocksWithKeepWithNext">standard</param>
    /// <param name="availableExcludingHeader">standard, for keepTogether calculations</param>
    /// <returns></returns>
    public bool shouldTryAndSplitRow(RenderingContext rc, int acceptedBlocks, int blocksWithKeepWithNext, int availableExcludingHeader, GetAreaContext context)
    {
        bool ret = false;
        if (_rows != null && _rows.size() > 0)
        {
            ret = true;
            FOTableRow row = null;
            int fullySplit = acceptedBlocks + blocksWithKeepWithNext;
            // Every row is already taken or kept with the next, so no row is left to split.
            if (fullySplit >= _rows.size())
            {
                ret = false;
            }
            else
            {
                row = _rows.getAt(fullySplit);
                // A row with no cells has nothing left to split.
                if (row.getCellCount() == 0) { return false; } //Exhausted
                if (row.getKeepTogetherInPageOrColumn(rc, availableExcludingHeader))
                {
                    // A keep-together row may only be split when no earlier row fits and the body
                    // is at the top of the page. Otherwise it moves whole.
                    if (acceptedBlocks > 0) { ret = false; } //you have to fail for this to kick in, because it's kept tog.
                    else if (!context.getAtTopOfPage()) { ret = false; } //the overflow is due to a discard, not due to position, so fail.
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// Goes through the rows and returns the cells whose rowspan is still dangling after the last row,
    /// and the number of rows they are dangling over.
    /// </summary>
    /// <param name="cells_which_finished_in_last_row">filled with the cells which finished in the last row</param>
    /// <returns>dictionary with cell->how many dangling rows left (may be empty)</returns>
    public GenericMap findDanglingRowspans(GenericList cells_which_finished_in_last_row)
    {
        GenericMap ret = new GenericMap();
        GenericMap new_dict = new GenericMap();
        foreach (FOTableRow row in this)
        {
            // The finished list is rebuilt for each row, so after the loop it holds only the cells
            // that finished in the last row of the body.
            cells_which_finished_in_last_row.clear();
            new_dict.clear();
            // A count of 1 means the cell's span ends in the row just processed. It is recorded as
            // finished and dropped; other counts go down by one.
            foreach (DictionaryEntry h in ret)
            {
                int i = IntHelper.intFromObject(h.Value);
                if (i == 1)
                {
                    cells_which_finished_in_last_row.push_back(h.Key);
                }
                else
                {
                    new_dict.Add(h.Key, h.Value);
                }
            }
            foreach (FOTableCell c in cells_which_finished_in_last_row)
            {
                ret.remove(c);
            }
            foreach (DictionaryEntry d in new_dict)
            {
                FOTableCell e1 = (FOTableCell)d.Key;
                int f1 = IntHelper.intFromObject(d.Value);
                f1--;
                ret.setObject(e1, f1);
            }
            // The cells of this row are added only after the counts are reduced, so a cell is not
            // reduced in its own starting row. Rowspan 3 is stored as 2.
            foreach (FOTableCell t in row)
            {
                short j = t.getRowspan();
                if (j > 1)
                {
                    ret.setObject(t, j - 1);
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// split the cells and expand those sitting in the last row of the header to have the correct rowspan.
    /// </summary>
    /// <param name="rc">standard</param>
    /// <param name="stack">standard</param>
    /// <param name="region">standard</param>
    /// <param name="dangling">standard</param>
    /// <param name="head">standard</param>
    /// <param name="ignore_cells_starting_in_this_row">standard</param>
    /// <param name="current_column_number">standard</param>
    public void splitCellsPassingThroughLastRow(RenderingContext rc, AreaStack stack, FORegion region, GenericMap dangling, FOTableBody head, bool ignore_cells_starting_in_this_row, int current_column_number)
    {
        // Nothing to split without a head, rows on both sides, and at least one dangling cell.
        if (head == null || head.size() == 0 || this.size() == 0 || dangling == null || dangling.empty()) { return; }
        FOTableRow head_last_row = head.getLastRow();
        FOTableRow this_first_row = this.getFirstRow();

        GenericList expand_these_cells_to_the_right_rowspan = new GenericList();

        foreach (FOTableCell cell in dangling.Keys)
        {
            // When asked to ignore them, cells that start in the head's last row are skipped; only
            // cells starting higher up are split.
            if ((!ignore_cells_starting_in_this_row) || (!(head_last_row.Contains(cell))))
            {
                this.splitCell(rc, stack, region.allocation_block_progression_dimension, region, head, cell, head_last_row, this_first_row, expand_these_cells_to_the_right_rowspan, false, current_column_number);

                short rowspan = (short)IntHelper.intFromObject(dangling[cell]);
                // The dangling count may only enlarge the rowspan, never shrink it; zero or
                // smaller counts are ignored.
                if (rowspan > 0 && rowspan > cell.getRowspan())
                {
                    cell.setRowspan(rowspan);
                }
            }
        }
        // All collected cells are resized together, once, against the head's last row.
        int last_row_of_head = head.size() - 1;
        head_last_row.resizeCellsFinishingInThisRow(rc, head, last_row_of_head, expand_these_cells_to_the_right_rowspan);
    }

    /// <summary>
    /// Split cells which begin in head, pass through last_row_of_head in head and return into this
    /// </summary>
    /// <param name="rc">standard</param>
    /// <param name="stack">standard</param>
    /// <param name="region">standard</param>
    /// <param name="head">standard</param>
    /// <param name="cells_which_finished_in_last_row_of_head">standard</param>
    /// <param name="current_column_number">standard</param>
    public void splitRowspanCellsEndingInLastRow(RenderingContext rc, AreaStack stack, FORegion region, FOTableBody head, GenericList cells_which_finished_in_last_row_of_head, int current_column_number)
    {
        // Nothing to split without cells ending in the head's last row and rows on both sides.
        if (GenericList.empty(cells_which_finished_in_last_row_of_head) || head == null || head.size() < 1 || this.size() < 1)
        { return; }
        FOTableRow head_last_row = head.getLastRow();
        FOTableRow this_first_row = this.getFirstRow();
        GenericList expand_these_cells_to_the_right_rowspan = new GenericList();
        foreach (FOTableCell cellH in cells_which_finished_in_last_row_of_head)
        {
            this.splitCell(rc, stack, region.allocation_block_progression_dimension, region, head, cellH, head_last_row, this_first_row, expand_these_cells_to_the_right_rowspan, true, current_column_number);
        }
        int last_row_of_head = head.size() - 1;
        head_last_row.resizeCellsFinishingInThisRow(rc, head, last_row_of_head, expand_these_cells_to_the_right_rowspan);
    }

    /// <summary>
    /// splitCell actually does the splitting of a single cell, and then inserts the resulting cell into
    /// the header and this/footer body, based on the information passed in.
    /// </summary>
    /// <param name="rc"></param>
    /// <param name="stack"></param>
    /// <param name="cell"></param>
    /// <param name="headLastRow"></param>
    /// <param name="thisFirstRow"></param>
    /// <param name="cellsToExpandInLastRow">All cells ending in the last row, so we can adjust their rowspan and hence build their height.
    /// We get the list and resolve this at a higher level since this function works on a single cell.</param>
    /// <param name="cellFinishesInThisRow"></param>
    /// <param name="current_column_number"></param>
    private void splitCell
        (RenderingContext rc
        , AreaStack stack
        , int real_region_height
        , FORegion working_region
        , FOTableBody head
        , FOTableCell cell
        , FOTableRow headLastRow
        , FOTableRow thisFirstRow
        , GenericList cellsToExpandInLastRow
        , bool cellFinishesInThisRow
        , int current_column_number)
    {
        int h_b_p_d = head.allocation_block_progression_dimension;
        bool split_before = cell.getHasBeenSplit();
        ObjectWithAttributes p = cell.getParent();
        FOTableRow parent = (FOTableRow)p;
        // The head height is refreshed before it is read for the room calculation. The height
        // saved above is taken before this refresh.
        head.recalculate_own_block_progression_dimension(rc);
        int cell_offset = cell.getCumulativeOffsetFromTableBody(null);
        // This is the room left in the head body below the top of the cell, and it is the space
        // the leading part may fill.
        int mps = head.allocation_block_progression_dimension - cell_offset;
        GetAreaContext context = new GetAreaContext();
        context.setAtTopOfPage(false).setAtTopOfColumn(false).setMps(mps);

        PositionAndSplitHelper psh = new PositionAndSplitHelper();

        FOTableCell leadingHalf = null;
        SolutionTree st = psh.splitCell(rc, stack, working_region, cell, mps, current_column_number);
        GenericList.empty(st.solutions);
        SolutionEvaluator se = new SolutionEvaluator();
        st.best = se.chooseBest(rc, real_region_height, working_region, st.solutions);
        se.trim(st.best);

        bool chose_to_clear = false;
        // A region-splitting solution whose accepted blocks hold a single entry has only a region
        // break. The cell keeps nothing on this page, so it is cleared and an empty trailing part
        // is made.
        if (st.best is RegionSplittingSolution)
        {
            if (st.best.fully_accepted_blocks_collection.size() == 1)
            { //a region-break is in there, because there are no blocks to accept.
                chose_to_clear = true;
            }
            else if (st.best.getSubSolutionCount() > 0)
            {
                GenericList l = st.best.getSubSolutions();
                st.best = (Solution)l.first();
                leadingHalf = (FOTableCell)cell.split(rc, stack, working_region, st.best, null, current_column_number);
            }
        }
        if (chose_to_clear)
        { //This is the middle group, and the source cell might have been split before, but we are clearing it and splitting the destination again below to make a trailing half, creating two new parts
            FOTableCell aaa = new FOTableCell(rc);
            aaa.setFlagsColspanEtcFrom(cell); // need for verification splits        
            aaa.setParent(parent);
            aaa.appendAttributesFrom(cell);
            aaa.setAreaFieldsAndColorsFrom(cell, false, true);
            aaa.setPart(ePart.tail);
            aaa.setBordersToCloneOf(cell);
            aaa.suppressTopBorderOfTrailingPart();
            // The new empty part goes into the first row of this body, in the same column as the
            // source cell.
            thisFirstRow.insertInColumnNumberPosition(aaa, true);
            // The source cell becomes the middle part when it was split before, and the leading
            // part otherwise.
            if (cell.getHasBeenSplit())
            {
                cell.setPart(ePart.middle);
            }
            else
            {
                cell.setPart(ePart.head);
            }
            cell.suppressBottomBorderOfLeadingPart();
            // This rowspan is read before any change; the trailing part's rowspan below is derived
            // from it.
            short rowspan = cell.getRowspan(); //+1
            int rows_to_end_of_table = head.getRowsToEndOfTable(parent);
            // The trailing part keeps only the rows not already used in the head body. For
            // example, rowspan 5 starting 2 rows before the end of the head leaves 3.
            aaa.setRowspan((short)(rowspan - rows_to_end_of_table)); //now replace cell in the table with its split components
            // The source cell ends in the head's last row, so it is stretched there with the other
            // cells ending in that row.
            cellsToExpandInLastRow.push_back(cell);
        }
        else if (leadingHalf == null)
        {
            //it got chosen smaller, but not by the spliting algorithm, e.g., it was not split but has been moved to the next page because of a span="all" child.
            FOTableCell aaa = new FOTableCell(rc);
            aaa.setFlagsColspanEtcFrom(cell); // need for verification splits        
            aaa.setParent(parent);
            aaa.appendAttributesFrom(cell);
            aaa.setAreaFieldsAndColorsFrom(cell, false, true);
            if (aaa.getHasBeenSplit())
            {
                aaa.setPart(ePart.middle);
            }
            else
            {
                aaa.setPart(ePart.head);
            }
            aaa.setBordersToCloneOf(cell);
            aaa.suppressBottomBorderOfLeadingPart();
            // The copy replaces the original in its row before the original is inserted into this
            // body, so the same cell object never sits in two rows.
            parent.replace(cell, aaa);

            cell.setPart(ePart.tail);
            cell.suppressTopBorderOfTrailingPart();
            short rowspan = aaa.getRowspan();
            // The leading copy keeps one row. The trailing part takes the rest, for example
            // rowspan 4 gives 1 and 3.
            if (rowspan > 1)
            {
                aaa.setRowspan((short)(1));
                cell.setRowspan((short)(rowspan - 1));
            }

            thisFirstRow.insertInColumnNumberPosition(cell, true);//now replace cell in the table with its split components
        }
        else //proper split! leadingHalf exists.
        {
            // A proper split: the leading half takes the cell's place in the head row, and the
            // original cell becomes the trailing half.
            parent.replace(cell, leadingHalf);
            // The split flag was read before splitting, so a cell that was split on an earlier
            // page gives a middle part rather than a head part.
            if (split_before)
            {
                leadingHalf.setPart(ePart.middle);
            }
            else
            {
                leadingHalf.setPart(ePart.head);
            }
            leadingHalf.setFlagsColspanEtcFrom(cell); // need for verification splits        
            leadingHalf.setParent(parent);
            leadingHalf.appendAttributesFrom(cell);
            // The rowspan expansion is reset on both halves because each half is resized again for
            // its new row.
            leadingHalf.setExpansionForRowSpan(0);
            leadingHalf.suppressBottomBorderOfLeadingPart();
            leadingHalf.recalculate_own_block_progression_dimension(rc);

            cell.setPart(ePart.tail);
            cell.suppressTopBorderOfTrailingPart();
            cell.setExpansionForRowSpan(0);

            // A cell that finished in the head's last row spans only the first row here. Otherwise
            // it keeps the rows left beyond the head.
            if (cellFinishesInThisRow)
            {
                cell.setRowspan(1);
            }
            else
            {
                short rowspan = cell.getRowspan();

                int rows_to_end_of_table = head.getRowsToEndOfTable(parent);

                cell.setRowspan((short)(rowspan - rows_to_end_of_table));
            }
            thisFirstRow.insertInColumnNumberPosition(cell, true);
            // The leading half is stretched later, with all cells ending in the head's last row,
            // by the caller.
            cellsToExpandInLastRow.push_back(leadingHalf);
        }
    }

    /// <summary>
    /// How many rows remain before the end of this table?
    /// </summary>
    /// <param name="row_cell_start_in">the row the cell starts in, which is counted too</param>
    /// <returns>how many rows remain after row_cell_start_in</returns>
    private int getRowsToEndOfTable(FOTableRow row_cell_start_in)
    {
        if (_rows == null || _rows.empty()) { return 0; }
        int ret = 0;
        bool increment = false;
        // The count starts at the given row and includes it, so rows A, B, C with start B gives 2.
        // If the row is not in this body, the result is 0.
        foreach (FOTableRow row in _rows)
        {
            if (Object.ReferenceEquals(row, row_cell_start_in))
            {
                increment = true;
            }
            if (increment) { ret++; }
        }
        return ret;
    }

    /// <summary>
    /// Get the first row in a body (only the first body in a table will have titles?).
    /// </summary>
    /// <returns>titles (first row)</returns>
    public FOTableRow getFirstRow()
    {
        if (_rows.size() > 0)
        {
            return _rows.first();
        }
        return null;
    }

    /// <summary>
    /// Get the last row in the table body.
    /// </summary>
    /// <returns>the last row</returns>
    public FOTableRow getLastRow()
    {
        if (_rows.size() > 0)
        {
            return _rows.last();
        }
        return null;
    }

    private void reduceCountOnExistingDanglingCells(GenericMap dangling)
    {
        if (dangling == null || dangling.empty())
        {
            return;
        }
        GListBase<FOTableCell> cells = new GListBase<FOTableCell>();
        cells.add_range(dangling.Keys);
        foreach (FOTableCell cell in cells)
        {
            // The keys are copied into a separate list first, because the map is changed inside
            // the loop.
            Object o = dangling.getInt(cell);
            if (o != null)
            {
                int i = IntHelper.intFromObject(o);
                // A count already below 1 was reported as finished in an earlier row and is
                // dropped. Any other count goes down by one for the new row.
                if (i < 1)
                {
                    dangling.remove(cell);
                }
                else
                {
                    dangling.setObject(cell, i - 1);
                }
            }
        }
    }

    private void addNewDanglingCells(GenericMap dangling, FOTableRow row)
    {
        foreach (FOTableCell cell in row)
        {
            int r = cell.getRowspan();
            if (r > 1)
            {
                // This runs after the existing counts are reduced, so a new cell starts at rowspan
                // - 1. A cell with rowspan 2 reaches 0 on the next row and is reported as
                // finishing there.
                dangling.Add(cell, r - 1);
            }
        }
    }

    private GenericList getDanglingCellsFinishingInThisRow(GenericMap dangling, bool is_last_row_in_table)
    {
        GenericList cells_which_finish_in_this_row = new GenericList();
        if (dangling != null && !dangling.empty())
        {
            foreach (DictionaryEntry d1 in dangling)
            {
                int left = IntHelper.intFromObject(d1.Value);
                // On the last row of the table, every cell still open ends there, whatever its
                // count.
                if (left == 0 || is_last_row_in_table)
                {
                    cells_which_finish_in_this_row.push_back(d1.Key);
                }
            }
        }
        return cells_which_finish_in_this_row;
    }

    /// <summary>
    /// Remove the first row (used by sequence-specification to support page-number-rows-from-top in the
    /// verification pass.
    /// </summary>
    /// <returns></returns>
    public ObjectWithAttributes remove_first()
    {
        if (_rows == null || _rows.empty()) { return null; }
        // This returns null on an empty body instead of throwing.
        return _rows.remove_first();
    }

    /// <summary>
    /// Does this body have rows?
    /// </summary>
    /// <returns></returns>
    public override bool empty()
    {
        // A null row list and an empty one are treated alike.
        return _rows == null || _rows.empty();
    }

    /// <summary>
    /// This matters to see if a footer has priority, in the discussion over whether a footer is
    /// prioritised with leader row priority, by looking at the footer of the last row
    /// </summary>
    /// <returns>the footer!</returns>
    public FOTableFooter getFooterFromLastRow()
    {
        // Null when the body is empty or the last row has no footer set.
        if (empty()) { return null; }
        FOTableRow row = _rows.last();
        if (row != null)
        {
            return row.getApplicableFooter();
        }
        return null;
    }

    /// <summary>
    /// This matters to see if a header has priority, by looking at the header of the last row
    /// </summary>
    /// <returns>the header!</returns>
    public FOTableHeader getHeaderFromLastRow()
    {
        // Null when the body is empty or the last row has no header set.
        if (empty()) { return null; }
        FOTableRow row = _rows.last();
        if (row != null)
        {
            return row.getApplicableHeader();
        }
        return null;
    }

    /// <summary>
    /// Since we have already called getAreas on header_or_footer, we need to
    /// remove this body from the stack,
    /// lay out the header_or_footer, then put this body back on the stack.
    /// This means the parameters have the same value after the call.
    /// </summary>
    /// <param name="rc">standard</param>
    /// <param name="stack">standard</param>
    /// <param name="cumulative_b_p_d">standard</param>
    /// <param name="bpd_limit">standard</param>
    /// <param name="discardOverflow">standard</param>
    /// <param name="header_or_footer">either the only header or the only footer for this body</param>
    public FOTableBody formatPrevailingHeaderOrFooter
        (RenderingContext rc
        , AreaStack stack
        , int cumulative_b_p_d
        , int bpd_limit
        , bool discardOverflow
        , FOTable table
        , FOTableHeaderOrFooter header_or_footer
        , int current_column_number_zerobased)
    {
        if (header_or_footer == null) { return this; }
        // This body is popped so the header or footer is positioned against the body's parent. The
        // body is pushed back at the end, so the stack is the same as before the call.
        stack.pop();
        header_or_footer.calcTraits(); //has been formatted already in verification (but with different values) so we need to calc these
        if (header_or_footer is FOTableHeader)
        {
            // Border collapse is redone on each call, because the header or footer was formatted
            // before with other values.
            table.collapseHeaderBorders(table, (FOTableHeader)header_or_footer);
        }
        else
        {
            table.collapseFooterBorders(table, (FOTableFooter)header_or_footer);
        }
        LayoutManager.position_child_block(rc, stack, header_or_footer, cumulative_b_p_d, current_column_number_zerobased);
        header_or_footer.position_child_blocks
            (rc
            , stack
            , header_or_footer.getBlockProgressionDimensionLimit()
            , header_or_footer.getDiscardOverflow(rc)
            , new Spacing(false)
            , current_column_number_zerobased
            );
        stack.push(this); //put it back
        return this; //for call interchainability
    }

    /// <summary>
    /// Rows may be intended to be cellwraps, in which case only cellwraps should have collapsible borders.
    /// However, every existing formatter gives rows collapsible borders too.  To support rows with collapsible borders, even
    /// though that may not be conformant, we therefore need to remove border widths in the row and its cells, so they can
    /// be summed up correctly in the header, footer, table, and/or table body.  The table body is the first common ancestor
    /// of rows, so we do it here.
    /// </summary>
    /// <param name="rc">standard</param>
    public override void preprocessingBeforeCalculatingIndents(RenderingContext rc)
    {
        // With collapsed borders, the border widths are zeroed here so they are not counted twice
        // when rows, header, footer and table are summed.
        if (SeparationHelper.getIsCollapse(this))
        {
            setBordersWidthsToZero();
        }
    }

    override public int getAdditionalCostIfLastElementOnPage(bool head_is_leading_part)
    {
        if (empty())
        {
            return 0;
        }
        // The cost of ending a page after this body is the cost of its last row.
        FOTableRow last_row = getLastRow();
        return last_row.getAdditionalCostIfLastElementOnPage(head_is_leading_part);
    }

    /// <summary>
    /// Used in the choosing of optional pages to tell the user where the overflow took place.
    /// </summary>
    /// <returns>a textual description of this node</returns>
    public override String getDescriptionForErrorMessages()
    {
        return "table-body";
    }

    /// <summary>
    /// Try to set the widths of the columns, and/or if not, choose a maximum allowed for the column
    /// Widths and break opportunities don't take child node padding, borders etc into account, 
    /// effectively pretending that it is additional.  This call therefore factors that in.
    /// </summary>
    /// <param name="rc">standard</param>
    /// <returns>data on longest and greatest width via AutoData</returns>
    public override AutoData getCalculateAutoDataImpl(RenderingContext rc, int depth)
    {
        AutoData ret = new AutoData();

        // Specified widths override the measured ones, and the rows are not read.
        if (checkForSpecifiedWidths(ret)) { return ret; }

        int rows_considered = 0;
        foreach (FOTableRow row in this)
        {
            rows_considered++;
            // Only the first AutoLayoutBodyRowsToConsider rows are measured, so width estimates
            // stay bounded on long bodies.
            if (rows_considered > rc.Settings.AutoLayoutBodyRowsToConsider)
            {
                break;
            }
            AutoData ad = row.getCalculateAutoDataImpl(rc, depth);
            // Row widths ignore this body's inline borders and padding, so these are added to the
            // longest word.
            int add_for_borders_and_padding = getBorderAndPaddingInline();
            ad.longest_word_mps += add_for_borders_and_padding;
            if (ad != null)
            {
                ret.all_words_mps = Math.Max(ret.all_words_mps, ad.all_words_mps);
                ret.longest_word_mps = Math.Max(ret.longest_word_mps, ad.longest_word_mps);
                ret.maximum_width_specified = Math.Max(ret.maximum_width_specified, ad.maximum_width_specified);
                ret.minimum_width_specified = Math.Max(ret.minimum_width_specified, ad.minimum_width_specified);
            }
        }
        return ret;
    }

    /// <summary>
    /// Called during split_for_page only, this is repeatedly called repeatedely on increasingly deep nodes until no rowspans
    /// spill over the end of the table.
    /// </summary>
    public void resetRowspansAtEndOfTable()
    {
        if (empty()) { return; }
        // The first row may span at most every row of the body. Each later row may span one fewer,
        // so no rowspan runs past the last row of this body.
        int max = _rows.size();
        foreach (FOTableRow row in this)
        {
            foreach (FOTableCell cell in row)
            {
                int rowspan = cell.getRowspan();
                // For example, in a body of 4 rows a cell with rowspan 6 in the second row is cut
                // to 3, which ends it on the last row.
                if (rowspan > max)
                {
                    cell.setRowspan((short)max);
                }
            }
            // Lower the limit only after all cells of the row are checked, because all cells in
            // one row share the same limit.
            max--;
        }
    }

    /// <summary>
    /// Used by the system.
    /// </summary>
    /// <returns>the number of children rows</returns>
    public int getCountOfChildren()
    {
        if (_rows == null) { return 0; }
        return _rows.size();
    }

    /// <summary>
    /// Used by the system.
    /// </summary>
    /// <returns>the cells starting in the first row</returns>
    public LowerCellList getCellsStartingInFirstRow()
    {
        if (this.empty()) { return null; }
        FOTableRow first_row = this.getFirstRow();
        if (first_row == null) { return null; }
        LowerCellList lcl = new LowerCellList();
        lcl.add_range(first_row);
        return lcl;
    }

    /// <summary>
    /// Used by the system.
    /// </summary>
    /// <returns>the cells ending in the last row, or coming as close as possible</returns>
    public UpperCellList getCellsEndingInLastRow()
    {
        if (this.empty()) { return null; }
        FOTable table = this.getContainingTable();
        if (table == null) { return null; }
        int columns = table.getHighestColumnNumberDiscovered(); //the largest seen at this level
        FOTableRow last_row = this.getLastRow();
        if (last_row == null) { return null; }
        UpperCellList ends = new UpperCellList();
        ends.add_range(last_row);
        // The check subtracts 1 because the discovered column number is zero-based. If the last
        // row already holds a cell for every column, its cells alone form the lower edge of the
        // body.
        if (ends.size() - 1 >= columns) //-1 for zero-basing
        {
            return ends;
        }
        // Otherwise, gather every cell whose rowspan reaches the last row from whatever row it
        // starts in.
        int rows_left = this.size();
        int i = 0;
        ends.clear();
        foreach (FOTableRow row in this)
        {
            foreach (FOTableCell cell in row)
            {
                // A cell in zero-based row i reaches the end when rowspan + i >= row count. For
                // example, in 3 rows a cell in row 1 with rowspan 2 gives 2 + 1 >= 3. Cells that
                // span past the end are included too.
                if (cell.getRowspan() + i >= rows_left)
                {
                    ends.push_back(cell);
                }
            }
            i++;
        }
        return ends;
    }

    public int size()
    {
        if (_rows == null) { return 0; }
        return _rows.size();
    }

    public IEnumerator GetEnumerator()
    {
        // An empty enumerator is returned when there is no row list, so foreach over this body
        // never fails.
        if (_rows == null)
        { return new GenericList().GetEnumerator(); }
        return _rows.GetEnumerator();
    }

    public FOTableRow getAt(int index)
    {
        // Indices past the end throw rather than return null.
        if (_rows == null || _rows.size() <= index)
        {
            // Negative indices are not checked here.
            throw (new System.IndexOutOfRangeException());
        }
        return (FOTableRow)_rows.getAtUntyped(index);
    }

    /// <summary>
    /// Get a list of rows preceeding a given row.  Since tables may have footers, we pass the actual row to
    /// FOTable which knows which is the right body.
    /// </summary>
    /// <param name="target">get the rows preceeding this one</param>
    /// <param name="number_of_rows_to_fetch">get this many rows (must be positive)</param>
    /// <returns>rows</returns>
    public GListBase<FOTableRow> getNPreceedingRows(FOTableRow target, int number_of_rows_to_fetch)
    {
        GListBase<FOTableRow> ret = new GListBase<FOTableRow>();
        if (_rows == null || _rows.empty()) { return ret; }
        int position = _rows.find(target);
        if (position < 0)
        {
            return ret; //next row in different table; not my fault.
        }
        // Cap the fetch at the row's own index so the start index never goes negative. For
        // example, a target at position 2 with 5 rows requested yields only the 2 rows at indices
        // 0 and 1.
        int final_number_of_rows_to_fetch = Math.Min(position, number_of_rows_to_fetch); //this was an infinite loop!
        // This loop walks forward from the earliest row wanted, so the rows come back in document
        // order and end just before the target.
        for (int i = position - final_number_of_rows_to_fetch; (i >= 0 && i < _rows.size()) && ret.size() < final_number_of_rows_to_fetch; i++)
        {
            ret.push_back(_rows.getAt(i));
        }
        return ret;
    }

    /// <summary>
    /// Get all the rows.
    /// </summary>
    /// <returns>all the rows in the body</returns>
    public GListBase<FOTableRow> getRowCollection()
    {
        return _rows;
    }

    /// <summary>
    /// This is called when this object is a single header or footer which needs to have its borders collapse with the
    /// following row, etc.  As the only header or footer, this belongs with the first body or the last body.
    /// The caller decides which one, and calls this as appropriate.
    /// </summary>
    ///
    /// <param name="table">conditional</param>
    public void collapseBorders(FOTable table)
    {
        if (table == null || (!SeparationHelper.getIsCollapse(table)))
        {
            return;
        }

        // The traits must be calculated before getRTL, because the RTL choice below depends on
        // them.
        this.calcTraits(); //needs for RTL indicator on cells in table rows

        CollapsedBorderResolver cbr = null;
        bool rtl = getRTL();
        if (rtl)
        {
            cbr = new CollapsedBorderResolverRTL(_rc, table.getParent(), table, this);
        }
        else
        {
            cbr = new CollapsedBorderResolverLTR(_rc, table.getParent(), table, this);
        }
        foreach (FOTableRow c in this)
        {
            c.calcTraits();
            c.assignCellsToColumns(table);
        }

        // The row index advances by one on each pass.
        for (int current_row = 0; current_row < size(); current_row++)
        {
            cbr.collapse(_rows, current_row, null, null, true, true);
        }
    }

    /// <summary>
    /// No break after if the last row is overflowing (so we allow flow of the header tothe next page)
    /// </summary>
    /// <param name="child"></param>
    /// <returns></returns>
    override public Boolean getShouldBreakAfterOnThisObjectBePromoted(ObjectWithAttributes child)
    {
        // This is true only when the child is the last row and the body is fully loaded.
        return getCompletelyLoaded() && _rows != null && Object.ReferenceEquals(child, _rows.last());
    }

    /// <summary>
    /// The remaining row budget is returned so the caller can continue counting into the next body.
    /// </summary>
    public int recalculateHighestColumnNumberDiscovered(FOTable table, int rows_to_consider)
    {
        if (!empty())
        {
            foreach (FOTableRow d in _rows)
            {
                d.recalculateHighestColumnNumberDiscovered(table);
                rows_to_consider--;
                if (rows_to_consider < 1)
                {
                    break;
                }
            }
        }
        return rows_to_consider;
    }
}
