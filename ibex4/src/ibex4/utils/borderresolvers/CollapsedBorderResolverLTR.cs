/*
 * Resolves collapsed table borders from left to right. For each edge shared by cells, rows,
 * columns, the body and the table, it gathers the competing border specifications and writes the
 * winning one onto the cells. collapse works through the body's rows in batches: setupArrays
 * computes traits and builds _grid, a row-by-column map in which a spanning cell fills every slot
 * it covers. resolve then walks that grid and chooses which sides of each cell to settle, so an
 * edge shared by two cells is resolved once and written to both. Each side resolver fills the
 * shared _candidates list and then calls resolveCell, which chooses by hidden, width, style and
 * source precedence. The two-row collapse overloads build a two-row grid to settle only the seam
 * between one part's last row and the next part's first row.
 */
using System;
using ibex4.collections;
using ibex4.constants;
using ibex4.destinations.pdf.writers;
using ibex4.formattingobjects;
using ibex4.formattingobjects.tables;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.utils.borderresolvers {

	internal class CollapsedBorderResolverLTR : CollapsedBorderResolver {
		/// <summary>
		/// Number of consecutive body rows mapped and resolved per batch. collapse advances its
		/// counter by one less than this, so the last row of each batch is mapped and resolved
		/// again as the first row of the next.
		/// </summary>
		private const int SUBSET_SIZE = 30;

		/// <summary>
		/// Tie-break order used by resolveCell when candidates share the greatest width and style.
		/// The first source in this list that any tied candidate comes from wins, so a cell border
		/// beats a row border, and so on down to the table.
		/// </summary>
		private static border_collapsed_from[] _sourcePrecedence
		   = new border_collapsed_from[]  {
			 border_collapsed_from.cell,
			 border_collapsed_from.row,
			 border_collapsed_from.column,
			 border_collapsed_from.body,
			 border_collapsed_from.table
		};

		private RenderingContext _myrc;
		private FOTable _table;
		/// <summary>
		/// collapse skips rows below this index. It is also the map key given to the first row of
		/// each new batch.
		/// </summary>
		private int _count_of_rows_already_resolved = 0;
		/// <summary>
		/// Scratch list in resolveCell. It holds the candidates tied at the greatest width with the
		/// strongest style seen so far.
		/// </summary>
		private readonly GenericList _borders_having_same_max_width = new GenericList();
		/// <summary>
		/// Cleared at the start of each side resolver and filled through addSideIfNotNone.
		/// resolveCell reads it afterwards, so nothing else may change it between those steps.
		/// </summary>
		private GenericList _candidates = new GenericList();    // potential rivals for the borders on a single cell
		private GenericList _bordersWithBestStyle = new GenericList();
		private GenericMap _columns = new GenericMap();       // key==col number, value==column
		private ObjectWithAttributes _table_borders;
		private ObjectWithAttributes _body_borders;
		private FOTableBody _body;

		/// <summary>
		/// A cell spanning rows or columns is stored in every slot it covers. This lets resolve
		/// tell whether a neighbouring slot belongs to the same cell. Rows are only ever added, by
		/// expand_grid and getGridCellsForRow.
		/// </summary>
		private GenericMap _grid = new GenericMap();  // Map, key==row#, value is Map of cells, 
												  // key is column#, value is the cell
		private GenericMap _rows_by_row_number_map = new GenericMap();      // Map: key==row#, value==FOTableRow
		/// <summary>
		/// Column bound for the batch path: grid columns at or beyond this are never written or
		/// scanned there.
		/// </summary>
		private int _highest_column_number_discovered = 0;
		/// <summary>
		/// Used to detect the body's last row, whose bottom edge also competes with the body, table
		/// and column borders.
		/// </summary>
		private int _total_rows_in_current_body;

		/// <summary>
		/// Table traits are computed here only when a parent is passed; the three-argument overload
		/// passes null. Columns are indexed by their zero-based number so the resolvers can look up
		/// the column at any grid position. A missing entry means no column border competes there.
		/// </summary>
		public CollapsedBorderResolverLTR(RenderingContext rc, ObjectWithAttributes table_parent, FOTable table, FOTableBody body) : base() {
			_myrc = rc;
			_table = table;
			_body = body;
			if (table_parent != null)
				_table.calcTraits();
			_table_borders = _table;

			_highest_column_number_discovered = _table.getHighestColumnNumberDiscovered();
			_columns.Clear();
			if (_table != null) {
				GenericList columns = _table.getColumns();
				if (!GenericList.empty(columns)) {
					int col_number;
					foreach (FOTableColumn col in columns) {
						col_number = col.getCorrectColumnNumberZeroBased();
						_columns[col_number] = col;
					}
				}
			}

			_body_borders = _body;
			_total_rows_in_current_body = _body.size();
		}

		public CollapsedBorderResolverLTR(RenderingContext rc, FOTable table, FOTableBody body)
		   : this(rc, null, table, body) {
		}

		/*
		rows==the rows of the body
		row_index==index of row to collapse
		 */
		public override void collapse(GListBase<FOTableRow> rows, int row_index, FOTableHeader header, FOTableFooter footer, bool is_first_body, bool is_last_body) {
			FOTableRow row = rows.getAt(row_index);
			// Rows already covered by an earlier batch need no work. After the first call with row
			// 0 the counter is 29, so calls for rows 1 to 28 return here and the call for row 29
			// starts the next batch.
			if (row_index < _count_of_rows_already_resolved)
				return;

			// setupArrays must run first, because resolve reads the grid and row map it fills.
			setupArrays(rows, row_index);
			resolve(rows, row_index, header, footer, is_first_body, is_last_body);
			// Advancing by 29 instead of 30 makes the next batch start on this batch's last row.
			_count_of_rows_already_resolved += SUBSET_SIZE - 1;
			_table.setBordersCollapsedToCells(true);
		}

		/// <summary>
		/// Grows the grid to at least new_max_rows rows by appending an empty column map at each
		/// missing index. A grid that is already large enough is left as it is.
		/// </summary>
		private void expand_grid(int new_max_rows, int max_cols) {
			int grid_size = _grid.size();
			if (grid_size < new_max_rows) {
				// only need a row here
				for (int i = _grid.size(); i < new_max_rows; ++i) {
					_grid.setObject(i, new GenericMap());
				}
			}
		}

		/// <summary>
		/// Works in two passes. The first records up to SUBSET_SIZE rows, starting at row_index, in
		/// the row map and computes their traits. The second places every cell of each batch row
		/// into all grid slots its rowspan and colspan cover, and stamps the cell with its first
		/// and last row numbers.
		/// </summary>
		private void setupArrays(GListBase<FOTableRow> rows, int row_index) {
			// for each row and cell, get traits
			_body.setBordersCollapsedToCells(true);
			int local_max_cols = _highest_column_number_discovered;
			// The batch end is clipped to the body size. A 45-row body gives 30 for the first
			// batch and min(59, 45) = 45 for the second.
			int limit_of_last_entry_in_special_subset = System.Math.Min(_count_of_rows_already_resolved + SUBSET_SIZE, _body.size());
			int subset_index = 0;
			for (int i = row_index;
			     i < rows.size() && subset_index < SUBSET_SIZE;
			     ++i, ++subset_index) {

				FOTableRow row = rows.getAt(i);
				// Keys are the batch-start counter plus the position in the batch. They match body
				// row numbers when row_index equals the counter, which is how collapse starts each
				// batch.
				_rows_by_row_number_map.setObject(_count_of_rows_already_resolved + subset_index, row);
				row.calcTraits();
			}

			expand_grid(limit_of_last_entry_in_special_subset, local_max_cols);
			int max_rows = limit_of_last_entry_in_special_subset;
			// The bound i is fixed at the batch end even if max_rows grows below, so only batch
			// rows are scanned. Growth only widens the slots that a spanning cell may fill.
			for (int i = max_rows, current_row_number = row_index;
			     current_row_number < i; // the loop is really for the rows the span occupies. Toplevel rownum
			     ++current_row_number) {
				FOTableRow row = (FOTableRow)_rows_by_row_number_map.getObject(current_row_number);
				if (row != null) {
					foreach (FOTableCell cell in row) {
						cell.calcTraits();
						int cell_lowest = cell.getColumnNumberLowestZeroBased();
						int cell_highest = cell.getColumnNumberHighestZeroBased();
						int cell_rows_span = cell.getRowspan();
						int final_row_spanned = current_row_number + cell_rows_span - 1;
						// A rowspan running past the batch end extends the grid so the whole span
						// is recorded. A cell starting at row 28 with rowspan 3 and batch end 30
						// has final row 30, so the grid grows to 31 rows and the cell fills rows
						// 28, 29 and 30.
						if (final_row_spanned >= max_rows) {
							expand_grid(final_row_spanned + 1, local_max_cols);
							max_rows = final_row_spanned + 1;
						}

						// resolve uses these numbers to handle the left side only on a span's
						// first row and the bottom only on its last row.
						cell.setRowNumberOfFirstRow(current_row_number);
						cell.setRowNumberOfLastRow(current_row_number + cell.getRowspan() - 1);

						for (int row_covered = current_row_number; row_covered <= final_row_spanned && row_covered < max_rows; ++row_covered) {
							for (int col_covered = cell_lowest; col_covered <= cell_highest && col_covered < local_max_cols; ++col_covered) {
								GenericMap map = getGridCellsForRow(row_covered, true);
								map.setObject(col_covered, cell); // if there are holes, mightnt be a complete array
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the column map for a grid row. A negative row gives null. A missing row gives
		/// null unless insert is set, in which case an empty map is created and stored.
		/// </summary>
		private GenericMap getGridCellsForRow(int row_covered, bool insert) {
			if (row_covered < 0)
				return null;
			GenericMap map = (GenericMap)_grid.getObject(row_covered);
			if (map == null) {
				if (!insert)
					return null;
				map = new GenericMap();
				_grid.setObject(row_covered, map);
			}
			return map;
		}

		/// <summary>
		/// For each slot of each batch row, it settles the sides of the cell found there, choosing
		/// each shared edge once. Top is settled only where nothing lies above, bottom only on the
		/// cell's last row, left only on its first row where nothing lies to the left, and right
		/// only at its last column. Bottom and right resolution also write the opposite side of the
		/// neighbouring cell, which is why the top and left of most cells are skipped.
		/// </summary>
		private void resolve(GListBase<FOTableRow> rows, int row_index, FOTableHeader header, FOTableFooter footer, bool is_first_body, bool is_last_body) {
			int local_max_cols = _highest_column_number_discovered;
			int limit_of_last_entry_in_special_subset
			  = System.Math.Min(_count_of_rows_already_resolved + SUBSET_SIZE, _body.size());
			int subset = 0;
			for (int i = row_index; i < limit_of_last_entry_in_special_subset; ++i, ++subset) {
				GenericMap cells_in_current_row = getGridCellsForRow(i, false);
				// Passed to resolveBottomBorder as table_border_is_repeated. It is false only when
				// the table was split, this is not the trailing part and the after border is not
				// retained; then the table's bottom border cannot compete.
				bool is_retained_table_header
				   = _table.getRetainAfterBorderOnSplit() ||
				    _table.getIsTrailingPart() ||
				    !_table.getHasBeenSplit();
				FOTableRow current_row = (FOTableRow)_rows_by_row_number_map.getObject(i);
				bool rtl = current_row.getRTL();
				// The last body row is found by comparing the next row number with the body's row
				// count.
				bool is_last_row_in_body = (i + 1 == _total_rows_in_current_body);
				current_row.setBordersCollapsedToCells(true);
				ObjectWithAttributes row_borders = current_row;
				for (int col = 0; col < local_max_cols; ++col) {
					FOTableCell cell = (FOTableCell)cells_in_current_row.getObject(col);
					if (cell != null) {
						ObjectWithAttributes cell_borders = cell;
						// top
						bool is_first_row_in_table = false;
						bool process_top = false; // process the border token once only
						// Row 0 has nothing above it in this body, so its top is always resolved
						// here and may take the table's top border.
						if (i == 0) {
							process_top = true;
							is_first_row_in_table = true;
						} else {
							GenericMap cells_in_previous_row = getGridCellsForRow(i - 1, false);
							if (cells_in_current_row == null) {
								process_top = true;
							} else {
								// When the slot above holds a cell, this edge was already settled
								// as that cell's bottom together with this cell's top. A
								// row-spanning cell finds itself above on its later rows, so its
								// top is not resolved again there either.
								if (cells_in_previous_row.getObject(col) == null) {
									process_top = true;
								}
							}
						}
						if (process_top) {
							resolveTopBorder(cell, is_first_body, is_first_row_in_table, row_borders, cell_borders, header, col, rtl);
						}

						// bottom
						bool process_bottom = false;
						int cell_rowspan = cell.getRowspan();

						// A single-row cell ends on this row. A spanning cell has its bottom
						// resolved only on the row setupArrays recorded as its last, for example
						// row 7 for a rowspan-3 cell starting at row 5.
						if (cell_rowspan == 1) {
							process_bottom = true;
						} else if (i == cell.getRowNumberOfLastRow()) {
							process_bottom = true;
						}

						if (process_bottom) {
							resolveBottomBorder(cell, is_last_row_in_body, is_last_body, i, col, row_borders, cell_borders, footer,
							  limit_of_last_entry_in_special_subset,
							   is_retained_table_header,
							  rtl);
						}

						// left
						bool process_left = false;
						if (i == cell.getRowNumberOfFirstRow()) { // else already have status for the cell
																  // in the left, where the border for here was resolved below.
							if (col == 0) {
								process_left = true;
							} else {
								// A cell in the previous slot already wrote this edge as its own
								// right side and this cell's left, so the left is resolved here
								// only at a gap.
								if (cells_in_current_row.getObject(col - 1) == null) {
									process_left = true;
								}
							}
						}

						if (process_left)
							resolveLeft(cell, i, col, row_borders, cell_borders, limit_of_last_entry_in_special_subset, rtl);

						// right
						if (cell.getColumnNumberHighestZeroBased() == col) {
							// The right edge is resolved once per cell, at its highest column,
							// even when the cell spans several columns.
							resolveRightBorder(cell, i, col, row_borders, cell_borders, limit_of_last_entry_in_special_subset, local_max_cols, current_row, cells_in_current_row, rtl);
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds the cell-sourced candidate for the requested side. Any other side value falls
		/// back to left.
		/// </summary>
		private SideLTR getCellBorderForRotatedCell(border_side required, ObjectWithAttributes cell_borders) {
			switch (required) {
			case border_side.top:
				return new SideLTR(cell_borders, border_side.top, border_collapsed_from.cell);
			case border_side.bottom:
				return new SideLTR(cell_borders, border_side.bottom, border_collapsed_from.cell);
			case border_side.left:
				return new SideLTR(cell_borders, border_side.left, border_collapsed_from.cell);
			case border_side.right:
				return new SideLTR(cell_borders, border_side.right, border_collapsed_from.cell);
			default:
				return new SideLTR(cell_borders, border_side.left, border_collapsed_from.cell);
			}
		}

		/// <summary>
		/// Same as the overload above, except that top and bottom candidates also receive
		/// column_offset, the column's position inside a column-spanning cell. Left and right
		/// candidates take no offset.
		/// </summary>
		private SideLTR getCellBorderForRotatedCell(border_side required, ObjectWithAttributes cell_borders, int column_offset) {
			switch (required) {
			case border_side.top:
				return new SideLTR(cell_borders, border_side.top, border_collapsed_from.cell, column_offset);
			case border_side.bottom:
				return new SideLTR(cell_borders, border_side.bottom, border_collapsed_from.cell, column_offset);
			case border_side.left:
				return new SideLTR(cell_borders, border_side.left, border_collapsed_from.cell);
			case border_side.right:
				return new SideLTR(cell_borders, border_side.right, border_collapsed_from.cell);
			default:
				return new SideLTR(cell_borders, border_side.left, border_collapsed_from.cell);
			}
		}


		/// <summary>
		/// Gathers the competitors for a top edge. The body top always competes. For the first
		/// body, so can the table top (first row only, with no table top padding and when allowed)
		/// and the column's top. Then come the header's bottom, the row's top when the row has no
		/// top padding, and the cell's own top. No adjacent cell is passed, so only this cell
		/// receives the result.
		/// </summary>
		private void resolveTopBorder(FOTableCell cell, bool is_first_body, bool is_first_row, ObjectWithAttributes row_borders
					 , ObjectWithAttributes cell_borders, ObjectWithAttributes header_borders, int colNum, bool rtl) {
			// find top border of bottom of header if present
			_candidates.clear();
			addSideIfNotNone(new SideLTR(_body_borders, border_side.top, border_collapsed_from.body));
			if (is_first_body) {
				if (_table_borders.padding_top == 0) {
					bool table_top_applies = true;
					if (_table.getHasBeenSplit()) { // remains only for compatibility with border-conditional set to true in unlikely border-collapse case
						if (!_table.getIsLeadingPart() && !_table.getRetainBeforeBorderOnSplit()) {
							table_top_applies = false;
						}
					}
					// When a header exists for collapse, any part other than the header loses the
					// table's top edge. A footer never receives it.
					if (!(_body is FOTableHeader)) {
						if (_table.getHeaderForBorderCollapse() != null) {
							table_top_applies = false;
						}
					}
					if ((_body is FOTableFooter)) {
						table_top_applies = false;
					}
					if (table_top_applies) {
						if (is_first_row) {
							addSideIfNotNone(new SideLTR(_table_borders, border_side.top, border_collapsed_from.table));
						}
					}
				}
				if (_columns != null) {
					FOTableColumn col = (FOTableColumn)_columns.getObject(colNum);
					if (col != null) {
						addSideIfNotNone(new SideLTR(col, border_side.top, border_collapsed_from.column));
					}
				}
			}

			if (header_borders != null) {
				// The header's bottom border is entered with row as its source, so in a tie it
				// ranks with row borders.
				addSideIfNotNone(new SideLTR(header_borders, border_side.bottom, border_collapsed_from.row));
			}
			if (row_borders.padding_top == 0) {
				addSideIfNotNone(new SideLTR(row_borders, border_side.top, border_collapsed_from.row));
			}

			addSideIfNotNone(getCellBorderForRotatedCell(border_side.top, cell_borders));
			resolveCell(cell, border_side.top, null, colNum, rtl);
		}

		// this method is used to calculate the distance the after border
		// margin when a table split occurs. No account is made for other
		// borders/ padding that are in the cells
		public void resolveAfterBorderOnly(FOTableRow row, FOTableFooter footer, bool table_border_is_repeated, bool rtl) {
			if (row.empty()) {
				return;
			}
			foreach (FOTableCell cell in row) {
				for (int colNum = cell.getColumnNumberLowestZeroBased(); colNum <= cell.getColumnNumberHighestZeroBased(); ++colNum) {
					// Each column a cell covers is resolved as the bottom of the last row of the
					// last body. Row 0 with max_rows 0 means no following row competes, so only
					// body, table, column, row and cell borders can take part.
					resolveBottomBorder(cell, true, true, 0, colNum, row,
					  cell,// since there are no other borders yet, use the cells borders
					  footer, 0, table_border_is_repeated, rtl);
					// Recalculated after each column so the cell's extent reflects the border just
					// set. A cell spanning n columns is recalculated n times.
					cell.recalculate_own_block_progression_dimension(_myrc);
				}
			}
		}

		// this method is used to calculate the distance the before border
		// margin when a table split occurs. No account is made for other
		// borders/ padding that are in the cells
		public void resolveBeforeBorderOnly(FOTableRow row, FOTableHeader header, bool table_border_is_repeated, bool rtl) {
			if (row.empty()) {
				return;
			}
			foreach (FOTableCell cell in row) {
				for (int colNum = cell.getColumnNumberLowestZeroBased(); colNum <= cell.getColumnNumberHighestZeroBased(); ++colNum) {
					// Mirror of the after case: each covered column is resolved as the top of the
					// first row of the first body. This lets the table top, the column top and the
					// header bottom compete.
					resolveTopBorder(cell, true, true, row,
					  cell,// since there are no other borders yet, use the cells borders
					  header, colNum, rtl);
					cell.recalculate_own_block_progression_dimension(_myrc);
				}
			}
		}


		/// <summary>
		/// On the body's last row it adds the body bottom, the table bottom (last body, repeated,
		/// unpadded, not taken by a footer) and the column bottom. It then adds the unpadded row
		/// bottom and the cell's own bottom, except for the leading part of a split cell without a
		/// retained after border. When a following row lies within max_rows, that row's top and the
		/// top of the cell below in this column also compete, and the winner is written to both
		/// cells.
		/// </summary>
		private void resolveBottomBorder(FOTableCell cell, bool is_last_row_in_body, bool is_last_body, int row_num, int col_num
		  , ObjectWithAttributes row_borders, ObjectWithAttributes cell_borders, ObjectWithAttributes footer_borders, int max_rows, bool table_border_is_repeated, bool rtl) {
			_candidates.clear();
			if (is_last_row_in_body) {
				addSideIfNotNone(new SideLTR(_body_borders, border_side.bottom, border_collapsed_from.body));
				if (is_last_body) {
					if (table_border_is_repeated && _table_borders.padding_bottom == 0) {
						// With a footer present, only a footer body takes the table's bottom edge,
						// and a header body never does.
						if (footer_borders == null || (_body is FOTableFooter)) {
							if (!(_body is FOTableHeader)) {
								addSideIfNotNone(new SideLTR(_table_borders, border_side.bottom, border_collapsed_from.table));
							}
						}
					}
				}
				if (_columns != null && _columns.size() > 0) {
					FOTableColumn col = (FOTableColumn)_columns.getObject(col_num);
					if (col != null) {
						addSideIfNotNone(new SideLTR(col, border_side.bottom, border_collapsed_from.column));
					}
				}
			}
			if (row_borders.padding_bottom == 0) {
				addSideIfNotNone(new SideLTR(row_borders, border_side.bottom, border_collapsed_from.row));
			}
			if (!cell.getHasBeenSplit()) {
				addSideIfNotNone(getCellBorderForRotatedCell(border_side.bottom, cell_borders));
			} else if (!(cell.getIsLeadingPart())) {
				addSideIfNotNone(getCellBorderForRotatedCell(border_side.bottom, cell_borders));
			} else if (cell.getRetainAfterBorderOnSplit()) {
				addSideIfNotNone(getCellBorderForRotatedCell(border_side.bottom, cell_borders));
			}
			FOTableCell adjacent = null;
			if (row_num + 1 < max_rows) {
				FOTableRow next_row = (FOTableRow)_rows_by_row_number_map.getObject(row_num + 1);
				if (next_row != null) {
					addSideIfNotNone(new SideLTR(next_row, border_side.top, border_collapsed_from.row));
					// dont use the cell immediately below, there might be a rowspan higher up. So need the adjancent cell to this
					GenericMap cells_for_next_row = getGridCellsForRow(row_num + 1, false);
					if (cells_for_next_row != null) {
						adjacent = (FOTableCell)cells_for_next_row.getObject(col_num);
						if (adjacent != null) {
							// Position of this column inside the lower cell. A lower cell spanning
							// columns 2 to 4, seen from column 3, gives 1.
							int column_offset = col_num - adjacent.getColumnNumberLowestZeroBased();
							addSideIfNotNone(getCellBorderForRotatedCell(border_side.top, adjacent, column_offset));
						}
					}
				}
			}
			resolveCell(cell, border_side.bottom, adjacent, col_num, rtl);
		}
		/// <summary>
		/// Works like resolveBottomBorder, but first adds the upper body's bottom and the lower
		/// body's top. collapse_merging_two_parts uses it where the last row of one body meets the
		/// first row of another.
		/// </summary>
		private void resolve_bottom_border_merging_two_parts(FOTableBody upper_body, FOTableBody lower_body, FOTableCell cell, bool is_last_row_in_body, bool is_last_body, int row_num, int col_num
		  , ObjectWithAttributes row_borders, ObjectWithAttributes cell_borders, ObjectWithAttributes footer_borders, int max_rows, bool table_border_is_repeated, bool rtl) {
			_candidates.clear();
			if (upper_body != null)
				addSideIfNotNone(new SideLTR(upper_body, border_side.bottom, border_collapsed_from.body));
			if (lower_body != null)
				addSideIfNotNone(new SideLTR(lower_body, border_side.top, border_collapsed_from.body));

			if (is_last_row_in_body) {
				addSideIfNotNone(new SideLTR(_body_borders, border_side.bottom, border_collapsed_from.body));
				if (is_last_body) {
					if (table_border_is_repeated && _table_borders.padding_bottom == 0) {
						if (footer_borders == null || (_body is FOTableFooter)) {
							if (!(_body is FOTableHeader)) {
								addSideIfNotNone(new SideLTR(_table_borders, border_side.bottom, border_collapsed_from.table));
							}
						}
					}
				}
				if (_columns != null && _columns.size() > 0) {
					FOTableColumn col = (FOTableColumn)_columns.getObject(col_num);
					if (col != null) {
						addSideIfNotNone(new SideLTR(col, border_side.bottom, border_collapsed_from.column));
					}
				}
			}
			if (row_borders.padding_bottom == 0) {
				addSideIfNotNone(new SideLTR(row_borders, border_side.bottom, border_collapsed_from.row));
			}
			if (!cell.getHasBeenSplit()) {
				addSideIfNotNone(getCellBorderForRotatedCell(border_side.bottom, cell_borders));
			} else if (!(cell.getIsLeadingPart())) {
				addSideIfNotNone(getCellBorderForRotatedCell(border_side.bottom, cell_borders));
			} else if (cell.getRetainAfterBorderOnSplit()) {
				addSideIfNotNone(getCellBorderForRotatedCell(border_side.bottom, cell_borders));
			}
			FOTableCell adjacent = null;
			if (row_num + 1 < max_rows) {
				FOTableRow next_row = (FOTableRow)_rows_by_row_number_map.getObject(row_num + 1);
				if (next_row != null) {
					addSideIfNotNone(new SideLTR(next_row, border_side.top, border_collapsed_from.row));
					// dont use the cell immediately below, there might be a rowspan higher up. So need the adjancent cell to this
					GenericMap cells_for_next_row = getGridCellsForRow(row_num + 1, false);
					if (cells_for_next_row != null) {

						adjacent = (FOTableCell)cells_for_next_row.getObject(col_num);
						if (adjacent != null) {
							int column_offset = col_num - adjacent.getColumnNumberLowestZeroBased();
							addSideIfNotNone(getCellBorderForRotatedCell(border_side.top, adjacent, column_offset));
						}
					}
				}
			}
			resolveCell(cell, border_side.bottom, adjacent, col_num, rtl);
		}
		/// <summary>
		/// Competitors are the body left (column 0 only), the table left whenever the table has no
		/// left padding, the unpadded row left, the column's left and the cell's left. No adjacent
		/// cell is passed, so only this cell is written.
		/// </summary>
		public void resolveLeft(FOTableCell cell, int row_num, int col_num
			, ObjectWithAttributes row_borders, ObjectWithAttributes cell_borders, int max_rows, bool rtl) {
			_candidates.clear();
			if (col_num == 0) {
				addSideIfNotNone(new SideLTR(_body_borders, border_side.left, border_collapsed_from.body));
			}
			if (_table_borders.padding_left == 0) {
				addSideIfNotNone(new SideLTR(_table_borders, border_side.left, border_collapsed_from.table));
			}
			if (row_borders.padding_left == 0) {
				addSideIfNotNone(new SideLTR(row_borders, border_side.left, border_collapsed_from.row));
			}
			if (!GenericMap.empty(_columns)) {
				FOTableColumn currentColumn = (FOTableColumn)_columns.getObject(col_num);
				if (currentColumn != null) {
					addSideIfNotNone(new SideLTR(currentColumn, border_side.left, border_collapsed_from.column));
				}
			}
			addSideIfNotNone(getCellBorderForRotatedCell(border_side.left, cell_borders));
			resolveCell(cell, border_side.left, null, col_num, rtl);
		}

		/// <summary>
		/// Borders of style none are dropped so they never compete. Hidden borders are kept and win
		/// in resolveCell.
		/// </summary>
		private void addSideIfNotNone(SideLTR side) {
			if (side == null || side.getIsNone()) {
				return;
			}
			_candidates.push_back(side);
		}

		/// <summary>
		/// Competitors are this column's right and the next column's left. At the last column the
		/// body, table and row right borders also compete. Then come the cell's right and the left
		/// border of the cell in the next slot. If the next slot holds the same cell, the cell
		/// continues there, so no neighbour is used.
		/// </summary>
		public void resolveRightBorder(FOTableCell cell, int row_num, int col_num
		  , ObjectWithAttributes row_borders, ObjectWithAttributes cell_borders, int max_rows, int max_cols, FOTableRow row, GenericMap cell_map_for_row, bool rtl) {
			_candidates.clear();
			if (!GenericMap.empty(_columns)) {
				FOTableColumn currentColumn = (FOTableColumn)_columns.getObject(col_num);
				if (currentColumn != null) {
					addSideIfNotNone(new SideLTR(currentColumn, border_side.right, border_collapsed_from.column));
				}
				currentColumn = (FOTableColumn)_columns.getObject(col_num + 1);
				if (currentColumn != null) {
					addSideIfNotNone(new SideLTR(currentColumn, border_side.left, border_collapsed_from.column));
				}
			}
			// A cell whose highest column is the last column forms the outer right edge.
			if (cell.getColumnNumberHighestZeroBased() + 1 == max_cols) {
				addSideIfNotNone(new SideLTR(_body_borders, border_side.right, border_collapsed_from.body));
				if (_table_borders.padding_right == 0) {
					addSideIfNotNone(new SideLTR(_table_borders, border_side.right, border_collapsed_from.table));
				}
				if (row_borders.padding_right == 0) {
					addSideIfNotNone(new SideLTR(row_borders, border_side.right, border_collapsed_from.row));
				}
			}
			addSideIfNotNone(new SideLTR(cell_borders, border_side.right, border_collapsed_from.cell));
			FOTableCell adjacent = null;
			if (col_num + 1 < max_cols) {
				adjacent = (FOTableCell)cell_map_for_row.getObject(col_num + 1);
				if (object.ReferenceEquals(cell, adjacent)) {
					adjacent = null;
				}
			}
			if (adjacent != null) {
				addSideIfNotNone(new SideLTR(adjacent, border_side.left, border_collapsed_from.cell));
			}
			resolveCell(cell, border_side.right, adjacent, col_num, rtl);
		}

		private void setBorderOnTwoAdjacentCells(FOTableCell main_cell, FOTableCell adjacent_cell, SideLTR detail
				  , border_side side, int width, int col_num, bool rtl) {
			// When two cells share the edge, the width is split between them by integer division,
			// so width 5 gives 2 to each.
			if (adjacent_cell != null)
				width /= 2; // won't matter, both adjacent borders are same style, width, and color

			// Position of this column inside the main cell. Column 3 of a cell starting at column
			// 1 gives 2.
			int offset = col_num - main_cell.getColumnNumberLowestZeroBased();
			setBorderOnOneCell(main_cell, detail, side, width, offset, rtl);
			if (adjacent_cell != null) {
				switch (side) {
				case border_side.right:
					// The neighbour to the right starts at the next column, because this column
					// belongs to the main cell, so its left side takes offset 0.
					offset = 0;
					setBorderOnOneCell(adjacent_cell, detail, border_side.left, width, offset, rtl); break;

				case border_side.left:
					offset = adjacent_cell.getColumnNumberHighestZeroBased();
					setBorderOnOneCell(adjacent_cell, detail, border_side.right, width, offset, rtl); break;

				case border_side.top:
					// The neighbour above or below gets the opposite side, offset by this column's
					// position inside it.
					offset = col_num - adjacent_cell.getColumnNumberLowestZeroBased();
					setBorderOnOneCell(adjacent_cell, detail, border_side.bottom, width, offset, rtl); break;

				case border_side.bottom:
					offset = col_num - adjacent_cell.getColumnNumberLowestZeroBased();
					setBorderOnOneCell(adjacent_cell, detail, border_side.top, width, offset, rtl); break;
				}
			}
		}

		/// <summary>
		/// Writes the winning candidate's style and colour with the given width. Side values other
		/// than the four listed are ignored.
		/// </summary>
		private void setBorderOnOneCell(FOTableCell cell, SideLTR detail, border_side side, int width, int offset, bool rtl) {
			switch (side) {
			case border_side.top:
				cell.setBorder(border_side.top, detail.style, width, detail.color, offset, rtl);
				break;
			case border_side.left:
				cell.setBorder(border_side.left, detail.style, width, detail.color, offset, rtl);
				break;
			case border_side.right:
				cell.setBorder(border_side.right, detail.style, width, detail.color, offset, rtl);
				break;
			case border_side.bottom:
				cell.setBorder(border_side.bottom, detail.style, width, detail.color, offset, rtl);
				break;
			}
		}

		/// <summary>
		/// Chooses among _candidates. The first hidden candidate ends the search and writes width
		/// 0. Otherwise the greatest width wins, a width tie goes to the greater style value, and
		/// candidates equal in both go on to source precedence. For example, a row border of width
		/// 3 beats a cell border of width 2 whatever their styles.
		/// </summary>
		private void resolveCell(FOTableCell cell, border_side side, FOTableCell adjacent_cell, int col_num, bool rtl) {
			// A neighbour that is the same cell would get the border twice, so it is dropped.
			if (object.ReferenceEquals(cell, adjacent_cell)) {
				adjacent_cell = null;
			}
			int max_width_found = -1;
			_borders_having_same_max_width.clear();
			border_style strongest_style = border_style.none;
			foreach (SideLTR side_detail in _candidates) {
				if (side_detail.getIsNone())
					continue;
				if (side_detail.getIsHidden()) {
					setBorderOnTwoAdjacentCells(cell, adjacent_cell, side_detail, side, 0, col_num, rtl);
					return;
				}
				// The list keeps only candidates with the current maximum width and strongest
				// style. A wider candidate, or a stronger style at equal width, restarts the list;
				// an equal one joins it.
				if (_borders_having_same_max_width.Count == 0
				   || side_detail.width_uncollapsed > max_width_found) {
					max_width_found = side_detail.width_uncollapsed;
					_borders_having_same_max_width.clear();
					_borders_having_same_max_width.push_back(side_detail);
					strongest_style = side_detail.style;
				} else if (side_detail.width_uncollapsed == max_width_found) {
					if (side_detail.style > strongest_style) {
						_borders_having_same_max_width.clear();
						_borders_having_same_max_width.push_back(side_detail);
						strongest_style = side_detail.style;
					} else if (side_detail.style == strongest_style) {
						_borders_having_same_max_width.push_back(side_detail);
					}
				}
			}
			// With no candidates, both cells get an empty SideLTR at width 0.
			if (_borders_having_same_max_width.Count == 0) {
				SideLTR none_border_detail = new SideLTR();
				setBorderOnTwoAdjacentCells(cell, adjacent_cell, none_border_detail, side, 0, col_num, rtl);
				return;
			}
			if (_borders_having_same_max_width.Count == 1) {
				SideLTR detail = (SideLTR)_borders_having_same_max_width[0];
				setBorderOnTwoAdjacentCells(cell, adjacent_cell, detail, side, detail.width_uncollapsed, col_num, rtl);
				return;
			}
			// only at this stage do we need to examine the styles
			_bordersWithBestStyle.clear();
			foreach (SideLTR detail in _borders_having_same_max_width) {
				if (detail.style == strongest_style) {
					_bordersWithBestStyle.push_back(detail);
				}
			}
			if (_bordersWithBestStyle.Count == 0)
				return; // just to be sure
			if (_bordersWithBestStyle.Count == 1) {
				SideLTR detail = (SideLTR)_bordersWithBestStyle[0];
				setBorderOnTwoAdjacentCells(cell, adjacent_cell, detail, side, detail.width_uncollapsed, col_num, rtl);
				return;
			}
			// only at this stage do we look at the source attribute
			bool set_done = false;
			// Sources are tried in precedence order, and within a source the first tied candidate
			// in list order wins. A cell and a row border that are both width 2 and the same style
			// give the cell's border. If no tied candidate's source is in the list, nothing is
			// written.
			foreach (border_collapsed_from source_candidate in _sourcePrecedence) {
				foreach (SideLTR detail in _borders_having_same_max_width) {
					if (detail.from == source_candidate) {
						setBorderOnTwoAdjacentCells(cell, adjacent_cell, detail, side, detail.width_uncollapsed, col_num, rtl);
						set_done = true;
						break;
					}
				}
				if (set_done)
					break;
			}
		}

		/// <summary>
		/// Builds a two-row grid, with row 0 for the upper cells and row 1 for the lower cells.
		/// Each cell fills every column it covers below the combined column count. The row map is
		/// replaced by these two rows. Returns the column count; when it is below 1, nothing is
		/// placed.
		/// </summary>
		private int setupArraysFor2RowsOnly(FOTableRow header_last, FOTableRow body_first, UpperCellList upper_cells, LowerCellList lower_cells) {
			// The count is the larger of the two rows' highest columns including colspan, so the
			// grid is wide enough for both rows.
			int local_max_cols = System.Math.Max(header_last.getHighestColumnNumberIncludingColspan(),
			  body_first.getHighestColumnNumberIncludingColspan());
			if (local_max_cols < 1) {
				return local_max_cols;
			}

			int local_max_rows = 2;
			_rows_by_row_number_map = new GenericMap();
			_rows_by_row_number_map.setObject(0, header_last);
			_rows_by_row_number_map.setObject(1, body_first);

			expand_grid(local_max_rows, local_max_cols);

			foreach (FOTableCell cell_upper in upper_cells) {
				int col_lowest = cell_upper.getColumnNumberLowestZeroBased();
				int col_highest = cell_upper.getColumnNumberHighestZeroBased();
				int row = 0;
				for (int coli = col_lowest; coli <= col_highest && coli < local_max_cols; ++coli) {
					GenericMap columns = getGridCellsForRow(row, true);
					if (columns != null) {
						columns.setObject(coli, cell_upper);
					}
				}
			}
			foreach (FOTableCell cell_lower in lower_cells) {
				int col_lowest = cell_lower.getColumnNumberLowestZeroBased();
				int col_highest = cell_lower.getColumnNumberHighestZeroBased();
				int cell_rowspan = cell_lower.getRowspan();
				int row = 1;
				for (int coli = col_lowest; coli <= col_highest && coli < local_max_cols; ++coli) {
					GenericMap columns = getGridCellsForRow(row, true);
					columns.setObject(coli, cell_lower);
				}
			}
			return local_max_cols;
		}

		/// <summary>
		/// Resolves only the seam below the upper row. Each upper cell's bottom is settled against
		/// the lower row's top and the lower cell beneath, for each column it covers. The false
		/// last-row flag keeps body, table and column bottoms out, and max_rows 2 makes row 1 the
		/// following row.
		/// </summary>
		public void collapse(FOTableRow header_last, FOTableRow body_first, UpperCellList upper_cells, LowerCellList lower_cells, bool lower_is_last_body, bool rtl) {
			int local_max_cols = setupArraysFor2RowsOnly(header_last, body_first, upper_cells, lower_cells);
			if (local_max_cols < 1) {
				return;
			}

			// resolve only for bottom
			int i = 0;
			GenericMap cells_in_current_row = getGridCellsForRow(i, false);
			FOTableRow current_row = (FOTableRow)_rows_by_row_number_map.getObject(i);
			ObjectWithAttributes row_borders = current_row;
			for (int col = 0; col < local_max_cols; ++col) {
				// Unlike resolve, there is no highest-column guard here. A column-spanning upper
				// cell is resolved once for each column it covers, each time with its own offset.
				FOTableCell cell = (FOTableCell)cells_in_current_row.getObject(col);
				if (cell != null) {
					ObjectWithAttributes cell_borders = cell;
					bool is_last_row_in_body = false; // do not resolve the bottom here
					resolveBottomBorder(cell, is_last_row_in_body, lower_is_last_body, i, col, row_borders, cell_borders, null, 2, false, rtl);
				}
			}
		}

		/// <summary>
		/// Works like the two-row collapse, except that the upper body's bottom and the lower
		/// body's top also compete, through resolve_bottom_border_merging_two_parts.
		/// </summary>
		public void collapse_merging_two_parts(FOTableBody upper_body, FOTableBody lower_body, FOTableRow upper_body_last_row, FOTableRow lower_body_first_row, UpperCellList upper_cells, LowerCellList lower_cells, bool lower_is_last_body, bool rtl) {
			int local_max_cols = setupArraysFor2RowsOnly(upper_body_last_row, lower_body_first_row, upper_cells, lower_cells);
			if (local_max_cols < 1) {
				return;
			}

			// resolve only for bottom
			int i = 0;
			GenericMap cells_in_current_row = getGridCellsForRow(i, false);
			FOTableRow current_row = (FOTableRow)_rows_by_row_number_map.getObject(i);
			ObjectWithAttributes row_borders = current_row;
			for (int col = 0; col < local_max_cols; ++col) {
				FOTableCell cell = (FOTableCell)cells_in_current_row.getObject(col);
				if (cell != null) {
					ObjectWithAttributes cell_borders = cell;
					bool is_last_row_in_body = false; // do not resolve the bottom here
					resolve_bottom_border_merging_two_parts(upper_body, lower_body, cell, is_last_row_in_body, lower_is_last_body, i, col, row_borders, cell_borders, null, 2, false, rtl);
				}
			}
		}
	}
}
