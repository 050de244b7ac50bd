/*
 * Models one table row as a list of cells kept in column order, and handles its layout. Cells come
 * in through addSettingColumnNumber or the column-ordered insert methods. assignCellsToColumns
 * then numbers them, skipping columns held by rowspans from rows above (_pending_at_creation).
 * position_child_elements_impl sets each cell's horizontal offset and width from a copy of the
 * table's column widths, lays out the cell's content, and recomputes the row height.
 * resizeCellsFinishingInThisRow and performPostLayoutExpansionAndAlignment reconcile rowspanned
 * cells with row heights and stretch cells to the row. The class also reports auto-width data and
 * the header, footer and border cost of breaking after the row.
 */
using ibex4.collections;
using ibex4.config;
using ibex4.constants;
using ibex4.destinations.pdf.writers;
using ibex4.interfaces;
using ibex4.layout;
using ibex4.logical;
using ibex4.properties;
using ibex4.regions;
using ibex4.renderer;
using ibex4.utils;
using ibex4.utils.columnwidthcalcs;
using ibex4.utils.helpers;
using System.Collections;

namespace ibex4.formattingobjects.tables {

    internal class FOTableRow : BlockLevelNode, System.ICloneable, IHorizontalChildren, IPDFWritable, IVisitable, System.Collections.IEnumerable, ibex4.interfaces.SupportsPartialSolutions {
        /// <summary>
        /// Cells from earlier rows whose rowspan covers this row, recorded when the row is created.
        /// Column assignment skips their columns, and split insertion removes a matching entry.
        /// </summary>
        private GenericList _pending_at_creation;
        /// <summary>
        /// Running next free zero-based column used by addSettingColumnNumber. It is only raised,
        /// so a cell with an explicit column lower than the counter does not move it back.
        /// </summary>
        private int _highest_column_found_so_far;
        public bool formatted;
        public bool is_first_row;
        public bool is_last_row;
        public int row_number; // set by the table writer as it walks the rows
        private FOTableHeader _applicable_header;
        private FOTableFooter _applicable_footer;
        /// <summary>
        /// When true, recalcOwnBPDAfterLockCheck leaves out the separate-border spacing it
        /// otherwise adds below the row.
        /// </summary>
        private bool _is_last_row_in_table;
        /// <summary>
        /// Set by assignCellsToColumns, even when that method returns early for a split row.
        /// </summary>
        private bool m_assigned_cells_to_columns;
        /// <summary>
        /// Kept ordered by each cell's lowest column by the insert methods. Positioning treats the
        /// first and last entries as the candidates for the first and last cell in the row.
        /// </summary>
        private GListBase<FOTableCell> _cells = new GListBase<FOTableCell>();

        public FOTableRow(RenderingContext rc) : base(rc) { }

        /// <summary>
        /// The copy gets its own cell list through the list's Clone, and each entry is re-parented
        /// to the copy, so the two rows do not share one list object.
        /// </summary>
        public override object Clone() {
            FOTableRow newsite = (FOTableRow)base.Clone();
            if (_cells != null) {
                newsite._cells = (GListBase<FOTableCell>)(_cells.Clone());
                FormattingHelper.setParentOfAllChildrenInCollection(newsite, newsite._cells);
            }
            return newsite;
        }

        public void setIsLastRowInTable(bool is_last) {
            _is_last_row_in_table = is_last;
        }

        bool rtl() {
            // True only when property 214's string value for this row equals "rl-tb".
            bool ret = "rl-tb".Equals(@get((short)214).getString(this));
            return ret;
        }

        /// <summary>
        /// Inserts before the first cell whose lowest column is at or above the new cell's, else
        /// appends; e.g. with cells at columns 0 and 3, a cell at column 2 goes to index 1. A cell
        /// already at the same column is kept and pushed after the new one.
        /// </summary>
        public void insertInColumnNumberPositionReplacing(FOTableCell cell, bool doing_split) {
            cell.setParent(this);
            int cell_zb = cell.getColumnNumberLowestZeroBased();
            for (int i = 0; i < _cells.size(); i++) {
                FOTableCell existing = _cells.getAt(i);
                if (existing.getColumnNumberLowestZeroBased() >= cell_zb) {
                    _cells.Insert(i, cell);
                    return;
                }
            }
            _cells.push_back(cell);
        }


        /// <summary>
        /// Same ordered insertion as insertInColumnNumberPositionReplacing. A null cell is ignored.
        /// </summary>
        public void insertInColumnNumberPosition(FOTableCell cell, bool doing_split) {
            if (cell == null) {
                return;
            }
            cell.setParent(this);
            int cell_zb = cell.getColumnNumberLowestZeroBased();
            // During a split, the first pending-rowspan cell in the same starting column is
            // dropped, so column assignment stops reserving that column.
            if (doing_split && _pending_at_creation != null && cell != null) {
                int cell_col_zb = cell.getColumnNumberLowestZeroBased();
                foreach (FOTableCell removecell in _pending_at_creation) {
                    int found_col = removecell.getColumnNumberLowestZeroBased();
                    if (found_col == cell_col_zb) {
                        _pending_at_creation.remove(removecell);
                        // Leaving the loop straight after the removal avoids going on enumerating
                        // a list that has just changed.
                        break;
                    }
                }
            }
            for (int i = 0; i < _cells.size(); i++) {
                FOTableCell existing = _cells.getAt(i);
                if (existing.getColumnNumberLowestZeroBased() >= cell_zb) {
                    _cells.Insert(i, cell);
                    return;
                }
            }
            _cells.push_back(cell);
        }

        /// <summary>
        /// Target cell height is the row allocation minus the separate-model spacing minus the
        /// row's own borders and padding; e.g. 5000 - 200 - 300 gives 4500.
        /// </summary>
        public void expand_cells_to_row_height() {
            int sep = 0;
            if (SeparationHelper.getIsSeparate(this)) {
                sep = SeparationHelper.getBlockProgressionDimension(this);
            }
            int new_height = allocation_block_progression_dimension - sep - getBordersAndPaddingBlockProgressionDimension();
            foreach (FOTableCell cell in _cells) {
                // Each cell's earlier row expansion is cleared before it is expanded to the new
                // height.
                cell.clearExpansionToRowSize();
                cell.expandInRowBPDTo(new_height);
            }
        }

        /// <summary>
        /// Returns the row's own list, not a copy, so callers that change it change the row.
        /// </summary>
        public GListBase<FOTableCell> xgetCells() {
            return _cells;
        }

        /// <summary>
        /// Sum of colspans, e.g. colspans 1, 2 and 1 give 4. Columns skipped by explicit column
        /// numbers or by rowspans from above are not counted. A null list gives 0.
        /// </summary>
        public int getActualMaxColumnCount() {
            if (_cells == null) {
                return 0;
            }
            int ret = 0;
            foreach (FOTableCell cell in _cells) {
                int colspan = cell.getColspan();
                ret += colspan;
            }
            return ret;
        }

        /// <summary>
        /// Order matters: the row's height is recomputed and the cells stretched to it before each
        /// cell does its own alignment, so every cell aligns within the final row height.
        /// </summary>
        public override void performPostLayoutExpansionAndAlignment(RenderingContext rc) {
            applyAnyRelativePositioning();
            recalculate_own_block_progression_dimension(rc);
            expand_cells_to_row_height();
            foreach (FOTableCell cell in _cells) {
                cell.performPostLayoutExpansionAndAlignment(rc);
            }
        }

        /// <summary>
        /// Largest rowspan among multi-row cells that must be kept together within mps, or 0 if
        /// none; e.g. rowspan 3 kept together and rowspan 4 not kept gives 3.
        /// </summary>
        public int getPendingRowspanForCellsWhichHaveKeepTogether(RenderingContext rc, int mps) {
            int ret = 0;
            foreach (FOTableCell child in _cells) {
                int rowspan = child.getRowspan();
                if (rowspan > 1 && child.getKeepTogetherInPageOrColumn(rc, mps)) {
                    ret = System.Math.Max(ret, rowspan);
                }
            }
            return ret;
        }

        public override string getDescriptionForErrorMessages() {
            return "row";
        }
        /** if your thing is a horizontally arranged construct, and you need to split internally as well as externally */

        public override object getHorizontalChildrenWhichWouldNeedToSplitForThisToSplit() {
            return null;
        }

        /// <summary>
        /// Builds a new GenericList holding the same cells, so adding or removing entries in the
        /// result leaves the row unchanged.
        /// </summary>
        public GenericList getHorizontalChildren() {
            GenericList _children = new GenericList();
            foreach (FOTableCell kid in _cells) {
                _children.push_back(kid);
            }
            return _children;
        }

        /// <summary>
        /// Starts at the cell count and raises it to one past the highest zero-based column of any
        /// cell; e.g. two cells, the second ending at column 4, give 5.
        /// </summary>
        public int getHighestColumnNumber() {
            int ret = _cells.Count;
            foreach (FOTableCell cell in _cells) {
                ret = System.Math.Max(ret, 1 + cell.getColumnNumberHighestZeroBased());
            }
            return ret;
        }

        /// <summary>
        /// Result is at least the cell count, raised to one more than the largest
        /// highest-zero-based column of any cell. recalculateHighestColumnNumberDiscovered passes
        /// this value to the table.
        /// </summary>
        public int getHighestColumnNumberIncludingColspan() {
            int ret = _cells.Count;
            foreach (FOTableCell cell in _cells) {
                ret = System.Math.Max(ret, 1 + cell.getColumnNumberHighestZeroBased());
            }
            return ret;
        }

        /// <summary>
        /// Grows both allocation and content height by the same amount, then re-stretches every
        /// cell to the new row height.
        /// </summary>
        public void expandLastRowToMeetTableHeight(RenderingContext rc, int expansion) {
            allocation_block_progression_dimension += expansion;
            content_block_progression_dimension += expansion;
            expand_cells_to_row_height();
        }

        /// <summary>
        /// Null when the row has no containing body; otherwise the body's rows before this one, up
        /// to numToFetch.
        /// </summary>
        GListBase<FOTableRow> getPrecedingRows(int numToFetch) {
            FOTableBody body = getContainingTableBody();
            if (body == null) {
                return null;
            }
            return body.getNPreceedingRows(this, numToFetch);
        }

        /// <summary>
        /// Only rows that have not been split use this. If property 97 exists and its component 283
        /// is not auto, the row allocation becomes that length and true is returned. Otherwise the
        /// height is left as it is and the result is false.
        /// </summary>
        bool setRowHeightFromSpecifiedIfNoNonRowspanCells() {
            bool ret = false;
            if (!getHasBeenSplit()) {
                Property height = null;
                if (getHasProperty(97)) {
                    height = @get((short)97).@get(283);
                }
                if (height != null && !height.getIsAuto(this)) {
                    int height_mps = height.getMps(this);
                    allocation_block_progression_dimension = height_mps;
                    ret = true;
                }
            }
            return ret;
        }

        public override void recalcOwnBPDAfterLockCheck(RenderingContext rc) {
            // Returning here keeps the previous height until a width has been allocated.
            if (allocation_inline_progression_dimension == 0) { // not yet layed out 
                return;
            }

            // A row with no cells counts as all-rowspanned, because the loop never clears the
            // flag.
            bool all_cells_are_rowspanned = true;
            foreach (FOTableCell cell in _cells) {
                if (cell.getRowspan() < 2) { // not rowspanned
                    all_cells_are_rowspanned = false;
                    break;
                }
            }
            // The height is rebuilt from zero on every call, so earlier expansions of the row are
            // discarded.
            allocation_block_progression_dimension = 0;

            // When every cell spans downward and no height is specified, this row's height has to
            // come from cells in earlier rows whose rowspans end on this row.
            if (all_cells_are_rowspanned && !setRowHeightFromSpecifiedIfNoNonRowspanCells()) {
                /**
                the difference between the other branch of this if statement and this one is
                that in this one we need to accumulate a bunch of finishing cells and choose 
                the one which finishes with the greatest height.
                */
                GListBase<FOTableCell> finishers = new GListBase<FOTableCell>();
                GListBase<FOTableRow> preceeding_rows_needed = getPrecedingRows(999);
                if (preceeding_rows_needed != null) {
                    // offset our own dimensions by -rows starting at first
                    int highest_rowspan_found = -preceeding_rows_needed.size();
                    foreach (FOTableRow preceeding_row in preceeding_rows_needed) {
                        foreach (FOTableCell cell in preceeding_row) {
                            if (cell.getRowspan() + highest_rowspan_found - 1 == 0) {
                                finishers.push_back(cell);
                            }
                        }
                        highest_rowspan_found++;
                    }
                }
                if (finishers != null && finishers.size() > 0) {
                    // Each finisher's height minus the heights of the rowspan-1 rows before this
                    // one is what it still needs here; the largest such remainder wins. E.g. a
                    // 9000 cell spanning 3 rows over rows of 3000 and 2500 needs 3500.
                    int largestAmountToDeductFromCell = 0;
                    foreach (FOTableCell finisher in finishers) {
                        int amount = finisher.allocation_block_progression_dimension;
                        GListBase<FOTableRow> p = getPrecedingRows(finisher.getRowspan() - 1);
                        if (p != null) {
                            foreach (FOTableRow preceeded in p) {
                                amount -= preceeded.allocation_block_progression_dimension;
                            }
                        }
                        largestAmountToDeductFromCell = System.Math.Max(largestAmountToDeductFromCell, amount);
                    }
                    allocation_block_progression_dimension += largestAmountToDeductFromCell;
                }
            }
            // Fallback when no height has been found yet: the tallest cell, less any rowspan
            // expansion already added to it. Multi-row cells count only when every cell in the row
            // spans.
            if (allocation_block_progression_dimension == 0) {
                foreach (FOTableCell cell in _cells) {
                    int cell_height = 0; // the cell and all rows comprised
                    cell_height = cell.allocation_block_progression_dimension - cell.getExpansionForRowspan();
                    if (cell.getRowspan() == 1 || all_cells_are_rowspanned) {
                        // at this point all cells will be two or more.
                        allocation_block_progression_dimension = System.Math.Max(allocation_block_progression_dimension, cell_height);
                    }
                }
            }
            // Content height is fixed before borders, padding and separation are added, so the
            // allocation is never smaller than the content.
            content_block_progression_dimension = allocation_block_progression_dimension;
            bool is_sep = SeparationHelper.getIsSeparate(this);
            // In the separate border model only the padding is added here; otherwise the row's
            // borders and padding both count.
            if (is_sep) {
                allocation_block_progression_dimension += amountOfBlockPDPadding();
            } else {
                allocation_block_progression_dimension += getBordersAndPaddingBlockProgressionDimension();
            }
            // Each non-empty row except the table's last also carries the inter-row spacing of the
            // separate model below it.
            if (_cells.Count > 0 && is_sep && !_is_last_row_in_table) {
                allocation_block_progression_dimension += SeparationHelper.getBlockProgressionDimension(this);
            }
            // Runs last, after the computed height is in place.
            setBlockProgressionDimensionIfSpecified(false);
        }

        /// <summary>
        /// Matches by reference (the object casts avoid any overloaded ==) and replaces only the
        /// first match. Nothing happens if oldCell is absent.
        /// </summary>
        public void replace(FOTableCell oldCell, FOTableCell newCell) {
            if (_cells != null) {
                for (int i = 0; i < _cells.size(); i++) {
                    if ((object)(oldCell) == (object)(_cells[i])) {
                        _cells[i] = newCell;
                        return;
                    }
                }
            }
        }

        public IPDFWriter getWriter() {
            // The same writer object is returned for every row.
            return PDFFOTableRowWriter.instance();
        }
        /** You can't call this until the columns widths have been set, which is done in the getRowLayout 
		 * of FOTableBody.
		 */

        public override bool position_child_elements_impl(RenderingContext rc, AreaStack stack, int block_progression_dimension_limit, bool discard_any_overflow, Spacing spacing, int current_column_number_zerobased) {
            FOTable layout = stack.getTable();
            // Without a table on the stack nothing is positioned, but true is still returned.
            if (layout == null) {
                return true;
            }
            int[] wpwv = layout.getColWidths();

            int[] widths_pwv_clone = null;
            // Works on a copy because position_cell may overwrite widths for cells with a
            // specified width; the table's own array is left unchanged.
            if (wpwv != null) {
                widths_pwv_clone = new int[wpwv.Length];
                System.Array.Copy(wpwv, 0, widths_pwv_clone, 0, wpwv.Length);
            }
            int[] widths_pwv = widths_pwv_clone;

            if (!GenericList.empty(_cells)) {
                foreach (FOTableCell cell in _cells) {
                    // Traits are computed for all cells before the first and last flags and
                    // positions that depend on them.
                    cell.calcTraits();
                }
                FOTableCell first_cell = _cells.first();
                int column_number = first_cell.getColumnNumberLowestZeroBased();

                // The first cell is flagged only when it starts in column 0. The last cell is
                // flagged only when it ends in the table's final column. A row whose cells miss an
                // edge gets no flag there, so position_cell keeps the row padding off them.
                if (column_number == 0) {
                    // first cell 
                    first_cell.setIsFirstCellInRow(true);
                }
                FOTableCell last_cell = _cells.last();
                column_number = last_cell.getColumnNumberHighestZeroBased();
                if (widths_pwv != null && column_number + 1 == widths_pwv.Length) {
                    last_cell.setIsLastCellInRow(true);
                }
            }

            bool isSeparate = SeparationHelper.getIsSeparate(this);
            // Half the inter-cell spacing comes off each interior side of a cell; e.g. spacing 400
            // takes 200 per side. In the collapse model this is 0.
            int halfInterCellGap = isSeparate ? SeparationHelper.getInlineProgressionDimension(this) / 2 : 0;

            // accumulate the table inline positions to be used in the cell positioning.
            int[] aciw = new int[widths_pwv.Length];
            // aciw holds each column's starting offset. RTL counts from the right: widths 100,
            // 200, 300 in content width 600 give 500, 300, 0.
            if (getRTL()) {
                for (int i = 0; i < aciw.Length && i <= widths_pwv.Length; i++) {
                    if (i == 0) {
                        aciw[i] = content_inline_progression_dimension - widths_pwv[i];
                    } else {
                        aciw[i] = aciw[i - 1] - widths_pwv[i];
                    }
                }
            } else {
                // Left to right, aciw[0] stays 0 and each entry adds the previous width: widths
                // 100, 200, 300 give 0, 100, 300.
                for (int i = 1; i < aciw.Length && i <= widths_pwv.Length; i++) {
                    aciw[i] = aciw[i - 1] + widths_pwv[i - 1];
                }
            }
            foreach (FOTableCell cell in _cells) {
                // employ measure constraints
                cell.clearExpansionToRowSize();

                int cum_ipd = 0, cell_starting_column_number_discovered = cell.getColumnNumberLowestZeroBased();
                int cell_finishing_column_number_discovered = cell.getColumnNumberHighestZeroBased();
                // Left to right, a cell starts at its first column's offset. Right to left it
                // starts at its highest column, the leftmost one; e.g. columns 1–2 in the RTL
                // example start at aciw[2]=0. Columns beyond the array leave the offset at 0.
                if (!getRTL()) {
                    if (cell_starting_column_number_discovered < aciw.Length) {
                        cum_ipd = aciw[cell_starting_column_number_discovered];
                    }
                } else {
                    if (cell_finishing_column_number_discovered < aciw.Length) {
                        cum_ipd = aciw[cell_finishing_column_number_discovered];
                    }
                }

                // The row's own borders and padding, subtracted from the row's limit when that
                // limit replaces a cell's larger one.
                int the_mps_given_to_the_block_for_layout = getBordersAndPaddingBlockProgressionDimension();

                position_cell(rc, cell, cum_ipd, isSeparate, halfInterCellGap, widths_pwv, layout, stack, block_progression_dimension_limit, discard_any_overflow, spacing);
                int before_padding = cell.getIndentStart();
                int after_padding = cell.getIndentEnd();
                int child_limit = int.MaxValue;
                bool child_discard = false;
                int rowspan = cell.getRowspan();
                // Only single-row cells get a height limit and the overflow discard. Rowspanned
                // cells lay out with int.MaxValue and no discard.
                if (rowspan == 1) {
                    child_limit = cell.getBlockProgressionDimensionLimit();
                    // A cell limit larger than the row's is replaced by the row limit less the
                    // row's borders and padding; e.g. 10000 against 8000 with 500 gives 7500.
                    if (child_limit > block_progression_dimension_limit) {
                        child_limit = block_progression_dimension_limit - the_mps_given_to_the_block_for_layout;
                    }
                    child_discard = discard_any_overflow | cell.getDiscardOverflow(rc);
                }
                // Each cell gets its own child spacing, and its last child's space-after is then
                // absorbed into the row's spacing.
                Spacing childspacing2 = spacing.spawnChild(cell);
                cell.position_child_blocks(rc, stack, child_limit, child_discard, childspacing2, current_column_number_zerobased);
                spacing.absorbSpaceAfterFromLastChild(rc, childspacing2, cell);

                // remove the right borders (or is it left depending on orientation and padding-end/padding-start)
                // from the last of th cells in the row only if the distance from the left edge for that cell plus
                // its ipd is less than the content_inline_progression_dimension for the table.
                if (_cells.Count > 0) {
                    // E.g. a last cell ending at 8000 in a table 9000 wide, whose end border was
                    // taken from the table, loses its right border.
                    FOTableCell fc = _cells.last();
                    if (fc != null) {
                        int x = fc.allocation_offset_left_edge + fc.allocation_inline_progression_dimension;
                        int y = layout.content_inline_progression_dimension;
                        if (x < y && fc.getBorderEndFrom() == border_collapsed_from.table) {
                            fc.setBorder(border_side.right, border_style.none);
                        }
                    }
                }
            }
            // Once all cells have content, the row's height is recomputed from them.
            recalculate_own_block_progression_dimension(rc);
            return true;
        }

        void position_cell(RenderingContext rc, FOTableCell cell, int cumulative_inline_dimension, bool isSeparate, int halfInterCellGap, int[] colWidthMps,
                FOTable table, AreaStack stack, int bpd_limit, bool discardOverflow, Spacing spacing) {
            // Every cell except the first shifts right by half the gap in the separate model.
            if (isSeparate && !cell.getIsFirstCellInRow()) {
                cumulative_inline_dimension += halfInterCellGap;
            }
            int column_number_lowest_zb = cell.getColumnNumberLowestZeroBased();
            // now have to make it so the cell takes up more ipd if it has colspan.
            int colnoHigh_zb = cell.getColumnNumberHighestZeroBased();
            int allocatedIPD = 0;
            // Width is the sum of the spanned column widths, stopping at the array's end. In the
            // separate model half the gap comes off each interior side; e.g. a middle one-column
            // cell of width 1000 with half-gap 100 gets 800, and a first cell gets 900.
            for (int i = column_number_lowest_zb; i <= colnoHigh_zb && i < colWidthMps.Length; i++) {
                allocatedIPD += colWidthMps[i];
                if (isSeparate) {
                    if (!cell.getIsFirstCellInRow())
                        allocatedIPD -= halfInterCellGap;
                    if (!cell.getIsLastCellInRow())
                        allocatedIPD -= halfInterCellGap;
                }
            }
            // When this value is not auto, the cell's own width may replace the width summed from
            // its columns.
            Property csprop = cell.@get((short)100).@get(285);
            bool specify_ipd = false;
            // A specified cell width only wins over the spanned column widths when property 202 is
            // absent, or when UserAgentDefaults prefers the width on cells over the columns spanned.
            if (!csprop.getIsAuto(cell)) {
                if (cell.getHasProperty(202)) {
                    specify_ipd = !UserAgentDefaults.PreferColumnsSpannedOverWidthOnCells;
                } else {
                    specify_ipd = true;
                }
            }
            // The content width starts as the allocation minus the cell's inline borders and
            // padding, and is recomputed below once the width is final.
            cell.allocation_inline_progression_dimension = allocatedIPD;
            cell.content_inline_progression_dimension = cell.allocation_inline_progression_dimension - cell.getBordersAndPaddingInlineProgressionDimension();

            if (specify_ipd) {
                // cell specified it's own width to apply
                int mpsSpec = csprop.getMps(cell);

                // The cell's allocation is set to the specified width mpsSpec.
                if (cell.allocation_inline_progression_dimension > mpsSpec || cell.allocation_inline_progression_dimension == 0) {
                    cell.allocation_inline_progression_dimension = mpsSpec;
                } else {
                    cell.allocation_inline_progression_dimension = mpsSpec;
                }
                // now update the colWidths to overwrite these new settings! (some or all)
                if (column_number_lowest_zb >= 0 && column_number_lowest_zb < colWidthMps.Length) {
                    colWidthMps[column_number_lowest_zb] = cell.allocation_inline_progression_dimension;
                    for (int it = column_number_lowest_zb + 1; it < colWidthMps.Length && it < colnoHigh_zb; it++) {
                        colWidthMps[it] = 0;
                    }
                }

                if (table != null) {
                    GenericList columns = table.getColumns();
                    // the conditional tests to make sure that there weren't explicit column specifications,
                    // because you shouldn't get this sort of "infer some widths for columns which don't have
                    // explicit column elements" behaviour when there are explicit column elements.
                    if (columns == null || columns.Count == 0) {
                        int numberUnspecifiedCols = colWidthMps.Length - colnoHigh_zb;
                        if (numberUnspecifiedCols > 0) {
                            int totalIPDSoFar = 0;
                            for (int ib = 0; ib < colnoHigh_zb; ib++) {
                                totalIPDSoFar += colWidthMps[ib];
                            }
                            int ipd_to_spread_amongst_unspecified_columns = (content_inline_progression_dimension - totalIPDSoFar) / numberUnspecifiedCols;
                            for (int ij = colnoHigh_zb; ij < colWidthMps.Length; ij++) {
                                colWidthMps[ij] = ipd_to_spread_amongst_unspecified_columns;
                            }
                        }
                    }
                }
            }
            stack.getReferenceArea();

            // The cell's left offset is the cumulative column position. Its top is always 0 inside
            // the row.
            cell.allocation_offset_left_edge = cumulative_inline_dimension;
            cell.allocation_offset_top_edge = 0;
            // Content is inset by the start-side border and padding for a left-to-right cell, and
            // by the end-side values for a right-to-left one.
            if (!cell.traits_rtl) {
                cell.content_offset_left_edge = cell.getBorderAndPaddingStart();
            } else {
                cell.content_offset_left_edge = cell.getBorderAndPaddingEnd();
            }
            cell.content_offset_top_edge = cell.getBorderAndPaddingBefore();
            // cell.position_child_blocks must be called after cell.allocation_inline_progression_dimension 
            // has been set.
            cell.content_inline_progression_dimension = cell.allocation_inline_progression_dimension - cell.getBorderAndPaddingInline();
            // The first and last cells give up the row's own start and end borders and padding,
            // with the sides swapped in RTL; e.g. row start padding 200 makes the first cell 200
            // narrower.
            if (cell.getIsFirstCellInRow()) {
                int pad = getBorderAndPaddingStart();
                if (traits_rtl) {
                    pad = getBorderAndPaddingEnd();
                }
                cell.allocation_inline_progression_dimension -= pad;
                cell.content_inline_progression_dimension -= pad;
            }
            if (cell.getIsLastCellInRow()) {
                int pad = getBorderAndPaddingEnd();
                if (traits_rtl) {
                    pad = getBorderAndPaddingStart();
                }
                cell.allocation_inline_progression_dimension -= pad;
                cell.content_inline_progression_dimension -= pad;
            }
        }

        /// <summary>
        /// Enumerates the cell list directly, and returns null when there is no list.
        /// </summary>
        public IEnumerator GetEnumerator() {
            if (_cells != null) {
                return _cells.GetEnumerator();
            }
            return null;
        }

        /// <summary>
        /// pop always follows push, even when the visitor finished early and the cells were
        /// skipped.
        /// </summary>
        public override void accept(IVisitor visitor) {
            visitor.push(this);
            visitor.visit(this);
            if (!visitor.getFinished() && (_cells != null)) {
                _cells.accept(visitor);
            }
            visitor.pop();
        }

        /* this can only really say true or false. See getCanBeSplit of FOTableCell */

        public bool getAllElementsCanBeSplit(RenderingContext rc, GetAreaContext context) {
            // At the top of the page the row always reports it can split. Elsewhere every cell
            // must be splittable, and an empty row reports true.
            if (context.getAtTopOfPage()) {
                return true;
            }
            foreach (FOTableCell cell in _cells) {
                if (!cell.getCanBeSplit(rc, context)) {
                    return false;
                }
            }
            return true;
        }

		/// <summary>
		/// Splitting goes to the shared horizontal-layout helper, with an adaptor wrapping this
		/// row.
		/// </summary>
		public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, FORegion region, Solution best, GenericList regionUnpositionedBlocks, int current_column_number) {
			return
				new SolutionHelper().splitForHorizontalLayout(rc, stack, region, best,
				new SolutionHelperAdaptor_FOTableRow(this), regionUnpositionedBlocks, current_column_number);
		}

		/// <summary>
		/// Partial solutions use the same horizontal-layout helper and adaptor as splitImpl.
		/// </summary>
		public override void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, Solution sol, GetAreaContext context, int current_column_number) {
			new SolutionHelper().createPartialSolutionsForHorizontalLayout(rc, stack, sol, context,
				new SolutionHelperAdaptor_FOTableRow(this), current_column_number);
		}

		public override bool getHasMoreThanOneBlockHorizontally() {
			// A row always reports more than one block side by side, its cells.
			return true;
		}

		/* ------------------------------------------------------------------------------ */
		public FOTableRow setApplicableHeader(FOTableHeader header) {
			// Returns this so calls can be chained; setApplicableFooter does the same.
			this._applicable_header = header;
			return this;
		}

		public FOTableRow setApplicableFooter(FOTableFooter footer) {
			this._applicable_footer = footer;
			return this;
		}
		public FOTableHeader getApplicableHeader() {
			return this._applicable_header;
		}
		/* 
		* Return the height of the header which applies to this row.
		*/

		public int getPrevailingHeaderHeight() {
			// 0 when no header applies. getPrevailingFooterHeight does the same for the footer.
			if (_applicable_header == null) {
				return 0;
			} else {
				return _applicable_header.allocation_block_progression_dimension;
			}
		}
		public FOTableFooter getApplicableFooter() {
			return this._applicable_footer;
		}
		public int getPrevailingFooterHeight() {
			if (_applicable_footer == null) {
				return 0;
			} else {
				return _applicable_footer.allocation_block_progression_dimension;
			}
		}

		/* it needs to take into account adding extra header / footer area etc.,
		* which will be needed to be added to this element later */
		public override int getAdditionalCostIfLastElementOnPage(bool head_is_leading_part) {
			// The cost adds the applicable header and footer heights and the table's uncollapsed
			// top and bottom borders, each only when drawn.
			int ret = 0;
			FOTable table = getContainingTable();
			bool draw_top = false, draw_bottom = false, draw_header = false, draw_footer = false;
			bool colfar = SeparationHelper.getIsCollapse(table);
			bool hasvarheads = (object)table is FOTableWithVariableHeaders;
			bool table_has_been_split = table.getHasBeenSplit();
			bool am_last_row = object.ReferenceEquals(table.getLastRowInLastBody(), this);
			bool am_first_row = object.ReferenceEquals(table.getFirstRowInFirstBody(), this);
			// In the collapse model without variable headers the top border is never counted.
			// Otherwise it counts when the head is the leading part, or when the table keeps its
			// before border on split.
			if (am_first_row && colfar && !hasvarheads) {
				draw_top = false;
			} else if (colfar && !hasvarheads) {
				draw_top = false;
			} else if (head_is_leading_part)
				draw_top = true;
			else if (table.getRetainBeforeBorderOnSplit())
				draw_top = true;

			// The bottom border counts for the table's last row, or whenever the table keeps its
			// after border on split.
			if (am_last_row)
				draw_bottom = true;
			else if (!table_has_been_split && colfar && table.getRetainAfterBorderOnSplit()) {
				draw_bottom = true;
			} else if (table.getRetainAfterBorderOnSplit()) {
				draw_bottom = true;
			}

			// The header counts when the head is leading or not omitted on break. The footer
			// counts for the last row or when not omitted.
			if (head_is_leading_part) {
				draw_header = true;
			} else if (!table.getOmitHeaderOnBreak()) {
				draw_header = true;
			}
			if (am_last_row) {
				draw_footer = true;
			} else if (!table.getOmitFooterOnBreak()) {
				draw_footer = true;
			}

			if (draw_header) {
				FOTableHeader header = table.getHeaderWhichAppliesToThisRow(this);
				if (header != null) {
					// A non-empty header in the collapse model without variable headers takes the
					// place of the top border, which is then not added.
					if (SeparationHelper.getIsCollapse(table) && !header.empty() && !hasvarheads) {
						draw_top = false;
					}
					ret += header.allocation_block_progression_dimension;
				}
			}
			if (draw_footer) {
				FOTableFooter footer = table.getFooterWhichAppliesToThisRow(this);
				if (footer != null) {
					// Likewise a non-empty footer takes the place of the bottom border. E.g. a
					// footer of 800 plus a header of 1200 then cost 2000 with no border heights.
					if (colfar && !footer.empty() && !hasvarheads) {
						draw_bottom = false;
					}
					ret += footer.allocation_block_progression_dimension;
				}
			}
			if (draw_bottom) {
				ret += table.getHeightOfBottomBorderUncollapsed();
			}
			if (draw_top) {
				ret += table.getHeightOfTopBorderUncollapsed();
			}
			return ret;
		}

		public override AutoData getCalculateAutoDataImpl(RenderingContext rc, int depth) {
			AutoData ret = new AutoData();

			// When specified widths already fill ret, those are returned and the cells are not
			// measured.
			if (checkForSpecifiedWidths(ret)) {
				return ret;
			}
			GenericMap map = new GenericMap();
			// Builds one AutoData per column, keyed by zero-based column. Each cell's data, with
			// the row's inline borders and padding added to its longest word, is divided by its
			// colspan and merged into every spanned column by taking the maximum.
			foreach (BlockOrInlineLevelNode child in _cells) {
				if (child is FOTableCell) {
					FOTableCell cellchild = (FOTableCell)child;
					AutoData ad = child.getCalculateAutoDataImpl(rc, depth);
					// add borders and padding because these contribute to the size of the table.
					int inl_padding = getBorderAndPaddingInline();
					ad.longest_word_mps += inl_padding;
					if (ad != null) {
						int colspan = cellchild.getColspan();
						ColumnWidthCalculatorAuto.divideAutoDataByColspan(ad, colspan);
						for (int i = cellchild.getColumnNumberLowestZeroBased(); i <= cellchild.getColumnNumberHighestZeroBased(); i++) {
							AutoData curr2 = (AutoData)map.getObject(i);
							if (curr2 == null) {
								curr2 = new AutoData();
								map.setObject(i, curr2);
							}
							curr2.all_words_mps = System.Math.Max(curr2.all_words_mps, ad.all_words_mps);
							curr2.longest_word_mps = System.Math.Max(curr2.longest_word_mps, ad.longest_word_mps);

							curr2.maximum_width_specified = System.Math.Max(curr2.maximum_width_specified, ad.maximum_width_specified);
							curr2.minimum_width_specified = System.Math.Max(curr2.minimum_width_specified, ad.minimum_width_specified);
						}
					}
				}
			}
			AutoData ret3 = new AutoData();
			// Column values are then summed across columns; e.g. longest words of 1000 and 1500 in
			// columns 0 and 1 give 2500. Because it is a sum, map order does not matter.
			foreach (DictionaryEntry de in map) {
				AutoData adsec = (AutoData)de.Value;
				ret3.all_words_mps += adsec.all_words_mps;
				ret3.longest_word_mps += adsec.longest_word_mps;
				ret3.maximum_width_specified += adsec.maximum_width_specified;
				ret3.minimum_width_specified += adsec.minimum_width_specified;
			}
			return ret3;
		}

		/* ---------------------------------------------------------------- */

		/* The height with cells which are not kept together in the page height so far. */

		public int getHeightWithFullHeightCells(RenderingContext rc, int available) {
			// The row's height is raised to that of any multi-row cell that must be kept together
			// within available.
			int ret = allocation_block_progression_dimension;
			if (!GenericList.empty(_cells)) {
				foreach (FOTableCell cell in _cells) {
					if (cell.getRowspan() > 1 && cell.getKeepTogetherInPageOrColumn(rc, available)) {
						ret = System.Math.Max(ret, cell.allocation_block_progression_dimension);
					}
				}
			}
			return ret;
		}

		protected override bool getApplyTableHeightAlgorithms() {
			return true;
		}

		public override bool getHeightPropertyAppliesToThisElement() {
			return true;
		}
		/* return true if there are no children  */

		public override bool empty() {
			// A row with no cells counts as empty.
			return GenericList.empty(_cells);
		}

		/* here we expand the cells which don't "finish" on this row so they can, 
		and make this row bigger if necessary */
		// called by FOTableBody in getRowLayout.

		/**
		* 
		* @param rc
		* @param row_index the current array index in body at which row is put.
		*/
		public void resizeCellsFinishingInThisRow(RenderingContext rc, FOTableBody body, int row_index, GenericList finishers) {
			// A row whose parent is not the given body is logged and re-parented to it before
			// anything else.
			if (!object.ReferenceEquals(getParent(), body)) {
				logging.Logger.getLogger().info("row " + getObjectNumber() + " has parent body " + getParent().getObjectNumber() + " should be body " + body.getObjectNumber());
				setParent(body);
			}
            // Returns without change when there are no finishers or the body is empty. It also
            // returns for rotated rows, without a region, or when the row starts below the
            // region's depth.
            if (finishers == null || finishers.empty() || body == null || body.empty()) {
                return;
            }
            // we can't resize rows on rotated tables, because what about other cells which straddle it,
            // or vertcal alignment, or whatever. We also can't resize anything if we create a cell which crosses a boundary. So probably just give up !
            if (getCumulativeRotationDegreesFromRegion() != 0) {
                return;
            }
            FORegion region = getContainingRegion();
            if (region == null) {
                return;
            }
            int region_depth = region.allocation_block_progression_dimension;
            int cum_bpd = getCumulativeOffsetFromRegionV(null);
            if (cum_bpd > region_depth) {
                return;
            }

            GenericList reprocessed = new GenericList();
            // Each finishing cell without its own height is compared with the rows it covers. In
            // one case the row grows. In the other case the cell is set to exactly fill its rows.
            foreach (FOTableCell cell in finishers) {
                // the row's height has to be at least as large as the cell.
                if (!cell.getHasHeightProperty()) {
                    int rowspan_required = cell.getRowspan();
                    int curr_row = row_index;
                    int the_sum = 0;
                    FOTableRow cell_row = null;
                    ObjectWithAttributes p = cell.getParent();
                    if (p is FOTableRow) {
                        cell_row = (FOTableRow)p;
                    }
                    // Walks upward from row_index, including this row, over at most rowspan rows.
                    // It stops early at the cell's own row or at the body's bounds.
                    for (int i = 0; i < rowspan_required && curr_row >= 0 && (curr_row < body.size()); curr_row--, i++) {
                        FOTableRow foundrow = body.getAt(curr_row);
                        the_sum += foundrow.allocation_block_progression_dimension;
                        if (object.ReferenceEquals(cell_row, foundrow)) {
                            break;
                        }
                    }
                    int the_accumulated_cell_bpd_up_to_here = cell.getExpansionForRowspan();
                    // The cell's real height leaves out expansion already added for its rowspan.
                    int actual_cell_height = cell.allocation_block_progression_dimension - the_accumulated_cell_bpd_up_to_here;
                    // Too tall: e.g. rows of 2000 and 3000 sum to 5000, so a 6500 cell grows this
                    // row by 1500. Cells handled earlier in this call grow by the same amount, and
                    // all cells are then restretched.
                    if (actual_cell_height > the_sum) {
                        int diff = actual_cell_height - the_sum;
                        allocation_block_progression_dimension += diff;
                        content_block_progression_dimension += diff;
                        foreach (FOTableCell recentcell in reprocessed) {
                            recentcell.allocation_block_progression_dimension += diff;
                            recentcell.content_block_progression_dimension += diff;
                        }
                        reprocessed.push_back(cell);
                        expand_cells_to_row_height();
                    } else {
                        // the heights don't match-up. Adjust the last row
                        // in the rowspan region.
                        int last_row_difference = actual_cell_height - the_sum;
                        // Too short: e.g. a 4000 cell over 5000 of rows records a 1000 expansion.
                        // Its height loses the old expansion and gains 1000, ending at 5000.
                        if (last_row_difference < 0) {
                            cell.setExpansionForRowSpan(-last_row_difference);

                            // the idea is that the cell only gets 
                            // bigger , and then we recalulate the expansion for rowspan on
                            // each row on the page.
                            cell.allocation_block_progression_dimension -= the_accumulated_cell_bpd_up_to_here;
                            cell.content_block_progression_dimension -= the_accumulated_cell_bpd_up_to_here;
                            cell.allocation_block_progression_dimension -= last_row_difference;
                            cell.content_block_progression_dimension -= last_row_difference;
                            reprocessed.push_back(cell);
                        }
                    }
                }
            }
            return;
        }

        // FOTableRow based methods
        public FOTableCell getAt(int index) {
            // An index at or past the end throws IndexOutOfRangeException here. Negative indexes
            // are passed on to the list.
            if (_cells == null || _cells.size() <= index) {
                throw new System.IndexOutOfRangeException();
            }
            return _cells.getAt(index);
        }

        public bool Contains(FOTableCell cell) {
            // A null cell list contains nothing.
            if (_cells == null) {
                return false;
            } else {
                bool ret = _cells.contains(cell);
                return ret;
            }
        }

        /// <summary>
        /// Copies the row flags, the last-in-table flag and formatted from source before base
        /// initialisation.
        /// </summary>
        public override void initialiseHead(ObjectWithAttributes source) {
            FOTableRow from = (FOTableRow)source;
            this.is_first_row = from.is_first_row;
            this.is_last_row = from.is_last_row;
            // Header and footer references are copied as they are, so both rows point to the same
            // header and footer objects.
            if (from._applicable_header != null) {
                bool needs_clone = false;
                if (needs_clone) {
                    FOTableHeader clonedheader = (FOTableHeader)from._applicable_header.Clone();
                    _applicable_header = from._applicable_header;
                    from._applicable_header = clonedheader;
                } else {
                    _applicable_header = from._applicable_header;
                }
            }
            if (from._applicable_footer != null) {
                bool needs_clone = false;
                if (needs_clone) {
                    FOTableFooter clonedfooter = (FOTableFooter)from._applicable_footer.Clone();
                    _applicable_footer = from._applicable_footer;
                    from._applicable_footer = clonedfooter;
                } else {
                    _applicable_footer = from._applicable_footer;
                }
            }
            this._is_last_row_in_table = from._is_last_row_in_table;
            formatted = from.formatted;
            base.initialiseHead(source);
        }

        public override bool getShouldBreakAfterOnThisObjectBePromoted(ObjectWithAttributes child) {
            // Break-after on a child is promoted only once this row is completely loaded.
            return getCompletelyLoaded();
        }

        public int getCellCount() {
            return _cells.size();
        }

        /// <summary>
        /// Appends the cell and numbers it. Property 197 is a one-based column; otherwise the cell
        /// gets the next free column. E.g. colspan 2, then property 197 = 5, then a plain cell give
        /// columns 0, 4 and 5, with the counter ending at 6. Null is ignored.
        /// </summary>
        public void addSettingColumnNumber(FOTableCell cell) {
            if (cell == null) {
                return;
            }
            _cells.push_back(cell);
            // This is the situation where the number is given 
            // in the column number property.
            if (cell.getHasProperty(197)) {
                int columnNumberOneBased = cell.@get((short)197).getInteger(cell);
                cell.setColumnNumberZeroBased(columnNumberOneBased - 1);
                _highest_column_found_so_far = System.Math.Max(_highest_column_found_so_far, columnNumberOneBased - 1 + cell.getColspan());
            } else {
                cell.setColumnNumberZeroBased(_highest_column_found_so_far); //a clone after a split cant be added ordinarily
                _highest_column_found_so_far += cell.getColspan();
            }
        }

        void assignCellsToColumnsLTR(FOTable table) {
            // Numbers cells left to right. Explicit property-197 columns reset next_col to just
            // past the cell's span. Other cells take the next column not held by a pending
            // rowspan.
            if (empty()) {
                return;
            }
            int next_col = 0;
            int highestColUsed = 0;
            foreach (FOTableCell cell in _cells) {
                if (cell.getHasProperty(197)) {
                    int columnNumberOneBased = cell.@get((short)197).getInteger(cell);
                    cell.setColumnNumberZeroBased(columnNumberOneBased - 1);
                    next_col = columnNumberOneBased - 1 + cell.getColspan();
                    // highest_col_number_discovered should already have been discovered at this point.
                } else {
                    // A fresh map per cell is filled from the pending cells on the first check.
                    // The loop then advances next_col past covered columns; e.g. a pending cell
                    // over columns 0–1 sends plain cells to 2 and 3.
                    for (GenericMap updatedColumns = new GenericMap(); getPendingRowspansContainsColumn(updatedColumns, next_col); next_col++) {
                        ;
                    }
                    cell.setColumnNumberZeroBased(next_col);
                    next_col += cell.getColspan();
                }
                highestColUsed = System.Math.Max(highestColUsed, cell.getColumnNumberHighestZeroBased());
            }
        }

        /// <summary>
        /// Keeps only the cell of each pending rowspan. The list is created even for an empty copy,
        /// so later checks see an empty list rather than null.
        /// </summary>
        public void setPendingRowspansAtCreationTime(PendingRowspanList copy) {
            if (_pending_at_creation == null) {
                _pending_at_creation = new GenericList();
            }
            if (!PendingRowspanList.empty(copy)) {
                foreach (PendingRowspan prs in copy) {
                    _pending_at_creation.push_back(prs.cell);
                }
            }
        }

        void assignCellsToColumnsRTL(FOTable table) {
            if (empty()) {
                return;
            }
            // Right-to-left numbering starts from the larger of the row's and the table's highest
            // column and counts down.
            _highest_column_found_so_far = System.Math.Max(_highest_column_found_so_far, table.getHighestColumnNumberDiscovered());
            int next_col = _highest_column_found_so_far - 1;
            foreach (FOTableCell cell in _cells) {
                if (cell.getHasProperty(197)) {
                    int columnNumberOneBased = cell.@get((short)197).getInteger(cell);
                    // E.g. with 4 columns, property 197 = 1 and colspan 1 give zero-based 3. Plain
                    // cells then take 2, 1 and so on, skipping pending-rowspan columns.
                    int highestZbCol = _highest_column_found_so_far - columnNumberOneBased - ((cell.getColspan()) - 1);
                    cell.setColumnNumberZeroBased(highestZbCol);
                    next_col = highestZbCol - 1;
                } else {
                    for (GenericMap updatedColumns = new GenericMap(); getPendingRowspansContainsColumn(updatedColumns, next_col); next_col--) {
                        ;
                    }
                    int value = next_col - (cell.getColspan() - 1);
                    cell.setColumnNumberZeroBased(value);
                    next_col = value - 1;
                }
            }
            // Sorting by start column restores the ascending order the rest of the class relies
            // on.
            this._cells.Sort(new CellByStartColumnComparer());
        }

		bool getPendingRowspansContainsColumn(GenericMap updated_columns, int next_col) {

			// False when there are no pending rowspans or no map.
			if (GenericList.empty(_pending_at_creation) || updated_columns == null) {
				return false;
			}
			// The map is filled only while empty, so it is built once per map from every column
			// each pending cell covers.
			if ((GenericMap.empty(updated_columns))) {
				foreach (FOTableCell cell in _pending_at_creation) {
					for (int i = cell.getColumnNumberLowestZeroBased(); i <= cell.getColumnNumberHighestZeroBased(); i++) {
						updated_columns.setIntInt(i, i);
					}
				}
			}
			if (updated_columns.containsKeyInt(next_col)) {
				return true;
			}
			return false;
		}
		public void recalculateHighestColumnNumberDiscovered(FOTable table) {
			// Numbers the cells first, so the highest column passed to the table reflects the new
			// assignment.
			assignCellsToColumns(table);
			int max = getHighestColumnNumberIncludingColspan();
			table.updateHighestColumnNumberDiscovered(max);
		}

		public void assignCellsToColumns(FOTable table) {
			m_assigned_cells_to_columns = true;
			// A split row keeps the column numbers it already has.
			if (getHasBeenSplit()) {
				return;
			}
			// rtl_ is a local set to false, so assignCellsToColumnsLTR is the branch taken.
			bool rtl_ = false;
			if (rtl_) {
				assignCellsToColumnsRTL(table);
			} else {
				assignCellsToColumnsLTR(table);
			}
		}

		public bool has_any_rowspanned_cells() {
			// True as soon as any cell spans more than one row; false for an empty row.
			foreach (FOTableCell c in _cells) {
				if (c.getRowspan() > 1) {
					return true;
				}
			}
			return false;
		}


    }
}
