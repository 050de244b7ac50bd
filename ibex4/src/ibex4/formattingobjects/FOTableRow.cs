/*
 * Represents a table row that holds FOTableCell children side by side. addSettingColumnNumber
 * gives each new cell a zero-based column, left to right or right to left, skipping columns held
 * by the enclosing body's pending rowspans. insertInColumnNumberPosition places cells when a split
 * row is rebuilt. positionChildElementsImpl sets each cell's width and offset from the table's
 * column widths and lays out its blocks. recalcOwnBPDAfterLockCheck derives the row height from
 * the cells, performPostLayoutExpansionAndAlignment stretches the cells to that height, and
 * splitting uses SolutionHelper's horizontal routines.
 */
using System;
using System.Collections;
using ibex4.collections;
using ibex4.constants;
using ibex4.destinations.pdf.writers;
using ibex4.config;
using ibex4.exceptions;
using ibex4.interfaces;
using ibex4.layout;
using ibex4.logical;
using ibex4.properties;
using ibex4.regions;
using ibex4.renderer;
using ibex4.utils;
using ibex4.utils.columnwidthcalcs;
using ibex4.utils.helpers;

namespace ibex4.formattingobjects
{
	/*
	 * Summary:
	 * Holds FOTableCell elements.
	 * Can be added to a FOTable or a FOTableBody.
	 */

	internal class FOTableRow : BlockLevelNode, ICloneable, AnFOWithMoreThanOneBlockHorizontally, IPDFWritable, IVisitable, IEnumerable, SupportsPartialSolutions
	{
		/// <summary>
		/// Header and footer that apply to this row; null means none, and the prevailing-height
		/// getters then return 0.
		/// </summary>
		private FOTableHeader _applicable_header;
		private FOTableFooter _applicable_footer;
		public bool _finishedReading;

		private bool _is_last_row_in_table;
		private long _row_number_in_table;

		/// <summary>
		/// Next column to assign when adding cells. The value -1 means unset, and the first add
		/// replaces it with 0 for left to right or with the last column index for right to left.
		/// </summary>
		public short _nextFreeColumn = -1;

		public FOTableRow (RenderingContext rc) : base (rc) { }

		public override System.Object Clone () {
			FOTableRow clone = (FOTableRow)base.Clone ();

			return clone;
		}
	
		public long getRowNumberInTable () {
			return _row_number_in_table;
		}

		public void setRowNumberInTable (long value) {
			_row_number_in_table = value;
		}

		public void setIsLastRowInTable (bool is_last) {
			_is_last_row_in_table = is_last;
		}

		private bool rtl () {
			// Right to left only when property 213 equals exactly "rl-tb"; any other value is
			// treated as left to right.
			bool result = "rl-tb".Equals (get ((short)213).getString (this));
			return result;
		}

		public void insertInColumnNumberPosition (FOTableCell cell) {
			// The cell goes before the first existing cell whose start column is at or past its
			// own, so a tie places the new cell first. For example, starts 0, 2 and 5 plus a new
			// cell at 2 give 0, 2 (new), 2, 5. Every child must be an FOTableCell, or the cast
			// throws.
			cell.setParent (this);

			int this_code = (cell.getColumnNumberLowestZeroBased ());

			for (int i = 0; i < _children.size (); i++) {
				FOTableCell current = (FOTableCell)_children.getAt (i);
				if (current.getColumnNumberLowestZeroBased () >= this_code) {
					_children.Insert(i, cell);
					return;
				}
			}

			_children.push_back (cell);
		}

		public void addSettingColumnNumber (FOTableCell cell) {
			// The first right-to-left add needs the row's parent to be a body whose parent is an
			// FOTable with a columns list; otherwise an IbexException is thrown. With 4 columns
			// the first cell goes to column 3, and with 0 columns it goes to column 0.
			if (!rtl ()) {
				if (_nextFreeColumn == -1) {
					_nextFreeColumn = 0;
				}
				addSettingColumnNumberLTR(cell);
			} else {
				if (_nextFreeColumn == -1) {
					ObjectWithAttributes owa = getParent ();
					if (!(owa is FOTableBody)) {
						throw new IbexException("fo:table elements formatted right to left must have fo:table-column elements defined");
					}
					owa = owa.getParent ();
					if (!(owa is FOTable)) {
						throw new IbexException ("fo:table elements formatted right to left must have fo:table-column elements defined");
					}
					FOTable the_table = (FOTable)(Object)owa;
					GenericList columns = the_table.getColumns ();
					if (columns == null) {
						throw new IbexException ("fo:table elements formatted right to left must have fo:table-column elements defined");
					}
					short count = (short)columns.size ();
					if (count > 0) {
						count--;
					}
					_nextFreeColumn = count;
				}
				addSettingColumnNumberRTL(cell);
			}
		}

		private void addSettingColumnNumberLTR (FOTableCell cell) {

			if (cell != null) {

				cell.setParent (this);

				if (cell.getHasProperty ((short)196)) {
					short col_num = cell.get ((short)196).getShort(cell);
					// Force the math to work - column numbers are kept zero-based
					// internally and 1-based in XML.
					cell.setColumnNumberZeroBased ((short)(col_num - 1));
				} else {
					object owa = getParent ();
					if (owa is FOTableBody) {
						FOTableBody tbody = (FOTableBody) owa;
						PendingRowspanList _rowspans = tbody.getRowspans ();

						// Each pending span in the parent body is tested once, in list order,
						// against the current free column. A span that starts there moves the free
						// column to one past the span's end column.
						if (!PendingRowspanList.empty (_rowspans)) {
							foreach (PendingRowspan span in _rowspans) {
								if (span.start_column == _nextFreeColumn) {
									_nextFreeColumn = (short)((span.end_column+1));
								}
							}
						}
					}
					cell.setColumnNumberZeroBased (_nextFreeColumn);
				}

				// The next cell starts after this cell's last spanned column; a cell at 2 with
				// colspan 3 leaves the next free column at 5.
				_nextFreeColumn = (short)(cell.getColumnNumberHighestZeroBased ()+1);
				_children.push_back(cell);
			}
		}

		private void addSettingColumnNumberRTL (FOTableCell cell) {
			// Mirrors the left-to-right placement but counts down. A pending span that starts at
			// the current column moves it to one before that span's start, and each cell is pushed
			// to the front, so cells added later sit further left in the list.
			if (cell == null) {
				return;
			}
			cell.setParent (this);

			// We step _backwards_ along the row.

			if (cell.getHasProperty ((short)196)) {
				short col_num = cell.get ((short)196).getShort(cell);
				// Force the math to work - column numbers are kept zero-based
				// internally and 1-based in XML.
				cell.setColumnNumberZeroBased ((short)(col_num - 1));
			} else {
				object owa = getParent ();
				if (owa is FOTableBody) {
					FOTableBody tbody = (FOTableBody) owa;
					PendingRowspanList _rowspans = tbody.getRowspans ();

					if (!PendingRowspanList.empty (_rowspans)) {
						foreach (PendingRowspan span in _rowspans) {
							if (span.start_column == _nextFreeColumn) {
								_nextFreeColumn = (short)((span.start_column-1));
							}
						}
					}
				}
				cell.setColumnNumberZeroBased (_nextFreeColumn);
			}

			// Counting continues downward from the cell's start, so a cell at column 3 leaves the
			// next free column at 2 whatever its colspan.
			_nextFreeColumn = (short)(cell.getColumnNumberLowestZeroBased ()-1);
			_children.push_front (cell);
		}

		public int getCellCount () {
			return _children.Count;
		}

		// In FOTableRow, we alter the block-progression-dimension of child cells
		// to match the height of the row.

		public void expandCellsToRowHeight () {
			// The cell height is the row allocation minus, in separated tables, the border
			// spacing, minus the row's own borders and padding. For example, 5000 - 400 - 600
			// gives 4000. Each cell's previous row-size expansion is cleared before it is expanded
			// to that height.
			int excluded_height_for_repeated_columns = 0;

			// In a separated table the border separation is not part of the cells.

			if (SeparationHelper.isSeparate (this)) {
				excluded_height_for_repeated_columns = SeparationHelper.getBlockProgressionDimension (this);
			}

			int new_height = (allocation_block_progression_dimension - excluded_height_for_repeated_columns) - getBordersAndPaddingBlockProgressionDimension ();
			foreach (FOTableCell cell in _children) {
				cell.clearExpansionToRowSize ();
				cell.expandInRowBPDTo(new_height);
			}
		}

		public GenericList getCells () {
			return _children;
		}

		public int getActualMaxColumnCount () {
			// Adds up each cell's raw property 201, the value getColspan reads but without the
			// clamp to 1; a null child list gives 0.
			if (_children == null) {
				return 0;
			}
			int result = 0;
			foreach (FOTableCell cell in _children) {
				int exp = (cell.get ((short)201)).getInteger (cell);
				result += exp;
			}
			return result;
		}

		public override void performPostLayoutExpansionAndAlignment (RenderingContext rc) {
			// Relative positioning and stretching to the row height happen before each cell does
			// its own expansion and alignment.
			applyAnyRelativePositioning ();
			expandCellsToRowHeight ();

			foreach (FOTableCell cell in _children) {
				cell.performPostLayoutExpansionAndAlignment (rc);
			}
		}

		public int pendingRowspanForCellsWhichHaveKeepTogether (int mps) {
			// Gives the largest rowspan among cells that span more than one row and must keep
			// together at the given size, or 0 if there are none. For example, a span of 3 with
			// keep and a span of 2 without keep give 3.
			int result = 0;
			foreach (FOTableCell cell in _children) {
				int c_span = cell.getRowspan ();
				if (c_span > 1 && cell.keepTogetherInPageOrColumn (mps)) {
					result = Math.Max (result, c_span);
				}
			}
			return result;
		}

		public override string getDescriptionForErrorMessages () {
			return "row";
		}

		public override GenericList getChildrenWhichWouldNeedToSplitForThisToSplit () {
			return null;
		}

		public GenericList getHorizontalChildren () {
			GenericList result = new GenericList ();
			foreach (FOTableCell cell in _children) {
				result.push_back (cell);
			}
			return result;
		}

		public int getHighestColumnNumber () {
			// Starts from the child count, so the result is never below the number of cells. For
			// example, cells at 0 and at 4 with colspan 2 give max(2, 6) = 6.
			int result = _children.Count;
			foreach (FOTableCell cell in _children) {
				result = Math.Max (result, (cell.getColumnNumberHighestZeroBased () + 1));
			}
			return result;
		}

		public int getHighestColumnNumberIncludingColspan () {
			// Computes the same value as getHighestColumnNumber.
			int result = _children.Count;
			foreach (FOTableCell cell in _children) {
				result = Math.Max (result, (cell.getColumnNumberHighestZeroBased () + 1));
			}
			return result;
		}

		// For handling tables whose height in percentage of page is specified,
		// we expand the last row of all bodies to fit any space which remains
		// down to the end of the fo:table's constraining region.
		public override void expandLastRowToMeetTableHeight (RenderingContext rc, int expansion) {
			allocation_block_progression_dimension = allocation_block_progression_dimension + expansion;
			expandCellsToRowHeight ();
		}

		private FOTableRow[] getPrecedingRows (int numToFetch) {
			// Null when the row has no containing body or that body has no rows; otherwise up to
			// numToFetch rows from the body's RowCollection.
			FOTableBody body = getContainingTableBody ();
			if (body == null) {
				return null;
			}
			RowCollection rows = body.getRows ();
			if (rows == null) {
				return null;
			}
			return rows.getPreceedingRows (this, numToFetch);
		}

		// returns TRUE if the height of this row was specified and has been applied
		private bool setRowHeightFromSpecifiedIfNoNonRowspanCells () {
			// Uses a non-auto length from sub-property 280 of property 97 as the row height, and
			// only for rows that have never been split. The return value reports whether that was
			// done.
			bool all_one = false;
			if (!getHasBeenSplit ()) {
				Property prop = null;
				if (getHasProperty ((short)97)) {
					prop = get ((short)97).get ((short)280);
				}
				if (prop != null && !prop.getIsAuto (this)) {
					int ln = prop.getMps ((ObjectWithAttributes)this);
					allocation_block_progression_dimension = ln;
					all_one = true;
				}
			}
			return all_one;
		}

		public override void recalcOwnBPDAfterLockCheck (RenderingContext rc) {
			// A row with zero inline width keeps its current height and skips the specified-height
			// step as well.
			if (allocation_inline_progression_dimension == 0) {
				return;
			}
			// If the only cells in this row are rowspanned, then we need to take account of the preceeding rows
			bool is_all_row_spanners = true;
			// An empty row also counts as all row spanners, since no cell has a rowspan below 2.
			foreach (FOTableCell cell in _children) {
				if (cell.getRowspan () < 2) {
					is_all_row_spanners = false;
					break;
				}
			}
			allocation_block_progression_dimension = 0;

			// When every cell spans rows and no height is specified, the height comes from cells
			// in preceding rows that end at this row. Each such cell contributes its height minus
			// the heights of the rows above that it spans, and the largest remainder becomes the
			// row height. For example, a 3-row cell of 9000 over rows of 3000 and 2500 leaves
			// 3500.
			if (is_all_row_spanners && !setRowHeightFromSpecifiedIfNoNonRowspanCells ()) {
				GenericList final_cells_from_preceeding_rows = new GenericList ();

				// We may need to find preceeding rows, and take THEIR height into account.
				FOTableRow[] preceeding_rows = getPrecedingRows (999);
				if (preceeding_rows != null && preceeding_rows.Length > 0) {
					// This finds any cell in all preceeding rows that ends at the end of the run
					for (int i = 0; i < preceeding_rows.Length; i++) {
						GenericList cells = preceeding_rows [i].getCells ();
						foreach (FOTableCell cell in cells) {
							// A cell in preceding row i is picked when i plus its rowspan minus
							// one equals the number of preceding rows.
							if ((i + (cell.getRowspan () - 1)) == preceeding_rows.Length) {
								final_cells_from_preceeding_rows.push_back (cell);
							}
						}
					}
				}

				if (final_cells_from_preceeding_rows != null && final_cells_from_preceeding_rows.size () > 0) {
					int candidate_to_subtract = 0;
					foreach (FOTableCell cell in final_cells_from_preceeding_rows) {
						int poss = cell.allocation_block_progression_dimension;
						FOTableRow[] rows = getPrecedingRows (cell.getRowspan () - 1);
						if (rows != null) {
							for (int j = 0; j < rows.Length; j++) {
								if (rows [j] != null) {
									poss -= rows [j].allocation_block_progression_dimension;
								}
							}
						}
						candidate_to_subtract = Math.Max (candidate_to_subtract, poss);
					}
					allocation_block_progression_dimension += candidate_to_subtract;
				}
			}

			// If no height has been found yet, the row takes the tallest cell minus its rowspan
			// expansion. Only single-row cells count, unless every cell spans rows; for example,
			// single-row cells of 2000 and 3500 give 3500.
			if (allocation_block_progression_dimension == 0) {
				foreach (FOTableCell cell in _children) {

					int cand = 0;

					cand = cell.allocation_block_progression_dimension - cell.getExpansionForRowspan ();

					if (cell.getRowspan () == 1 || is_all_row_spanners) {
						allocation_block_progression_dimension = Math.Max (allocation_block_progression_dimension, cand);
					}
				}
			}

			bool isSeparate = SeparationHelper.isSeparate (this);

			// Separated tables add only the row's block padding, and collapsed tables add its
			// borders and padding. A non-empty row that is not the last in the table then also
			// adds the vertical border spacing.
			if (isSeparate) {
				allocation_block_progression_dimension += amountOfBlockPDPadding ();
			} else {
				allocation_block_progression_dimension += getBordersAndPaddingBlockProgressionDimension ();
			}

			if (_children.Count > 0) {
				if (isSeparate
				    && !_is_last_row_in_table) {
					allocation_block_progression_dimension += SeparationHelper.getBlockProgressionDimension (this);
				}
			}

			// Last, explicitly-specified, row height wins
			setBlockProgressionDimensionIfSpecified (false);
		}
	
		public void replace (FOTableCell oldCell, FOTableCell newCell) {
			// Matches by reference only; if oldCell is not a child, nothing changes.
			if (_children != null) {
				for (int i = 0; i < _children.size (); i++) {
					if (object.ReferenceEquals (oldCell, _children [i])) {
						_children [i] = newCell;
						return;
					}
				}
			}
		}

		public IPDFWriter getWriter () {
			return PDFFOTableRowWriter.instance ();
		}

		public override bool positionChildElementsImpl (RenderingContext rc, AreaStack stack, int block_progression_dimension_limit, bool discard_any_overflow, Spacing spacing) {

			FOTable table = stack.getTable ();

			// Without a table on the area stack, nothing is positioned and true is still returned.
			if (table == null) {
				return true;
			}

			int[] colWidths = table.getColWidths ();
			// Traits are computed for every cell first. The first child is flagged first-in-row
			// only if it starts at column 0, and the last child is flagged last-in-row only if it
			// ends on the table's last column.
			if (!GenericList.empty (_children)) {
				foreach (FOTableCell cell in _children) {
					cell.calcTraits ();
				}
				FOTableCell fc = (FOTableCell)_children.first ();
				int cn = fc.getColumnNumberLowestZeroBased ();
				if (cn == 0) {
					fc.setIsFirstCellInRow (true);
				}
				fc = (FOTableCell)_children.last ();
				cn = fc.getColumnNumberHighestZeroBased ();
				if (colWidths != null && (cn + 1) == colWidths.Length) {
					fc.setIsLastCellInRow (true);
				}
			}

			// Half of the space between cells when the table is "separated".
			int halfInterCellGap = 0;

			bool isSeparate = SeparationHelper.isSeparate (this);
			if (isSeparate) {
				halfInterCellGap = SeparationHelper.getInlineProgressionDimension (this) / 2;
			}

			// Offsets of the start of each column.
			int[] colWidthMps = new int[colWidths.Length];

			// Start offsets of each column: widths 100, 200 and 300 give offsets 0, 100 and 300.
			for (int i = 1; i < colWidthMps.Length && i <= colWidths.Length; i++) {
				colWidthMps [i] = colWidthMps [i - 1] + colWidths [i - 1];
			}

			int cumulative_inline_progression_dimension = 0;

			FOTableCell last = null;
			foreach (FOTableCell cell in _children) {
				cell.clearExpansionToRowSize ();

				int start_column = cell.getColumnNumberLowestZeroBased ();

				// A gap in the column sequence jumps the running offset to the start column's
				// offset. This happens for a first cell that starts after column 0, or for a later
				// cell that starts beyond the column after the previous cell's end.
				if (last == null && start_column > 0) {
					// Second cases shouldn't happen, but we guard anyway.
					if (start_column < colWidthMps.Length) {
						cumulative_inline_progression_dimension = colWidthMps [start_column];
					}
				}
				else if (last != null && (start_column > last.getColumnNumberHighestZeroBased () + 1) && start_column < colWidthMps.Length) {
					cumulative_inline_progression_dimension = colWidthMps [start_column];
				}

				// Perform positioning of the cell - the code does "what" to the cell,
				// the 'how' is left to the cell itself.
				int y_data = getBordersAndPaddingBlockProgressionDimension ();

				// positionCell receives the column widths, not the start offsets, and may write
				// new widths into that array; later cells in this loop see those changes.
				positionCell (rc, cell, cumulative_inline_progression_dimension, isSeparate, halfInterCellGap, colWidths, table, stack, block_progression_dimension_limit, discard_any_overflow, spacing);

				// Only single-row cells get a height limit and an overflow flag: the cell's own
				// limit, or the row limit minus the row's borders and padding when the cell's
				// limit is larger. Cells that span rows are laid out without a limit.
				int c_bpd = int.MaxValue;
				bool c_doo = false;
				int rowspan = cell.getRowspan ();
				if (rowspan == 1) {
					c_bpd = cell.getBlockProgressionDimensionLimit ();
					if (c_bpd > block_progression_dimension_limit) {
						c_bpd = block_progression_dimension_limit - y_data;
					}
					c_doo = (discard_any_overflow | cell.getDiscardOverflow (rc));
				}
				Spacing cell_spacing = spacing.spawnChild (cell);
				cell.positionChildBlocks (rc, stack, c_bpd, c_doo, cell_spacing);
				spacing.absorbSpaceAfterFromLastChild (rc, cell_spacing, cell);

				// In separated tables the offset gains half a gap after the first cell and a full
				// gap after any other. For example, a gap of 400 adds 200 after the first cell and
				// 400 after each later one.
				cumulative_inline_progression_dimension += cell.allocation_inline_progression_dimension;
				if (isSeparate && !cell.getIsFirstCellInRow ()) {
					cumulative_inline_progression_dimension += halfInterCellGap;
				}
				if (isSeparate) {
					cumulative_inline_progression_dimension += halfInterCellGap;
				}

				// When the last cell ends before the table's content width and its end border
				// comes from the table, that border is set to none. This test runs on every pass
				// of the loop.
				if (_children.Count > 0) {
					FOTableCell lastcell = (FOTableCell)_children.last ();
					if (lastcell != null) {
						int end = lastcell.allocation_offset_before_edge + lastcell.allocation_inline_progression_dimension;

						int width = table.content_inline_progression_dimension;
						if ((end < width)
						    && lastcell.getBorderEndFrom () == border_collapsed_from.table) {
							lastcell.setBorder (border_side.end, border_style.none);	// Legacy from v3
						}
					}
				}

				last = cell;
			}

			// Height of row is got from max of heights of cells...
			recalcOwnBPD (rc);

			return true;
		}

		private void positionCell (RenderingContext rc, FOTableCell cell, int cumulative_inline_dimension, bool isSeparate, int halfInterCellGap, int[] colWidthMps, FOTable table, AreaStack stack, int blockProgressionDimensionLimit, bool discardOverflow, Spacing spacing) {
			// The cell's width is the sum of the widths of the columns it spans, trimmed for gaps
			// in separated tables. A non-auto width on the cell may then replace it and rewrite
			// the column array. The offsets and content width are set last, and the row's own
			// start and end border and padding are taken out of the first and last cells.
			if (isSeparate && !cell.getIsFirstCellInRow ()) {
				cumulative_inline_dimension += halfInterCellGap;
			}
			int col_start = cell.getColumnNumberLowestZeroBased ();
			int col_end = cell.getColumnNumberHighestZeroBased ();

			int length_of_cell = 0;
			// The half-gap trim applies once per spanned column. For example, a middle cell
			// spanning two columns of 1000 with a half gap of 100 gets 2000 - 400 = 1600.
			for (int colId = col_start; colId <= col_end && colId < colWidthMps.Length; colId++) {
				length_of_cell += colWidthMps [colId];
				if (isSeparate) {
					if (!cell.getIsFirstCellInRow ()) {
						length_of_cell -= halfInterCellGap;
					}
					if (!cell.getIsLastCellInRow ()) {
						length_of_cell -= halfInterCellGap;
					}
				}
			}

			Property colWidthProp = cell.get ((short)100).get ((short)282);

			// A non-auto width (sub-property 282 of property 100) lets the cell adjust columns. If
			// the cell also has property 201,
			// UserAgentDefaults.PreferColumnsSpannedOverWidthOnCells decides, and a value of true
			// keeps the spanned width.
			bool allowedToAdjustColumns = false;
			if(!colWidthProp.getIsAuto(cell)){
				if (cell.getHasProperty((short)201)) {
					allowedToAdjustColumns = ! UserAgentDefaults.PreferColumnsSpannedOverWidthOnCells;
				} else {
					allowedToAdjustColumns = true;
				}
			}

			// A value of 90 or 270 in property 140 swaps the axes, so the spanned length becomes
			// the cell's block height instead of its width.
			bool rotated = false;
			if (cell.getHasProperty((short)140)) {
				short ro = cell.get((short)140).getShort (cell);
				if (ro == 90
				    || ro == 270) {
					rotated = true;
				}
			}

			if (!rotated) {
				cell.allocation_inline_progression_dimension = length_of_cell;
				cell.content_inline_progression_dimension = cell.allocation_inline_progression_dimension - cell.getBordersAndPaddingInlineProgressionDimension();
			} else {
				cell.allocation_block_progression_dimension = length_of_cell;
				cell.content_block_progression_dimension = cell.allocation_block_progression_dimension - cell.getBordersAndPaddingBlockProgressionDimension();
			}

			if (allowedToAdjustColumns) {
				int requested_width = colWidthProp.getMps ((ObjectWithAttributes)cell);
				if (cell.allocation_inline_progression_dimension > requested_width || cell.allocation_inline_progression_dimension == 0) {
					cell.allocation_inline_progression_dimension = requested_width;
				} else {
					cell.allocation_inline_progression_dimension = requested_width;
				}

				// Store the width for future use...
				if (col_start >= 0 && col_start < colWidthMps.Length) {
					if (!rotated) {
						colWidthMps [col_start] = cell.allocation_inline_progression_dimension;
					} else {
						colWidthMps [col_start] = cell.allocation_block_progression_dimension;
					}

					// Columns after the start column and before col_end are set to zero; for
					// example, a span of 2 to 5 zeroes columns 3 and 4.
					for (int i = (col_start + 1); i < colWidthMps.Length && i < col_end; i++) {
						colWidthMps [i] = 0;
					}
				}

				if (table != null) {
					// When the table declares no columns, the row's remaining content width is
					// split evenly over the columns from col_end onward. For example, with 4
					// columns, col_end 1, column 0 at 3000 and a row width of 9000, columns 1 to 3
					// each get 2000.
					GenericList columns_list = table.getColumns ();
					if (columns_list == null || columns_list.Count == 0) {
						// We need to set the individual columns...
						int numberOfUnCalculatedColumns = colWidthMps.Length - col_end;
						if (numberOfUnCalculatedColumns > 0) {
							int cached = 0;
							for (int i = 0; i < col_end; i++) {
								cached += colWidthMps [i];
							}
							int width_left = 0;
							if (rotated) {
								width_left = (content_block_progression_dimension - cached) / numberOfUnCalculatedColumns;
							} else {
								width_left = (content_inline_progression_dimension - cached) / numberOfUnCalculatedColumns;
							}
							for (int i = col_end; i < colWidthMps.Length; i++) {
								colWidthMps [i] = width_left;
							}
						}
					}
				}
			}

			stack.getReferenceArea ();
			// The cell sits at the running inline offset and at the row's top. Its content is
			// inset by its before border and padding and by its start border and padding, or its
			// end ones if the cell is right to left.
			cell.allocation_offset_start_edge = cumulative_inline_dimension;
			cell.allocation_offset_before_edge = 0;

			if (!cell.traits_rtl) {
				cell.content_offset_start_edge = cell.getBorderAndPaddingStart ();
			} else {
				cell.content_offset_start_edge = cell.getBorderAndPaddingEnd ();
			}
			cell.content_offset_before_edge = cell.getBorderAndPaddingBefore ();

			// When property 87 is set, properties 86 and 87 take the place of the cell's inline
			// border and padding in the content width.
			if (cell.getHasProperty((short)87)) {
				int sb1 = cell.get ((short)86).getMps ((ObjectWithAttributes)cell);
				int sb2 = cell.get ((short)87).getMps ((ObjectWithAttributes)cell);
				cell.content_inline_progression_dimension = cell.allocation_inline_progression_dimension - sb1 - sb2;
			} else {
				cell.content_inline_progression_dimension = cell.allocation_inline_progression_dimension - cell.getBorderAndPaddingInline ();
			}

			// The first and last cells absorb the row's own start and end border and padding,
			// swapped for right-to-left rows.
			if (cell.getIsFirstCellInRow ()) {
				int me = getBorderAndPaddingStart ();
				if (traits_rtl) {
					me = getBorderAndPaddingEnd ();
				}
				cell.allocation_inline_progression_dimension -= me;
				cell.content_inline_progression_dimension -= me;
			}

			if (cell.getIsLastCellInRow ()) {
				int me = getBorderAndPaddingEnd ();
				if (traits_rtl) {
					me = getBorderAndPaddingStart ();
				}
				cell.allocation_inline_progression_dimension -= me;
				cell.content_inline_progression_dimension -= me;
			}
		}

		public IEnumerator GetEnumerator () {
			// A row without a child list returns null instead of an empty enumerator, so callers
			// must check before enumerating.
			if (_children != null) {
				return _children.GetEnumerator ();
			}
			return null;
		}

		private bool allCellsCanBeSplit (GetAreaContext context) {
			// At the top of a page every row counts as splittable; anywhere else each cell must
			// allow splitting.
			if (context.getAtTopOfPage ()) {
				return true;
			}
			foreach (FOTableCell cell in _children) {
				if (!cell.getCanBeSplit (context)) {
					return false;
				}
			}
			return true;
		}

		public void resizeCellsFinishingInThisRow (RenderingContext rc, RowCollectionNode node, GenericList finishers) {
			// Fits cells that end at this row to the rows they span. It returns early when there
			// are no finishers, any cumulative rotation, no containing region, or a row offset
			// past the region's height. Each finisher without its own height property is compared
			// with the total height of its spanned rows. A taller cell makes this row grow and its
			// cells re-stretch; a shorter cell records the gap as its rowspan expansion and grows
			// by that amount.
			if (finishers == null || finishers.empty ()) {
				return;
			}
			if (getRotationDegreesCumulativeFromRegion () != 0) {
				return;
			}
			FORegion reg = node.row_ptr.getContainingRegion ();
			if (reg == null) {
				return; 	// Couldn't resize anyway.
			}
			int above = reg.allocation_block_progression_dimension;
			int mine = node.row_ptr.getCumulativeOffsetFromRegionV (null);

			if (mine > above) {
				// Sometimes getArea can get the wrong row in this group
				// so we might get negative numbers back.
				return;
			}

			GenericList realFinishers = new GenericList ();
			foreach (FOTableCell finisher in finishers) {
				if (finisher.getHasHeightProperty ()) {
					continue;
				}

				int spanning = finisher.getRowspan ();
				RowCollectionNode tmp_node = node;
				int space_found = 0;

				ObjectWithAttributes owa = finisher.getParent ();
				// Walks back through prev at most rowspan times, adding each row's height and
				// stopping once the finisher's own row has been added.
				for (int i = 0; i < spanning; i++) {
					if (tmp_node == null || tmp_node.row_ptr == null) {
						break;
					}
					FOTableRow row = tmp_node.row_ptr;
					space_found += row.allocation_block_progression_dimension;
					if ((object)tmp_node.row_ptr == (object)owa) {
						break;
					}
					tmp_node = tmp_node.prev;
				}

				int rowspan_expansion = finisher.getExpansionForRowspan ();
				int finisherHeight = finisher.allocation_block_progression_dimension - rowspan_expansion;
				int difference = finisherHeight - space_found;

				// This is the section where we decide what to do with the real difference between
				// the finisher height and the space opened up for it by the preceding fo:table-rows
				if (difference > 0) {
					allocation_block_progression_dimension = allocation_block_progression_dimension + difference;
					content_block_progression_dimension = content_block_progression_dimension + difference;

					// Finishers already shrunk earlier in this loop grow by the same difference so
					// they match the taller row, and are then dropped from the list.
					foreach (FOTableCell cell2 in realFinishers) {
						cell2.allocation_block_progression_dimension += difference;
						cell2.content_block_progression_dimension += difference;
					}
					realFinishers.clear ();
					expandCellsToRowHeight ();
				} else if (difference < 0) {
					// The old expansion is removed and the new one added, so the cell ends up
					// exactly the spanned height. For example, a 5000 cell over 6000 of rows gets
					// expansion 1000 and height 6000.
					finisher.setExpansionForRowSpan (-difference);

					finisher.allocation_block_progression_dimension -= rowspan_expansion;
					finisher.content_block_progression_dimension -= rowspan_expansion;

					finisher.allocation_block_progression_dimension -= difference;
					finisher.content_block_progression_dimension -= difference;

					realFinishers.push_back (finisher);
				}
			}
		}

		public override void accept (IVisitor visitor) {
			// The row is pushed on the visitor's path and visited, and its cells are visited
			// unless the visitor has finished; pop runs in either case.
			visitor.push (this);

			visitor.visit (this);
			if (!visitor.getFinished ()
			    && _children != null) {
				_children.accept (visitor);
			}

			visitor.pop ();
		}

		public bool allElementsCanBeSplit (GetAreaContext context) {
			if (context.getAtTopOfPage ()) {
				return true;
			}
			foreach (FOTableCell cell in _children) {
				if (!cell.getCanBeSplit (context)) {
					return false;
				}
			}
			return true;
		}

		// ------------------------------------------------------------------
		// SupportsPartialSolutions methods

		public override BlockLevelNode splitImpl (RenderingContext rc, AreaStack stack, FORegion region, Solution best, GenericList regionUnpositionedBlocks) {
			// Rows split horizontally through this adaptor, which exposes the cells side by side;
			// a new adaptor and helper are made on each call.
			SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_FOTableRow (this);
			SolutionHelper solutionHelper = new SolutionHelper ();
			return solutionHelper.splitForHorizontalLayout (rc, stack, region, best, adaptor, regionUnpositionedBlocks);}

		public override void getPartialSolutionsImpl (RenderingContext rc, AreaStack stack, Solution sol, GetAreaContext context) {
			SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_FOTableRow (this);
			SolutionHelper solutionHelper = new SolutionHelper ();
			solutionHelper.createPartialSolutionsForHorizontalLayout (rc, stack, sol, context, adaptor);
		}

		public override bool getHasMoreThanOneBlockHorizontally () {
			return true;		// We use SolutionHelper for horizontal setups.
		}

		public FOTableRow setApplicableHeader (FOTableHeader header) {
			_applicable_header = header;
			return this;
		}

		public FOTableRow setApplicableFooter (FOTableFooter footer) {
			_applicable_footer = footer;
			return this;
		}


		public FOTableHeader getApplicableHeader () {
			return _applicable_header;
		}

		public int getPrevailingHeaderHeight () {
			if (_applicable_header == null) {
				return 0;
			}
			return _applicable_header.allocation_block_progression_dimension;
		}

		public FOTableFooter getApplicableFooter () {
			return _applicable_footer;
		}

		public int getPrevailingFooterHeight () {
			if (_applicable_footer == null) {
				return 0;
			}
			return _applicable_footer.allocation_block_progression_dimension;
		}

		public override int getAdditionalCostIfLastElementOnPage (bool head_is_leading_part) {
			// Estimates the extra height needed if this row ends a page: the applicable header and
			// footer plus any uncollapsed top and bottom table borders. Collapsed tables that are
			// not FOTableWithVariableHeaders never charge the top border. In those tables a
			// non-empty header or footer also drops the matching border.
			int result = 0;

			FOTable table = getContainingTable ();
			bool addBeforeBorder = false;
			bool addAfterBorder = false;
			bool chargeForHeader = false;
			bool chargeForFooter = false;

			bool is_collapse = SeparationHelper.isCollapse (table);

			bool is_untracked_variable_table = table is FOTableWithVariableHeaders;

			bool hasBeenSplit = table.getHasBeenSplit ();

			bool isLastRow = Object.ReferenceEquals (table.getLastRowInLastBody (), this);
			bool isFirstRow = Object.ReferenceEquals (table.getFirstRowInFirstBody (), this);

			// Outside those collapsed tables, the top border is charged when the head is the
			// leading part or the table keeps its before border on split.
			if (isFirstRow && is_collapse != false && !is_untracked_variable_table) {
				addBeforeBorder = false;
			} else if (is_collapse && !is_untracked_variable_table) {
				addBeforeBorder = false;
			} else if (head_is_leading_part) {
				addBeforeBorder = true;
			} else if (table.getRetainBeforeBorderOnSplit ()) {
				addBeforeBorder = true;
			}

			// The bottom border is charged for the table's last row, or whenever the table keeps
			// its after border on split.
			if (isLastRow) {
				addAfterBorder = true;
			} else if (!hasBeenSplit && is_collapse != false && table.getRetainAfterBorderOnSplit ()) {
				addAfterBorder = true;
			} else if (table.getRetainAfterBorderOnSplit ()) {
				addAfterBorder = true;
			}

			// The header is charged unless the row is not the leading part and the table omits
			// headers on break. The footer is charged unless the row is not the last and the table
			// omits footers on break.
			if (head_is_leading_part) {
				chargeForHeader = true;
			} else if (!table.getOmitHeaderOnBreak ()) {
				chargeForHeader = true;
			}

			if (isLastRow) {
				chargeForFooter = true;
			} else
			if (!table.getOmitFooterOnBreak ()) {
				chargeForFooter = true;
			}

			// Header height
			if (chargeForHeader) {
				FOTableHeader header = table.getHeaderWhichAppliesToThisRow (this);
				// there might be no header, because it is possible to set omit-header-at-break="true" on the fo:table-header element
				if (header != null) {
					bool empty = header.empty ();
					// In collapsed tables, the header will subtract from the
					// border height.
					if (SeparationHelper.isCollapse (table)
					    && !empty
					    && !is_untracked_variable_table) {
						addBeforeBorder = false;
					}
					result += header.allocation_block_progression_dimension;
				}
			}

			// Footer height
			if (chargeForFooter) {
				FOTableFooter footer = table.getFooterWhichAppliesToThisRow (this);
				if (footer != null) {
					bool empty = footer.empty ();
					if (is_collapse
					    && !empty
					    && !is_untracked_variable_table) {
						addAfterBorder = false;
					}
					result += footer.allocation_block_progression_dimension;
				}
			}

			// Borders of the table not already accounted for.

			if (addAfterBorder) {
				result += table.getHeightOfBottomBorderUncollapsed ();
			}

			if (addBeforeBorder) {
				result += table.getHeightOfTopBorderUncollapsed ();
			}

			return result;
		}

		// Total length. The total size of all children, laid out horizontally if necessary.
		public override AutoData getCalculateAutoDataImpl (RenderingContext rc, int depth) {
			// Specified widths return at once. Otherwise each cell's auto data gets the row's
			// inline border and padding added to its longest word and is divided over its colspan.
			// Each covered column keeps the largest values seen, and the all-words and
			// longest-word figures are then summed over the columns.
			AutoData result = new AutoData ();
			if (checkForSpecifiedWidths (result)) {
				return result;
			}

			// The way table rows work is a bit different from normal blocks.
			// We need to add paddings & borders to the mix here.

			GenericMap columnsToWidths = new GenericMap ();

			foreach (BlockOrInlineLevelNode child in _children) {
				if (child is FOTableCell) {
					FOTableCell cell = (FOTableCell)child;
					AutoData childsAD = child.getCalculateAutoDataImpl (rc, depth);
					int borders = getBorderAndPaddingInline ();
					childsAD.longest_word_mps += borders;
					if (childsAD != null) {
						// Divide by number of columns spanned
						int colspan = cell.getColspan ();
						ColumnWidthCalculatorAuto.divideAutoDataByColspan (childsAD, colspan);

						for (int i = cell.getColumnNumberLowestZeroBased (); i <= cell.getColumnNumberHighestZeroBased (); i++) {
							AutoData existing = (AutoData)columnsToWidths.getObject (i);
							if (existing == null) {
								existing = new AutoData ();
								columnsToWidths.setObject (i, existing);
							}

							existing.all_words_mps = Math.Max (existing.all_words_mps, childsAD.all_words_mps);
							existing.longest_word_mps = Math.Max (existing.longest_word_mps, childsAD.longest_word_mps);
							existing.maximum_width_specified = Math.Max (existing.maximum_width_specified, childsAD.maximum_width_specified);
							existing.minimum_width_specified = Math.Max (existing.minimum_width_specified, childsAD.minimum_width_specified);
						}
					}
				}
			}

			// Okay, now sum all grouped children...

			AutoData final = new AutoData ();
			foreach (DictionaryEntry entry in columnsToWidths) {
				AutoData v = (AutoData)entry.Value;

				final.all_words_mps += v.all_words_mps;
				final.longest_word_mps += v.longest_word_mps;
				final.maximum_width_specified += final.maximum_width_specified;	// Not used here
				final.minimum_width_specified += final.minimum_width_specified;	// Not used here
			}

			return final;
		}

		protected override void promoteFromLastChild (ObjectWithAttributes last_child) {
			// Each pass reads property 131 from last_child, not from the cell. The row therefore
			// receives last_child's value whenever some cell has the property and that value is
			// not "auto". The own property 131 of each such cell is cleared.
			if (empty ()) {
				return;
			}
			string promote_height = "auto";	// default

			foreach (FOTableCell cell in _children) {
				if (cell.getHasProperty ((short)131)) {
					string prop_string = last_child.get ((short)131).getSpecifiedWithUnits ();
					cell.setAttributeNull ((short)131);
					// Calculate override
					if (!"auto".Equals (prop_string)) {
						if ("column".Equals (prop_string)) {
							if ("auto".Equals (promote_height)) {
								promote_height = prop_string;
							}
						} else {
							promote_height = prop_string;
						}
					}
				}
			}

			if (!"auto".Equals (promote_height)) {
				setAttribute ((short)131, promote_height);
			}
		}

		// call before recalc own bpd to get the right height of the row
		// when a full height cell(rowspan) is in it.
		public int getHeightWithFullHeightCells () {
			// Starts from the current row height and raises it to the height of any spanning cell
			// whose sub-property 277 of property 133 is set to anything other than "auto".
			int height = allocation_block_progression_dimension;

			if (!GenericList.empty (_children)) {
				foreach (FOTableCell cell in _children) {
					if (cell.getRowspan () > 1) {
						string height_string = cell.get ((short)133).get ((short)277).getSpecifiedWithUnits ();

						// If the cell has a specified height and that height is non-auto (i.e. a length)...
						if (!height_string.Equals ("auto")) {
							height = Math.Max (height, cell.allocation_block_progression_dimension);
						}
					}
				}
			}
			return height;
		}

		protected override bool getApplyTableHeightAlgorithms () {
			return true;
		}

		public override bool getHeightPropertyAppliesToThisElement (int which_call) {
			// Evaluates to true for every value of which_call.
			return which_call != 3 || true;
		}
	}
}
