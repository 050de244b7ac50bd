/*
 * Holds a table's bodies and table-column elements and runs the table-level layout steps around
 * them. Columns get zero-based numbers before indents are calculated. Column widths come from a
 * calculator made by ColumnWidthCalculatorFactory and are cached until the table's allocated width
 * changes. Header, bodies and footer are stacked vertically, and each fragment of a split table
 * decides from the omit-at-break properties whether the header and footer count toward its height.
 * The base class returns null for header and footer, so subclasses supply them. A second class
 * adapts a table body to the splitting helper and rebuilds row heights and rowspanned cells after
 * a body is broken.
 */
using System.Collections.Generic;
using System;
using System.Text;

using ibex4.logical;
using ibex4.collections;
using ibex4.constants;
using ibex4.destinations.pdf.writers;
using ibex4.interfaces;
using ibex4.layout;
using ibex4.logging;
using ibex4.properties;
using ibex4.regions;
using ibex4.renderer;
using ibex4.utils;
using ibex4.utils.columnwidthcalcs;
using ibex4.utils.helpers;

namespace ibex4.formattingobjects.tables {

/// <summary>
/// Header and footer accessors, per-row header and footer lookups and header and footer positioning
/// are virtual here and return null or do nothing, so a table that has these overrides them.
/// Enumerating the table yields its bodies, not its rows.
/// </summary>
internal abstract class FOTable : BlockLevelNode,
                              SupportsPartialSolutions,
                              IPDFWritable,
                              IVisitable,
                              System.Collections.IEnumerable
{
    /// <summary>
    /// Bodies in document order; first and last are used to tell which body ends the table and
    /// which one breaks may be promoted from.
    /// </summary>
    protected GListBase<FOTableBody> _bodies = new GListBase<FOTableBody>();
    /// <summary>
    /// Table-column elements in the order they were added; addColumn sets each one's parent to this
    /// table.
    /// </summary>
    private GenericList _columns = new GenericList();
    /// <summary>
    /// Sum of fixed column widths, filled only while getCanCalculateOwnWidthFromColumns walks the
    /// columns and reset to 0 at the start of each call.
    /// </summary>
    private int _own_width_from_columns = 0;
    /// <summary>
    /// One-based highest column number seen so far, from column elements or from rows; this class
    /// only raises it through Math.Max, except when initialiseHead copies it from a source table.
    /// </summary>
    private int _highest_column_number_discovered = 0;
    /// <summary>
    /// Static and shared by every table instance: each constructor takes the current value as its
    /// id and advances it.
    /// </summary>
    static int _table_id_seed = 677;
    /// <summary>
    /// Set once in the constructor and copied by initialiseHead, so a fragment built from a source
    /// table keeps the source's id.
    /// </summary>
    private int _table_id;

    /// <summary>
    /// Cached result of table-omit-header-at-break, evaluated on the first call to
    /// getOmitHeaderOnBreak.
    /// </summary>
    private TriState _omitHeaderOnBreak = TriState.not_yet_evaluated;
    private TriState _omitFooterOnBreak = TriState.not_yet_evaluated;

    /// <summary>
    /// Allocated inline width that the column widths were last computed for; 0 means they have not
    /// been computed yet.
    /// </summary>
    protected int _column_widths_calculation_table_width = 0;

    /// <summary>
    /// Only read and written through the accessor pair below; nothing else in this class changes
    /// it.
    /// </summary>
    private bool _haveWarnedAboutColumnWidths = false;
    /// <summary>
    /// Per-column widths in mps from the last calcColumnWidths run; null until widths are first
    /// computed.
    /// </summary>
    protected int[] _column_widths_mps = null;
    /// <summary>
    /// Sum of _column_widths_mps, recomputed each time calcColumnWidths replaces the array.
    /// </summary>
    private int _total_column_widths;

    /// <summary>
    /// The seed wraps to 0 once it passes Int32.MaxValue - 100, so the post-increment cannot
    /// overflow; ids can therefore repeat after a wrap.
    /// </summary>
    public FOTable(RenderingContext rc) : base(rc) {
        if(_table_id_seed > (Int32.MaxValue - 100)) {
            _table_id_seed = 0;
        }
        _table_id = _table_id_seed++;
    }

    public abstract FOTable createObjectOfSameClass(RenderingContext rc);
    /// <summary>
    /// Gives the clone its own copy of the width array and its own cloned columns, re-added through
    /// addColumn so each column's parent is the clone. Bodies are cloned as a collection and then
    /// reparented to the clone.
    /// </summary>
    public override Object Clone() {
        FOTable clone = (FOTable) base.Clone();
        // duplicate any arrays:
        if(_column_widths_mps != null) {
            clone._column_widths_mps = (int[]) _column_widths_mps.Clone();
        }
        clone._columns = new GenericList();
        FOTableColumn ftc;
        foreach(FOTableColumn col in _columns) {
            ftc = (FOTableColumn) col.Clone(); // elements may have been added
            clone.addColumn(ftc);
        }
        if(_bodies != null) {
            // deep clone bodies:
            clone._bodies = (GListBase<FOTableBody>) _bodies.Clone();
            // set parents:
            FormattingHelper.setParentOfAllChildrenInCollection(clone, clone._bodies);
        }
        return clone;
    }

    /// <summary>
    /// True unless the table has been split, this fragment is not the leading part and
    /// omit-header-at-break is true. Example: a table split into three fragments with omit set
    /// shows the header only on the first; with omit unset, all three show it.
    /// </summary>
    public bool getDoesHeaderApplyToThisFragment() {
        return (!getHasBeenSplit() ||
                getIsLeadingPart() ||
                ! getOmitHeaderOnBreak()
               );
    }

    /// <summary>
    /// Mirror of the header rule, with the trailing part in place of the leading part: when
    /// omit-footer-at-break is true, only the last fragment of a split table keeps the footer.
    /// </summary>
    public bool getDoesFooterApplyToThisFragment() {
        return (!getHasBeenSplit() ||
                getIsTrailingPart() ||
                ! getOmitFooterOnBreak()
               );
    }

    /// <summary>
    /// A null column is ignored without a warning.
    /// </summary>
    public void addColumn(FOTableColumn col) {
        if(col != null) {
            col.setParent(this);
            _columns.push_back(col);
        }
    }

    /// <summary>
    /// The highest column number is taken from the table-column elements only while no body has
    /// been added yet. Even a null body triggers that scan when the list is empty; the null body
    /// itself is then skipped.
    /// </summary>
    public void addBody(FOTableBody body) {
	if(_bodies == null || _bodies.empty()) {
            // otherwise, it will find the rows of the body
            updateHighestColumnNumberDiscoveredFromTableColumnElements();
        }

	if(body != null) {
	    _bodies.push_back(body);
	    body.setParent(this);
	}
    }

    /// <summary>
    /// Returns the cached array itself, not a copy, so changes made by a caller change this table's
    /// widths; null before the first calculation.
    /// </summary>
    public int[] getColWidths() {
        return _column_widths_mps;
    }

    /// <summary>
    /// Asks the factory for a calculator suited to this table, stores the per-column widths it
    /// returns and sums them into _total_column_widths, which calculateColumnWidthsIfRequired
    /// compares against the allocated width.
    /// </summary>
    private void calcColumnWidths(RenderingContext rc,
                                 int referenceWidth
                                )
    {
        ColumnWidthCalculator colCalc =
            ColumnWidthCalculatorFactory.make(rc, this);
        _column_widths_mps = colCalc.calcColumnWidths(rc, this, referenceWidth);
        // recalc _total_column_widths:
        _total_column_widths = 0;
        for(int i = 0; i < _column_widths_mps.Length; i++) {
            _total_column_widths += _column_widths_mps[i];
        }
    }

    /// <summary>
    /// Tests only the space remaining in the context: an mps of zero or less means there is no
    /// room.
    /// </summary>
    public bool getIsNoRoomConsideringHeaderAndFooter(GetAreaContext context) {
        int mps = context.getMps();
        if(mps <= 0) {
            return true;
        }
        return false;
    }

    /**
     * assign column numbers and, if borders collapse, zero the border widths
     * @param rendering context
     */
    public override void preprocessingBeforeCalculatingIndents(RenderingContext rc) {
        if(_columns != null) {
            assignColumnNumbers();
        }
        // assign borders
        if(SeparationHelper.getIsCollapse(this)) {
            setBordersWidthsToZero(); // native fop seems to do this, too
        }
    }

    /// <summary>
    /// Each column takes its explicit one-based column-number when it has one, otherwise the number
    /// after the previous column. Values below 1 are logged and clamped to 1, and the result is
    /// stored zero-based. Example: columns with no number, then number 5, then no number get
    /// zero-based 0, 4 and 5.
    /// </summary>
    private void assignColumnNumbers() {
        if(_columns == null) {
            return;
        }

        // give them zero-based numbers as defaults:
        int currColumn = 0;

        // --------------
        // Raw columns
        // --------------
        foreach(FOTableColumn col in _columns) {
            // currColumn holds the one-based number an unnumbered column would take; it starts at
            // 0, which the clamp below turns into 1.
            int current = currColumn;
            if(col.getHasProperty(Ids.COLUMN_NUMBER)) {
                Property cnpr = col.get(Ids.COLUMN_NUMBER);
                current = cnpr.getInteger(col);
                if(current < 1) {
                    StringBuilder erm = new StringBuilder();
                    erm.Append("table-column")
                       .Append(" element has invalid ")
                       .Append(Ids.names[Ids.COLUMN_NUMBER])
                       .Append(" attribute '")
                       .Append(current)
                       .Append("'")
                       ;
                    Logger.getLogger().warning(erm.ToString());
                    current = 1;
                }
            } else if(current < 1) {
                current = 1;
            }
            // convert to zero based (for our purposes):
            int zbased = current - 1;
            col.setCorrectColumnNumberZeroBased(zbased);
            // now column advances:
            currColumn = current + 1;
        }
    }

    /// <summary>
    /// n indexes the column list in document order, not by column number; out-of-range values give
    /// null.
    /// </summary>
    public FOTableColumn getColumn(int n) {
        if(n >= 0 && n < _columns.Count) {
            return (FOTableColumn) _columns[n];
        }
        return null;
    }

    public GenericList getColumns() {
        return _columns;
    }

    /// <summary>
    /// Computes one-based numbers the same way as assignColumnNumbers but without clamping: an
    /// explicit column-number, or otherwise the previous number plus one. calcTraits runs on each
    /// column before its property is read. Example: three unnumbered columns give 1, 2 and 3 and
    /// raise the highest to 3.
    /// </summary>
    private void updateHighestColumnNumberDiscoveredFromTableColumnElements() {
        if(GenericList.empty(_columns)) {
            return;
        }

        int currColumn = 0;

        foreach(FOTableColumn col in _columns) {
            col.calcTraits();
            int next = currColumn + 1;
            if(col.getHasProperty(Ids.COLUMN_NUMBER)) {
                next = col.get(Ids.COLUMN_NUMBER).getInteger(col);
            }
            _highest_column_number_discovered = Math.Max(_highest_column_number_discovered, 
                                                         next);
            currColumn = next;
        }
    }

    public bool getHaveWarnedAboutColumnWidths() {
        return _haveWarnedAboutColumnWidths;
    }

    public void setHaveWarnedAboutColumnWidths(bool b) {
        _haveWarnedAboutColumnWidths = b;
    }

    /// <summary>
    /// Sets the row widths of the header, each body and then the footer from their cells, within
    /// the region taken from the stack.
    /// </summary>
    protected void resetRowWidths(RenderingContext rc, AreaStack stack) {
        // set column and row widths:
        FORegion fr = stack.getRegion();

        FOTableHeader hdr = getHeader();
        if (hdr != null) {
            hdr.setRowWidthToWidthOfCells(rc, fr, stack, this);
        }
        foreach(FOTableBody b in _bodies) {
            b.setRowWidthToWidthOfCells(rc, fr, stack, this);
        }
        FOTableFooter ftr = getFooter();
        if (ftr != null) {
            ftr.setRowWidthToWidthOfCells(rc, fr, stack, this);
        }
    }

    public int getTotalColumnWidths() {
        return _total_column_widths;
    }

    public override string getDescriptionForErrorMessages() {
        return "table";
    }

    /// <summary>
    /// Splitting down the page works on bodies only; the header and footer are not split and reach
    /// the splitter as sizes through getSizeOfHeader and getSizeOfTrailer.
    /// </summary>
    protected override System.Collections.IEnumerable getChildrenDownPageForSplitting() {
        return _bodies;
    }

    /// <summary>
    /// Zero when the header does not apply to this fragment, so a fragment that omits the header
    /// reserves no space for it.
    /// </summary>
    protected override int getSizeOfHeader() {
        return getPrevailingHeaderHeight();
    }

    protected override int getSizeOfTrailer() {
        return getPrevailingFooterHeight();
    }
    public void clearExpansionToRowSize() {
        // Clears extra height added to bring the table up to the row size before it is laid out
        // again.
        _expansion_to_row_size = 0;
    }
    /// <summary>
    /// Only the last body receives the extra height, which it passes on to its own last row; a
    /// table with no bodies is left as it is.
    /// </summary>
    public void expandLastRowToMeetTableHeight(RenderingContext rc, int expansion) {
        if(_bodies != null && _bodies.size() > 0) {
            FOTableBody last = (FOTableBody) _bodies.last();
            last.expandLastRowToMeetTableHeight(rc, expansion);
        }
    }

    /// <summary>
    /// The property is read once and cached; any specified value other than "true", including none,
    /// caches false.
    /// </summary>
    public bool getOmitHeaderOnBreak() {
        if(_omitHeaderOnBreak == TriState.not_yet_evaluated) {
            if(get(Ids.TABLE_OMIT_HEADER_AT_BREAK).getSpecifiedEquals("true")) {
                _omitHeaderOnBreak = TriState.tru;
            } else {
                _omitHeaderOnBreak = TriState.flse;
            }
        }
        return _omitHeaderOnBreak == TriState.tru;
    }

    public bool getOmitFooterOnBreak() {
        if(_omitFooterOnBreak == TriState.not_yet_evaluated) {
            if(get(Ids.TABLE_OMIT_FOOTER_AT_BREAK).getSpecifiedEquals("true")) {
                _omitFooterOnBreak = TriState.tru;
            } else {
                _omitFooterOnBreak = TriState.flse;
            }
        }
        return _omitFooterOnBreak == TriState.tru;
    }

    /// <summary>
    /// Adds up each body's size, which counts that body's child rows; 0 with no bodies.
    /// </summary>
    public int getRowCountInAllBodies() {
        int rows = 0;
        if(_bodies != null && _bodies.size() > 0) {
            foreach(FOTableBody ftb in _bodies) {
                rows += ftb.size();
            }
        }
        return rows;
    }
    /// <summary>
    /// Uses empty(), which is also true when bodies exist but none has rows, so a table of only
    /// empty bodies gives null.
    /// </summary>
    public FOTableRow getLastRowInLastBody() {
        if(!empty()) {
            FOTableBody ftb = (FOTableBody) _bodies.last();
            if(ftb != null) {
                return ftb.getLastRow();
            }
        }
        return null;
    }
    public FOTableRow getFirstRowInFirstBody() {
        if(!empty()) {
            FOTableBody ftb = (FOTableBody) _bodies.first();
            if(ftb != null && (! ftb.empty()) ) {
                return ftb.getFirstRow();
            }
        }
        return null;
    }

    /// <summary>
    /// A new writer is created on each call.
    /// </summary>
    public IPDFWriter getWriter() {
        return new PDFFOTableWriter(); // asks self to draw
    }

    /// <summary>
    /// The visitor is pushed, shown the table itself, then the footer before the header, and then
    /// the bodies; push and pop bracket the whole visit. Break-finding visitors skip the header and
    /// footer, and getFinished is checked before each stage so a finished visitor stops early.
    /// </summary>
    public override void accept(IVisitor visitor) {
        visitor.push(this);
        visitor.visit(this);
        if(!visitor.getIsaBreakFindingVisitor() && (! visitor.getFinished())) {
            FOTableHeader hdr = getHeader();
            FOTableFooter ftr = getFooter();
            if(ftr != null) {
                ftr.accept(visitor); // so header will overwrite any collapsed footer pixels
            }
            if(hdr != null) {
                hdr.accept(visitor); // so header will overwrite any collapsed footer pixels
            }
        }
        if (! visitor.getFinished()) {
            if(_bodies != null) {
                if(!_bodies.empty()) {
                    _bodies.accept(visitor);
                }
            }
        }
        visitor.pop();
    }


    /// <summary>
    /// Does nothing unless both arguments are non-null and the given table uses the collapsing
    /// border model.
    /// </summary>
    public void collapseHeaderBorders(FOTable table,
                                     FOTableHeaderOrFooter header
                                    )
    {
        if(header == null) {
            return;
        }
        if( table == null ||
            ! SeparationHelper.getIsCollapse(table)
            ) {
            return;
        }
        header.collapseBorders(table);
    }
    /// <summary>
    /// Same guards as collapseHeaderBorders; traits are calculated before collapsing.
    /// </summary>
    public void collapseFooterBorders(FOTable table,
                                     FOTableHeaderOrFooter footer
                                    )
    {
        if(footer == null) {
            return;
        }
        if( table == null ||
            ! SeparationHelper.getIsCollapse(table)
            ) {
            return;
        }
        footer.calcTraits(); // or footer BPD calc wrong
        footer.collapseBorders(table);
    }
    /// <summary>
    /// The header's allocated block-progression-dimension, or 0 when there is no header or it does
    /// not apply to this fragment.
    /// </summary>
    public int getPrevailingHeaderHeight() {
        if(!getDoesHeaderApplyToThisFragment()) {
            return 0;
        }
        FOTableHeader hf = getHeader();
        if(hf == null) {
            return 0;
        } else {
            return hf.allocation_block_progression_dimension;
        }
    }
    public int getPrevailingFooterHeight() {
        if(!getDoesFooterApplyToThisFragment()) {
            return 0;
        }
        FOTableFooter hf = getFooter();
        if(hf == null) {
            return 0;
        } else {
            return hf.allocation_block_progression_dimension;
        }
    }
    /// <summary>
    /// Rebuilds the table height from its parts: borders and padding in the separate model, only
    /// padding in the collapse model, plus the header, each body and the footer where they apply.
    /// Example: separate model with 4 of borders and padding, header 20, bodies 100 and 50, footer
    /// 10, on a leading fragment with omit-footer set, gives 4 + 20 + 150 = 174. A specified height
    /// is then applied through setBlockProgressionDimensionIfSpecified.
    /// </summary>
    public override void recalcOwnBPDAfterLockCheck(RenderingContext rc) {
        if(SeparationHelper.getIsSeparate(this)) {
            allocation_block_progression_dimension = getBordersAndPaddingBlockProgressionDimension();
        } else {
            allocation_block_progression_dimension = amountOfBlockPDPadding();
        }
        if(getDoesHeaderApplyToThisFragment()) {
            allocation_block_progression_dimension += getPrevailingHeaderHeight();
        }
        foreach(FOTableBody body in _bodies) {
            allocation_block_progression_dimension += body.allocation_block_progression_dimension;
        }
        if(getDoesFooterApplyToThisFragment()) {
            allocation_block_progression_dimension += getPrevailingFooterHeight();
        }
        setBlockProgressionDimensionIfSpecified(false);
    }

    public int getTableId() {
        return _table_id;
    }

    /// <summary>
    /// Relative positioning is applied to the table first; then the header, each body and the
    /// footer expand and align themselves in that order.
    /// </summary>
    public override void performPostLayoutExpansionAndAlignment(RenderingContext rc) {
        applyAnyRelativePositioning();
        FOTableHeader hdr = getHeader();
        if (hdr != null) {
            hdr.performPostLayoutExpansionAndAlignment(rc);
        }
        foreach(FOTableBody b in _bodies) {
            b.performPostLayoutExpansionAndAlignment(rc);
        }
        FOTableFooter ftr = getFooter();
        if (ftr != null) {
            ftr.performPostLayoutExpansionAndAlignment(rc);
        }
    }

    public int getHighestColumnNumberDiscovered() {
        return _highest_column_number_discovered;
    }

    /// <summary>
    /// Only raises the stored value; a smaller argument leaves it unchanged.
    /// </summary>
    public void updateHighestColumnNumberDiscovered(int new_value) {
        _highest_column_number_discovered = Math.Max(_highest_column_number_discovered,
                                                         new_value);
    }

    /// <summary>
    /// The base table reports fixed headers and footers; subclasses may return true.
    /// </summary>
    public virtual bool getHeadersAndFootersAreDynamic() {
        return false;
    }

    public virtual FOTableHeader getHeader() {
        return null;
    }

    protected virtual FOTableHeader getHeaderWhichAppliesToThisRowImpl(FOTableRow row) {
        return null;
    }

    /// <summary>
    /// The fragment check comes first, so a subclass's Impl is consulted only when the header shows
    /// on this fragment.
    /// </summary>
    public FOTableHeader getHeaderWhichAppliesToThisRow(FOTableRow row) {
        if(!getDoesHeaderApplyToThisFragment()) {
            return null;
        }
        return getHeaderWhichAppliesToThisRowImpl(row);
    }

    protected virtual FOTableFooter getFooterWhichAppliesToThisRowImpl(FOTableRow row) {
        return null;
    }

    /// <summary>
    /// Same pattern as the header lookup, gated on the footer rule for this fragment.
    /// </summary>
    public virtual FOTableFooter getFooterWhichAppliesToThisRow(FOTableRow row) {
        if(!getDoesFooterApplyToThisFragment()) {
            return null;
        }
        return getFooterWhichAppliesToThisRowImpl(row);
    }

    public virtual FOTableFooter getFooter() {
        return null;
    }

    /// <summary>
    /// Hook for subclasses that place a header; the base table has none to place.
    /// </summary>
    public virtual void positionHeader(RenderingContext rc,
                                       AreaStack stack,
                                       int current_column_number_zerobased
                                      )
    {
        // do nothing
    }
    public virtual void positionFooter(RenderingContext rc,
                                      AreaStack stack,
                                      int current_column_number_zerobased
                                     )
    {
        // do nothing
    }

    /// <summary>
    /// Compares by reference, so only the exact body object stored first counts, not an equal copy.
    /// </summary>
    public bool getIsFirstBody(FOTableBody body) {
        if(_bodies == null || _bodies.empty()) {
            return false;
        }
        if(Object.ReferenceEquals(_bodies.first(), body)) {
            return true;
        }
        return false;
    }

    public bool getIsLastBody(FOTableBody body) {
        if(_bodies == null || _bodies.empty()) {
            return false;
        }
        if(Object.ReferenceEquals(_bodies.last(), body)) {
            return true;
        }
        return false;
    }

    public virtual FOTableHeader getHeaderForBorderCollapse() {
        return null;
    }

    public virtual FOTableFooter getFooterForBorderCollapse() {
        return null;
    }

    /// <summary>
    /// Places a header or footer at the current cumulative block-progression-dimension in the given
    /// column, lays out its children with no height limit (Int32.MaxValue) and a fresh Spacing, and
    /// then advances the cumulative value by its height. The order of calls therefore decides the
    /// order of stacking.
    /// </summary>
    protected void position(RenderingContext rc,
                              AreaStack stack,
                              FOTableHeaderOrFooter part,
                              int current_column_number_zerobased
                             )
    {
        if(part != null) {
            part.calcTraits();
            LayoutManager.position_child_block(rc,
                                               stack,
                                               part,
                                               cumulative_block_progression_dimension,
                                               current_column_number_zerobased
                                          );
            part.position_child_blocks(rc, stack, Int32.MaxValue, false,
                                  new Spacing(false), current_column_number_zerobased
                                 );
            cumulative_block_progression_dimension += part.allocation_block_progression_dimension;
        }
    }

    /// <summary>
    /// Widths are recomputed on the first call, or whenever the allocated inline width differs from
    /// the one they were computed for, using the content width as the reference. If the columns
    /// then add up to more than the allocation, the table widens to that total plus its inline
    /// borders and padding. Example: allocation 500, columns summing to 520 and 10 of borders and
    /// padding give 530.
    /// </summary>
    protected void calculateColumnWidthsIfRequired(RenderingContext rc) {
        if( _column_widths_calculation_table_width == 0
            ||
            _column_widths_calculation_table_width !=
                    allocation_inline_progression_dimension
            ) {
            recalculateHighestColumnNumberDiscovered();
            // if there are rows in this body, it'll update
            // highest_column_number_discovered
            calcColumnWidths(_rc,
                             content_inline_progression_dimension
                            );
            _column_widths_calculation_table_width =
                    allocation_inline_progression_dimension;
        }
        // is this expanded downstream at all?
        if(_total_column_widths > allocation_inline_progression_dimension) {
            allocation_inline_progression_dimension = _total_column_widths
                + getBorderAndPaddingInline();
        }
    }

    /// <summary>
    /// Restacks the parts from zero: the header at the top if it applies, each body directly below
    /// the one before, and the footer last, leaving the cumulative value at the total. Example:
    /// header 20 and bodies 100 and 50 give body tops of 20 and 120 and a footer top of 170. An
    /// empty table returns without moving anything.
    /// </summary>
    public void repositionHeaderBodiesAndFooter() {
        if (empty()) {
            return;
        }
        cumulative_block_progression_dimension = 0;

        cumulative_block_progression_dimension = 0;
        if(getDoesHeaderApplyToThisFragment()) {
            FOTableHeader h = getHeader();
            if(h != null) {
                h.allocation_offset_top_edge = 0;
                cumulative_block_progression_dimension += h.allocation_block_progression_dimension;
            }
        }
        foreach(FOTableBody b in _bodies) {
            b.allocation_offset_top_edge = cumulative_block_progression_dimension;
            cumulative_block_progression_dimension += b.allocation_block_progression_dimension;
        }
        if(getDoesFooterApplyToThisFragment()) {
            FOTableFooter f = getFooter();
            if(f != null) {
                f.allocation_offset_top_edge = cumulative_block_progression_dimension;
                cumulative_block_progression_dimension += f.allocation_block_progression_dimension;
            }
        }
    }

    /// <summary>
    /// Returns at once when specified widths fill in ret. Otherwise only the first body is
    /// examined, because the loop breaks after one pass; that body's longest word is widened by the
    /// table's inline borders and padding before the values are merged with Math.Max.
    /// </summary>
    public override AutoData getCalculateAutoDataImpl(RenderingContext rc, int depth) {
        AutoData ret = new AutoData();

        if(checkForSpecifiedWidths(ret)) return ret;

        // NOTE: we assume all children are at the same level of
        // logical nesting

        foreach(BlockOrInlineLevelNode node in _bodies) {
                if(!(node is FOTableBody)) {
                        break;
                }
                AutoData childData = node.getCalculateAutoDataImpl(rc,depth);
		int addit = getBorderAndPaddingInline();
		childData.longest_word_mps += addit;
                if(childData == null) break;
                
                ret.all_words_mps =
                        Math.Max(ret.all_words_mps, childData.all_words_mps);
                ret.longest_word_mps =
                        Math.Max(ret.longest_word_mps, childData.longest_word_mps);
                ret.maximum_width_specified =
                        Math.Max(ret.maximum_width_specified,
                                 childData.maximum_width_specified);
                ret.minimum_width_specified =
                        Math.Max(ret.minimum_width_specified,
                                 childData.minimum_width_specified);
                break;
        }

        return ret;
    }

    /// <summary>
    /// Only the last body is asked to reset its rowspan tracking; with no bodies nothing happens.
    /// </summary>
    public void resetRowspansAtEndOfTable() {
        // keep track of row spans within table body elements
        // so that we can correctly split using concat fo's
        FOTableBody ftb = (FOTableBody) last();
        if(ftb != null) {
            ftb.resetRowspansAtEndOfTable();
        }
    }
    /// <summary>
    /// True only when every column has a specified, non-empty, non-proportional column-width and
    /// the number of column elements equals the highest column number found. Each width is added to
    /// _own_width_from_columns along the way. An early false leaves a partial sum, so read
    /// getOwnWidthFromColumns only after a true result. Example: a single proportional width makes
    /// the result false.
    /// </summary>
    public override bool getCanCalculateOwnWidthFromColumns() {
        _own_width_from_columns = 0;
        if(GenericList.empty(_columns)) {
            return false;
        }

        String wu;
        foreach(FOTableColumn col in _columns) {
            if(!col.getHasProperty(Ids.COLUMN_WIDTH)) {
                return false;
            }
            wu = col.get(Ids.COLUMN_WIDTH).getSpecifiedWithUnits();
            if(StringHelper.empty(wu)) {
                return false;
            }
            if(wu.StartsWith("proportional")) {
                return false;
            }
            _own_width_from_columns += col.get(Ids.COLUMN_WIDTH).getMps(this);
        }

        // check that numbers of columns agrees with number of columns found
        // in table:
        if(GenericList.size(_columns) != getHighestColumnNumberDiscovered()) {
            return false;
        }

        // all columns have a fixed and specified width:
        return true;
    }

    public override int getOwnWidthFromColumns() {
        return _own_width_from_columns;
    }

    protected override bool getApplyTableHeightAlgorithms() {
        return true;
    }

    public override bool getHeightPropertyAppliesToThisElement() {
        return true;
    }

    /// <summary>
    /// Read fresh on every call, unlike the cached omit flags; only the exact string "collapse"
    /// counts.
    /// </summary>
    public bool getBordersAreCollapsed() {
        String collapsed = get(Ids.BORDER_COLLAPSE).getString(this);
        return "collapse".Equals(collapsed);
    }


    /**
     * align cells column by column on a single text-align character
     */
    public void applyStringColumnAligns() {
        //
        // identify cells to align
        //
        if(empty()) {
            return;
        }
        // First pass: cells are grouped by the highest zero-based column they occupy. A cell is
        // kept only when its text-align, or failing that its text-align-last, is exactly one
        // character, so keyword values such as "start" are skipped.
        IntToCellListMap cells_by_align_col = new IntToCellListMap();
        foreach(FOTableBody body in _bodies) {
            foreach(FOTableRow row in body) {
                foreach(FOTableCell cell in row) {
                    String align = ""; // do not care if defaulted
                    String text_align = cell.get(Ids.TEXT_ALIGN).getSpecifiedWithUnits();
                    String text_align_last = cell.get(Ids.TEXT_ALIGN_LAST).getSpecifiedWithUnits();
                    if(text_align != null
                    && text_align.Length == 1) {
                        align = text_align;
                    } else if(text_align_last != null
                    && text_align_last.Length == 1) {
                        align = text_align_last;
                    }
                    if(align != null && align.Length == 1) {
                        int zero_based_col_num = cell.getColumnNumberHighestZeroBased();
                        if(cells_by_align_col.containsKeyInt(zero_based_col_num)) {
                            GListBase<FOTableCell> the_list =
                                (GListBase<FOTableCell>) (cells_by_align_col.getObjectWithInt(zero_based_col_num));
                            if(the_list != null) {
                                the_list.push_back(cell);
                            }
                        } else {
                            GListBase<FOTableCell> the_list = new GListBase<FOTableCell>();
                            the_list.push_back(cell);
                            cells_by_align_col.setIntObject(zero_based_col_num, the_list);
                        }
                    }
                }
            }
        }
        if(cells_by_align_col.Count < 1) {
            return;
        }
        //
        // for each column, align the cells across it rowwise
        //
        foreach(System.Collections.DictionaryEntry de in cells_by_align_col) {
            int key = (int) de.Key; // the column number
            CharToCellListMap cells_by_align_character = new CharToCellListMap();
            GListBase<FOTableCell> cols_for_this_column = (GListBase<FOTableCell>) (cells_by_align_col.getObjectWithInt(key));
            if(cols_for_this_column == null) {
                continue;
            }
            foreach(FOTableCell cell in cols_for_this_column) {
                String text_align = cell.get(Ids.TEXT_ALIGN).getSpecifiedWithUnits();
                String text_align_last = cell.get(Ids.TEXT_ALIGN_LAST).getSpecifiedWithUnits();
                String align = "";
                if(text_align != null
                && text_align.Length == 1) {
                    align = text_align;
                } else if(text_align_last != null
                && text_align_last.Length == 1) {
                    align = text_align_last;
                }
                if(align != null && align.Length == 1) {
                    char c = align[0];
                    if(cells_by_align_character.containsKeyChar(c)) {
                        GListBase<FOTableCell> the_list =
                            (GListBase<FOTableCell>) (cells_by_align_character.getObjectWithChar(c));
                        the_list.push_back(cell);
                    } else {
                        GListBase<FOTableCell> the_list = new GListBase<FOTableCell>();
                        the_list.push_back(cell);
                        cells_by_align_character.setCharObject(c, the_list);
                    }
                }
            }
            // by now, cells_by_align_character contains lists of cells,
            // with the aligns as keys
            // NOW, we can ask each list of cells to align themselves according
            // to their aligns
            alignCellsForOneCharacter(cells_by_align_character);
        }
    }

    /// <summary>
    /// For each character, takes the first formatted line of the first block in each cell,
    /// right-positions and lays out its words, and records the greatest offset from the right of
    /// the last occurrence of that character; every line is then aligned on that offset. Cells
    /// whose first child is not a block, or whose block does not start with a line, are left out.
    /// </summary>
    private void alignCellsForOneCharacter(GenericMap cells_by_align_character) {
        foreach(System.Collections.DictionaryEntry de in cells_by_align_character) {
            char c = (char) de.Key;
            LineList lines = new LineList();
            // each key (c) has a list of cells:
            GListBase<FOTableCell> cells = (GListBase<FOTableCell>) (cells_by_align_character.getObjectWithChar(c));
            foreach(FOTableCell cell in cells) {
                if(cell.empty()) {
                    continue;
                }
                object first = cell.first();
                if(! (first is FOBlock)) {
                    // not a block, eg whitespace or linefeed
                    continue;
                }
                FOBlock fob = (FOBlock) first;
                IFormattedLineOrBlock iflob = fob.first_formatted_element();
                if(! (iflob is FOLine)) {
                    continue;
                }
                lines.Add((FOLine) iflob);
            }
            // A single line has nothing to align against, so at least two lines are needed.
            if(lines.Count > 1) {
                // aligning a list of one is pointless:
                Justifier just =
                    new Justifier();
                int max_x_aligns = 0;
                RenderingContext tempRC = getRC();
                foreach(FOLine line in lines) {
                    // refine positions before we measure:
                    just.expandLeaderAndSetAlignmentOffset_Right(tempRC,
                                                                 line.allocation_inline_progression_dimension,
                                                                 line);
                    line.positionWords(tempRC, line.allocation_inline_progression_dimension);
                    max_x_aligns = Math.Max(max_x_aligns, line.getXOffsetOfLastCharFromRight(c));
                }
                // A maximum of 0 leaves every line as it is.
                if(max_x_aligns > 0) {
                    foreach(FOLine line in lines) {
                        line.alignOnSingleCharacterFromRight(tempRC, c, max_x_aligns);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Both first and last give null when there are no bodies; they do not check whether the body
    /// has rows.
    /// </summary>
    public FOTableBody first() {
        if(_bodies == null || _bodies.empty()) {
            return null;
        }
        return (FOTableBody) _bodies.first();
    }
    public FOTableBody last() {
        if(_bodies == null || _bodies.empty()) {
            return null;
        }
        return (FOTableBody) _bodies.last();
    }

    public override Object getHorizontalChildrenWhichWouldNeedToSplitForThisToSplit() {
        if(_bodies == null) {
            return null;
        }
        return _bodies.first();
    }

    /// <summary>
    /// A table whose bodies all have no rows counts as empty, so first() and last() can still
    /// return a body while empty() is true.
    /// </summary>
    public override bool empty() {
        if (_bodies == null || _bodies.empty()) {
            return true;
        }
        foreach(FOTableBody body in this) {
            if (!body.empty()) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Unlike Clone, this shares the source's column list and width array by reference and copies
    /// its expansion, highest column number and id, so a fragment keeps the source's column layout.
    /// </summary>
    public override void initialiseHead(ObjectWithAttributes source) {
        FOTable ft = (FOTable)source;
	_bordersCollapsedToCells = ft._bordersCollapsedToCells;
	_columns = ft._columns;
	_column_widths_mps = ft._column_widths_mps;
	_expansion_to_row_size = ft._expansion_to_row_size;
	_highest_column_number_discovered = ft._highest_column_number_discovered;
	_table_id = ft._table_id;
        base.initialiseHead(source);
    }

    /// <summary>
    /// Never returns null: with no body list, an enumerator over a new empty list is returned.
    /// </summary>
    public System.Collections.IEnumerator GetEnumerator() {
        if(_bodies == null) {
            return new GListBase<FOTableBody>().GetEnumerator();
        }
        return _bodies.GetEnumerator();
    }

    public ObjectWithAttributes remove_first() {
        if(_bodies == null || _bodies.empty()) {
            return null;
        }
        return (ObjectWithAttributes) _bodies.remove_first();
    }

    public int size() {
        if(_bodies == null) {
            return 0;
        }
        return _bodies.size();
    }
    public FOTableBody getAt(int index) {
        if(_bodies == null || _bodies.size() < index) {
            throw new IndexOutOfRangeException();
        }
        return (FOTableBody) _bodies.getAt(index);
    }
    /// <summary>
    /// A break-after on a child is promoted to the table only when that child is the last body and
    /// the table has been completely loaded.
    /// </summary>
    public override bool getShouldBreakAfterOnThisObjectBePromoted(ObjectWithAttributes child) {
        return getCompletelyLoaded() &&
               _bodies != null &&
               Object.ReferenceEquals(child, last());
    }

    /// <summary>
    /// Starts from 100 and passes each body the value returned by the previous one; a result below
    /// 1 stops the walk.
    /// </summary>
    private void recalculateHighestColumnNumberDiscovered() {
        int highest_zero_based_col_num = 100; // at least
        if(! empty()) {
            foreach(FOTableBody body in _bodies) {
                highest_zero_based_col_num = body.recalculateHighestColumnNumberDiscovered(this,
                                                                    highest_zero_based_col_num
                                                                   );
                if(highest_zero_based_col_num < 1) {
                    break;
                }
            }
        }
    }
}


/// <summary>
/// Lets the generic splitting helper treat a table body as a list of rows: child access, removal
/// and head construction map onto the body's rows, and after a split the leading piece has its
/// rowspans and heights repaired.
/// </summary>
class SolutionHelperAdaptor_FOTableBody : SolutionHelperAdaptor {
    FOTableBody _body;
    public SolutionHelperAdaptor_FOTableBody(FOTableBody block) : base(block) {
        _body = block;
    }
    public override void preprocess() {
    }
    /// <summary>
    /// Headers count as fixed when the containing table is a FOTableWithFixedHeaders; without a
    /// containing table the base answer is used.
    /// </summary>
    public override bool getHeadersAreFixed() {
        FOTable ft = _body.getContainingTable();
        if(ft != null) {
            return ft is FOTableWithFixedHeaders;
        }
        return base.getHeadersAreFixed();
    }
    public override bool empty() {
        return _body.size() == 0;
    }
    public override int getChildElementsSize() {
        return _body.size();
    }
    public override ObjectWithAttributes getChildElementAt(int index) {
        return _body.getAt(index);
    }

    public override BlockLevelNode createObjectOfSameClass(RenderingContext rc) {
        return new FOTableBody(rc);
    }

    /// <summary>
    /// Heads that are not bodies and children that are not rows are ignored without a warning.
    /// </summary>
    public override void addChildElementToHeadElement(BlockLevelNode head, ObjectWithAttributes child) {
        if(! (head is FOTableBody) || !(child is FOTableRow)) {
            return;
        }
        FOTableBody ftb = (FOTableBody) head;
        ftb.addRow((FOTableRow) child);
    }
    public override ObjectWithAttributes first() {
        if(_body == null || _body.empty()) {
            return null;
        }
        return _body.getFirstRow();
    }

    /// <summary>
    /// The steps run in this order: dangling rowspans are collected from the lead before it
    /// changes; its height is computed; if its last row was split, rowspanned cells ending there
    /// are split; row heights are recomputed from the tallest cell and cells are stretched to
    /// match; spans passing through the last row are split; and finally the height is recomputed
    /// and rowspan tracking is reset. The split calls run on this adaptor's body and are handed the
    /// lead.
    /// </summary>
    public override void postSplitProcessing(RenderingContext rc,
                                             AreaStack stack,
                                             FORegion region,
                                             BlockLevelNode heado,
                                             bool didSplitLastRow,
                                             int current_column_number
                                            )
    {
	if(!(heado is FOTableBody)) {
	    return;
	}
	FOTableBody body_lead = (FOTableBody) heado;
	// keep track of row spans within table body elements
	// so that we can correctly split using concat fo's
	GenericList rowsList = new GenericList();
	// -----------------------
	// find dangling rowspans
	// -----------------------
	GenericMap dangling_rowspans = body_lead.findDanglingRowspans(rowsList);

	if(body_lead == null || body_lead.size() == 0) {
	    return;
	}

	body_lead.recalculate_own_block_progression_dimension(rc);
	if(didSplitLastRow) {
	    // ------------------------
	    // SPLIT ROWSPANNED CELLS
	    // ------------------------
	    _body.splitRowspanCellsEndingInLastRow(
		    rc, stack, region, body_lead, rowsList, current_column_number
		    );
	}
	if(body_lead == null || body_lead.size() == 0) {
	    return;
	}
	// redo: this time getting height from tallest cell
	//       avoids creating wrong sized blank areas at ends
	//       of split table blocks
	// ---------------------------
	// CALC ROWS AND HEIGHT       
	// ---------------------------
	body_lead.postSplitCalcRowHeightThenExpandCellsToRowHeight(rc);
	if(! GenericMap.empty(dangling_rowspans)) {
	    // ------------------------
	    // SPLIT RUNNING SPANS
	    // ------------------------
	    _body.splitCellsPassingThroughLastRow(rc, stack, region,
			dangling_rowspans, body_lead, didSplitLastRow, current_column_number
		    );
	}
	// --------------------
	// SET BPDs ONCE MORE
	// --------------------
	body_lead.recalculate_own_block_progression_dimension(rc);
	body_lead.resetRowspansAtEndOfTable();
    }

    /// <summary>
    /// The splitting solution is built around this adaptor's body.
    /// </summary>
    public override Solution getClassSpecificSolution() {
        return new TableBodySplittingSolution(_body);
    }

    public override ObjectWithAttributes remove_first() {
        return _body.remove_first();
    }
    /// <summary>
    /// Anything other than a row contributes no pending rowspan.
    /// </summary>
    public override int getPendingRowspanForCellsWhichHaveKeepTogether(RenderingContext rc,
                                                    ObjectWithAttributes arow,
                                                    int mps
                                                     ) {
        if(!(arow is FOTableRow)) {
            return 0;
        }
        FOTableRow row = (FOTableRow) arow;
        return row.getPendingRowspanForCellsWhichHaveKeepTogether(rc, mps);
    }

    /// <summary>
    /// The decision is delegated entirely to the body.
    /// </summary>
    public override bool shouldTryAndSplitRow(RenderingContext rc,
                                              int acceptedBlocks,
                                              int blocksWithKeepWithNext,
                                              int availableExcludingHeader,
                                              GetAreaContext context)
    {
        return _body.shouldTryAndSplitRow(rc,
                                         acceptedBlocks,
                                         blocksWithKeepWithNext,
                                         availableExcludingHeader,
                                         context);
    }
}
}
