/*
 * Resolves collapsed table borders for right-to-left tables. For each edge of each cell it gathers
 * candidate borders from the table, body, column, row and neighbouring cells, picks one winner and
 * writes it onto the cells. The body-level collapse call works in batches of up to 30 rows:
 * setupArrays lays every cell into a row-by-column grid covering each slot it spans, then resolve
 * walks that grid and decides which edges each slot owns. Every border method clears the shared
 * candidate list, fills it, and hands it to resolveCell. The two-row and before/after-only entry
 * points reuse the same machinery for a single boundary, with the table's right edge attached to
 * column 0 and its left edge to the highest column.
 */
using System;
using ibex4;
using ibex4.utils;
using ibex4.constants;
using ibex4.collections;
using ibex4.logical;
using ibex4.renderer;
using ibex4.formattingobjects.tables;
using ibex4.formattingobjects;
using ibex4.destinations.pdf;
using ibex4.destinations.pdf.writers;

namespace ibex4.utils.borderresolvers
{
	/// <summary>
	/// Holds per-table state across repeated collapse calls for one body: the column index, the
	/// cell grid, the row map and the count of rows already handled.
	/// </summary>
	class CollapsedBorderResolverRTL : CollapsedBorderResolver
	{
		/// <summary>
		/// Number of body rows already covered. Calls whose row_index is below it return at once,
		/// and batch row-map keys are offset by it.
		/// </summary>
		int _count_of_rows_already_resolved = 0;
		/// <summary>
		/// Batch size: each body-level collapse examines at most this many rows starting at
		/// row_index.
		/// </summary>
		const int SUBSET_SIZE = 30;
		/// <summary>
		/// Scratch list in resolveCell holding the widest candidates seen so far that share the
		/// best style among them.
		/// </summary>
		GenericList _borders_having_same_max_width = new GenericList ();
      	RenderingContext _myrc;
		FOTable _table;
		ObjectWithAttributes _table_borders;
		ObjectWithAttributes _body_borders;
		/// <summary>
		/// Shared candidate list. Every resolve method clears it before adding sides, and
		/// resolveCell reads it, so these calls must not interleave.
		/// </summary>
		GenericList m_candidates = new GenericList ();
		/// <summary>
		/// Scratch list in resolveCell for the widest candidates that carry the winning style.
		/// </summary>
		GenericList _bordersWithBestStyle = new GenericList ();

		FOTableBody _body;

		/// <summary>
		/// Keyed by zero-based column number. A later column with the same number replaces an
		/// earlier one.
		/// </summary>
		GenericMap _columns = new GenericMap ();
		
		//1: column_number,  FOTableColumn

		GenericMap _grid = new GenericMap ();
		//1. Row number
		//2. GenericMap

		GenericMap _rows_by_row_number_map = new GenericMap ();
		//1. Row number
		//2. row

		static border_collapsed_from[] _sourcePrecedence = new border_collapsed_from[] 
		{
			border_collapsed_from.cell, 
			border_collapsed_from.row, 
			border_collapsed_from.column, 
			border_collapsed_from.body,
			border_collapsed_from.table
		};

		/// <summary>
		/// Upper bound (exclusive) on grid column indexes: cells are entered and scanned only for
		/// columns below it.
		/// </summary>
		int _highest_column_number_discovered;
		/// <summary>
		/// Total rows in the body, used to tell whether a row is the body's last, which decides if
		/// body, table and column bottom borders compete.
		/// </summary>
		int _total_rows_in_current_body;

		
		/// <summary>
		/// Same setup as the three-argument constructor, except that the table's traits are
		/// computed first when a parent is supplied.
		/// </summary>
		public CollapsedBorderResolverRTL (RenderingContext rc, ObjectWithAttributes table_parent, FOTable table, FOTableBody body)
		{
			_myrc = rc;
			_table = table;
			_body = body;
			if (table_parent != null)
			{
				_table.calcTraits ();
			}
			_table_borders = _table;
			_highest_column_number_discovered = _table.getHighestColumnNumberDiscovered ();

			_columns.Clear ();
			if (_table != null)
			{
				GenericList cols = _table.getColumns ();
				if (! GenericList.empty (cols))
				{
					foreach (FOTableColumn col in cols)
					{
						int column_number = col.getCorrectColumnNumberZeroBased ();
						_columns [column_number] = col;
					}
				}
			}
			_body_borders = _body;
			_total_rows_in_current_body = _body.size ();
		}
		
		
		/// <summary>
		/// Records the table and body, and indexes the table's columns by zero-based number so
		/// column borders can be looked up per grid slot.
		/// </summary>
		public CollapsedBorderResolverRTL (RenderingContext rc, FOTable table, FOTableBody body)
		{
			_myrc = rc;
			_table = table; 
			_body = body;
			_table_borders = _table;
			_highest_column_number_discovered = _table.getHighestColumnNumberDiscovered ();

			_columns.Clear ();
			if (_table != null)
			{
				GenericList cols = _table.getColumns ();
				if (! GenericList.empty (cols))
				{
					foreach (FOTableColumn col in cols)
					{
						int column_number = col.getCorrectColumnNumberZeroBased ();
						_columns [column_number] = col;
					}
				}
			}
			_body_borders = _body;
			_total_rows_in_current_body = _body.size ();
		}
		
		/// <summary>
		/// Resolves borders for the batch beginning at row_index. With count 0 and row_index 0,
		/// rows 0 to 29 are resolved and the count becomes 29. Calls for rows 1 to 28 then return
		/// here, and a call for row 29 starts the next batch.
		/// </summary>
		public override void collapse (GListBase<FOTableRow> rows, int row_index, FOTableHeader header, FOTableFooter footer, bool is_first_body, bool is_last_body)
		{
			rows.getAt (row_index);
			
			if (row_index < _count_of_rows_already_resolved)
			{
				return;
			}
			
			// The grid and row map must be filled before resolve reads them.
			setupArrays (rows, row_index);
			
			resolve (rows, row_index, header, footer, is_first_body, is_last_body); 
			
			// Advances by one less than the batch size, so the next batch begins at the last row
			// of this one.
			_count_of_rows_already_resolved += (SUBSET_SIZE - 1);
			
			_table.setBordersCollapsedToCells (true);
		}
		
		/// <summary>
		/// Adds an empty column map for each row number from the grid's current size up to
		/// new_max_rows - 1. For example, size 0 and new_max_rows 30 give rows 0 through 29.
		/// max_cols is not consulted.
		/// </summary>
		void expand_grid (int new_max_rows, int max_cols)
		{
			int old_max_rows = _grid.size ();
			if (old_max_rows < new_max_rows)
			{
				for (int row_num = _grid.size (); row_num < new_max_rows; row_num ++)
				{
					_grid.setObject (row_num, new GenericMap ());
				}
			}
		}
		
		/// <summary>
		/// Fills _rows_by_row_number_map and _grid for the current batch. Rows are stored under
		/// _count_of_rows_already_resolved plus their position in the batch, while the second loop
		/// reads them by row_num from row_index. The two agree only when row_index equals that
		/// count.
		/// </summary>
		void setupArrays (GListBase<FOTableRow> rows, int row_index)
		{
			_body.setBordersCollapsedToCells (true);

			int max_cols = _highest_column_number_discovered;

			// Batch end, clipped to the body size. For example, count 29 and size 40 give 40, not
			// 59.
			int max_rows_to_examine = System.Math.Min (_count_of_rows_already_resolved + SUBSET_SIZE, _body.size ());
			
			for (int row_num = row_index, row_to_examine = 0; row_num < rows.size () && row_to_examine < SUBSET_SIZE; row_num ++, row_to_examine ++)
			{
				FOTableRow row = rows.getAt (row_num);
				_rows_by_row_number_map.setObject (_count_of_rows_already_resolved + row_to_examine, row);

				// Row traits are computed before any cell is examined, because later steps read
				// row borders and padding.
				row.calcTraits ();
			}
			
			expand_grid (max_rows_to_examine, max_cols);
			
			// Rows missing from the map are skipped, so their slots stay empty in the grid.
			for (int last_row = max_rows_to_examine, row_num = row_index; row_num < last_row; row_num ++)
			{
				FOTableRow row = (FOTableRow) _rows_by_row_number_map.getObject (row_num);

				if (row == null)
				{
					continue;
				}

				foreach (FOTableCell cell in row)
				{
					cell.calcTraits ();
					
					// A cell may span several columns. Every column from its lowest to its highest
					// number, within max_cols, gets a grid entry pointing at the same cell.
					int col_important_as_its_the_col_of_this_cell = cell.getColumnNumberLowestZeroBased ();

					int col_num;
					col_num = cell.getColumnNumberHighestZeroBased ();

					int length0 = cell.getRowspan ();
					// Index of the last row the cell covers. For example, a cell in row 5 with
					// rowspan 3 covers rows 5 to 7.
					int rows_covered = row_num + length0 - 1;

					// A rowspan that reaches past the batch grows the grid and the loop bound, so
					// the spanned rows are also resolved in this batch.
					if (rows_covered >= max_rows_to_examine)
					{
						expand_grid (rows_covered + 1, max_cols);
						max_rows_to_examine = rows_covered + 1;
					}

					// These first and last row numbers are what resolve uses to decide which row
					// of a spanning cell owns its top, bottom and right edges.
					cell.setRowNumberOfFirstRow (row_num);
					cell.setRowNumberOfLastRow (row_num + cell.getRowspan () - 1);
					
					for (int row_covered = row_num; row_covered <= rows_covered && row_covered < max_rows_to_examine; row_covered ++)
					{
						for (int col_ii = col_important_as_its_the_col_of_this_cell; col_ii <= col_num && col_ii < max_cols; col_ii ++)
						{
							{
								GenericMap map_for_this_row = getGridCellsForRow (row_covered, true);
								map_for_this_row.setObject (col_ii, cell);
							}
						}
					}

				}
			}
		}
		
		/// <summary>
		/// Returns the column map for a grid row. With insert true, a missing row gets a new empty
		/// map. Negative rows always give null.
		/// </summary>
		GenericMap getGridCellsForRow (int row_covered, bool insert)
		{
			if (row_covered < 0)
			{
				return null;
			}
			GenericMap ret = (GenericMap)_grid.getObject (row_covered);
			if (ret == null && insert)
			{
				ret = new GenericMap ();
				_grid.setObject (row_covered, ret);
			}
			return ret;
		}
		
		
		/// <summary>
		/// Walks each grid slot of the batch and resolves each edge once per owning slot. A slot
		/// does the top edge when it is in row 0 or the slot above is empty. It does the bottom
		/// edge when it is the cell's last row. It does the right edge, at the cell's first row,
		/// when it is in column 0 or the slot to its right (col_num - 1) is empty. It does the left
		/// edge when it is the cell's highest column.
		/// </summary>
		void resolve (GListBase<FOTableRow> rows, int row_index, FOTableHeader header, FOTableFooter footer, bool is_first_body, bool is_last_body)
		{
			int max_cols = _highest_column_number_discovered;
			int max_rows_to_examine = System.Math.Min (_count_of_rows_already_resolved + SUBSET_SIZE, _body.size ());
			
			for (int row_num = row_index; row_num < max_rows_to_examine; row_num ++)
			{
				GenericMap cell_map_for_row = getGridCellsForRow (row_num, false);

				//
				//	TOP AND BOTTOM
				//
				bool bottom_border_is_retained = _table.getRetainAfterBorderOnSplit () || _table.getIsTrailingPart () || !_table.getHasBeenSplit ();
				FOTableRow recent_row = (FOTableRow) _rows_by_row_number_map.getObject (row_num);
				bool is_last_row_in_body = (row_num + 1 == _total_rows_in_current_body);
				
				recent_row.setBordersCollapsedToCells (true);
				ObjectWithAttributes row_borders = recent_row;

				// Empty slots, from columns no cell covers, are skipped.
				for (int col_num = 0; col_num < max_cols; col_num ++)
				{
					FOTableCell cell = (FOTableCell) cell_map_for_row.getObject (col_num);
					
					if (cell != null)
					{
						ObjectWithAttributes cell_borders = cell;

						bool is_first_row_in_table = false;
						bool resolve_top_border = false;
						//check to see if the "before" border should be done

						if (row_num == 0)
						{
							resolve_top_border = true;
							is_first_row_in_table = true;
						}
						else
						{
							GenericMap map_for_row_above = getGridCellsForRow (row_num - 1, false);
							if (cell_map_for_row == null)
							{
								resolve_top_border = true;
							}
							else if (map_for_row_above.getObject (col_num) == null)
							{
								resolve_top_border = true;
							}
						}

						if (resolve_top_border)
						{
							resolveTopBorder (cell, is_first_body, is_first_row_in_table, row_borders, cell_borders, header, col_num);
						}


						//check to see if the "after" border should be done
						bool resolve_bottom_border = false;
						// A rowspan-1 cell always owns its bottom edge. A spanning cell owns it
						// only on its last covered row, so the inner rows it spans get no bottom
						// border.
						int cell_rowspan = cell.getRowspan ();

						if (cell_rowspan == 1)
						{
							resolve_bottom_border = true;
						}
						else
						{
							if (row_num == cell.getRowNumberOfLastRow ())
							{
								resolve_bottom_border = true;
							}
						}

						if (resolve_bottom_border)
						{
							resolveBottomBorder (cell, is_last_row_in_body, is_last_body, row_num, col_num, row_borders, cell_borders, footer, max_rows_to_examine, bottom_border_is_retained);
						}
						
						bool resolve_left_border = false;
						
						if (row_num == cell.getRowNumberOfFirstRow ())
						{
							if (col_num == 0)
							{
								resolve_left_border = true;
							}
							else 
							{
								if (cell_map_for_row.getObject (col_num - 1) == null)
								{
									resolve_left_border = true;
								}
							}
						}
						
						// In right-to-left order, column 0 is the right-hand side, so this slot
						// resolves the cell's right border.
						if (resolve_left_border)
						{
							resolveRightBorder (cell, row_num, col_num, row_borders, cell_borders, max_rows_to_examine, max_cols, recent_row, cell_map_for_row);
						}
						
						// The cell's highest column is its leftmost slot in right-to-left order.
						// resolveLeft also takes in the neighbour in col_num + 1.
						if (cell.getColumnNumberHighestZeroBased () == col_num)
						{
							resolveLeft (cell, row_num, col_num, row_borders, cell_borders, max_rows_to_examine, max_cols, cell_map_for_row);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Wraps one side of a cell as a cell-sourced candidate. Any other side value falls back to
		/// the left side.
		/// </summary>
		SideRTL getCellBorderForRotatedCell (border_side required, ObjectWithAttributes cell_borders)
		{
			//there is no column offset:::::
			switch (required) 
			{
				case border_side.top:
					return new SideRTL (cell_borders, border_side.top, border_collapsed_from.cell);
				case border_side.bottom:
					return new SideRTL (cell_borders, border_side.bottom, border_collapsed_from.cell);
				case border_side.left:
					return new SideRTL (cell_borders, border_side.left, border_collapsed_from.cell);
				case border_side.right:
					return new SideRTL (cell_borders, border_side.right, border_collapsed_from.cell);
			}
			
			return new SideRTL (cell_borders, border_side.left, border_collapsed_from.cell);
		}

		/// <summary>
		/// Like the two-argument form, but top and bottom sides carry the column offset within a
		/// spanning cell. Left and right ignore it.
		/// </summary>
		SideRTL getCellBorderForRotatedCell (border_side required, ObjectWithAttributes cell_borders, int column_offset)
		{
			switch (required) 
			{
				case border_side.top:
					return new SideRTL (cell_borders, border_side.top, border_collapsed_from.cell, column_offset);
				case border_side.bottom:
					return new SideRTL (cell_borders, border_side.bottom, border_collapsed_from.cell, column_offset);
				case border_side.left:
					return new SideRTL (cell_borders, border_side.left, border_collapsed_from.cell);
				case border_side.right:
					return new SideRTL (cell_borders, border_side.right, border_collapsed_from.cell);
			}
			
			return new SideRTL (cell_borders, border_side.left, border_collapsed_from.cell);
		}

		/// <summary>
		/// Collects top-edge candidates and resolves them onto this cell alone, with no adjacent
		/// cell, so the winner keeps its full width. The body's top always competes. The table's
		/// and column's top compete only for the first body. The header's bottom and the row's top
		/// compete too, the row's only when its top padding is zero.
		/// </summary>
		void resolveTopBorder (FOTableCell cell, bool is_first_body, bool is_first_row, ObjectWithAttributes row_borders, ObjectWithAttributes cell_borders, ObjectWithAttributes header_borders, int colNum)
		{
			m_candidates.clear ();
			
			addSideIfNotNone_TopOrBottom (new SideRTL (_body_borders, border_side.top, border_collapsed_from.body));
			
			if (is_first_body == true)
			{
				// Table top competes only with zero table top padding, on the first row, and when
				// no rule below clears proceed.
				if (_table_borders.padding_top == 0)
				{
					bool proceed = true;

					//if the table has been split, and if this is the middle (or last) part, 
					//and if the table's border is not being repeated...
					if (_table.getHasBeenSplit () && !_table.getIsLeadingPart () && !_table.getRetainBeforeBorderOnSplit ())
					{
						proceed = false;
					}
					
					if (!(_body is FOTableHeader))
					{
						//Force the collapse of the table's top border with its header - which is 
						//the topmost integrated header or the (page-positional-specific) integrated headers.
						if (_table.getHeaderForBorderCollapse () != null)
						{
							proceed = false;
						}
					}
					
					if (_body is FOTableFooter)
					{
						proceed = false;
					}

					if (proceed)
					{
						//Add the table's top border to consideration (as a candidate for resolution) only if:
						//1. No header exists - and thus the table's own 'top' complies the table's overall 'before' border, and
						//2. This is the first row of this body.
						if (is_first_row)
						{
							addSideIfNotNone_TopOrBottom (new SideRTL (_table_borders, border_side.top, border_collapsed_from.table));
						}
					}
				}
				
				
				// For the first body, the column under this slot contributes its top border,
				// looked up by colNum.
				if (_columns != null)
				{
					FOTableColumn col = (FOTableColumn) _columns.getObject (colNum);
		         	
					if (col != null)
	               	{
		               	addSideIfNotNone_TopOrBottom (new SideRTL (col, border_side.top, border_collapsed_from.column));
	               	}
				}
			}
			
			if (header_borders != null)
			{
				// The header's bottom border is added tagged as a row source, so it ranks with
				// rows in the precedence tie-break.
				addSideIfNotNone_TopOrBottom (new SideRTL (header_borders, border_side.bottom, border_collapsed_from.row));
			}
			
			if (row_borders.padding_top == 0)
			{
				addSideIfNotNone_TopOrBottom (new SideRTL (row_borders, border_side.top, border_collapsed_from.row));
			}
			
			addSideIfNotNone_TopOrBottom (getCellBorderForRotatedCell (border_side.top, cell_borders));
			
			//Pass null as 3rd arg as cell above does not exist (this is about top border)
			resolveCell (cell, border_side.top, null, colNum);
		}

		/// <summary>
		/// Resolves the bottom edge of every slot of every cell in one row, treating it as the last
		/// row of the last body. max_rows 0 means no row below is consulted. Each cell's
		/// block-progression dimension is recalculated after each column because the border width
		/// changes it.
		/// </summary>
		public void resolveAfterBorderOnly (FOTableRow row, FOTableFooter footer, bool table_border_is_repeated, bool rtl)
		{
			if (row.empty ())
			{
				return;
			}
			
			foreach (FOTableCell cell in row)
			{
				for (int col_num = cell.getColumnNumberLowestZeroBased (); col_num <= cell.getColumnNumberHighestZeroBased () ;col_num ++)
				{
					resolveBottomBorder (cell, true, true, 0, col_num, row, cell, footer, 0, table_border_is_repeated);
					cell.recalculate_own_block_progression_dimension (_myrc);
				}
			}
		}

		/// <summary>
		/// Resolves the top edge of every slot of every cell in one row as the first row of the
		/// first body, recalculating each cell's block-progression dimension after each column.
		/// </summary>
		public void resolveBeforeBorderOnly (FOTableRow row, FOTableHeader header, bool table_border_is_repeated, bool rtl)
		{
			if (row.empty ())
			{
				return;
			}
			
			foreach (FOTableCell cell in row)
			{
				for (int col_num = cell.getColumnNumberLowestZeroBased (); col_num <= cell.getColumnNumberHighestZeroBased () ;col_num ++)
				{
					resolveTopBorder (cell, true, true, row, cell, header, col_num);
					cell.recalculate_own_block_progression_dimension (_myrc);
				}
			}
		}

		/// <summary>
		/// Collects bottom-edge candidates and resolves them against the cell below, so the width
		/// is shared. Body, table and column bottoms compete only on the body's last row. The
		/// table's bottom also needs the repeat flag, zero bottom padding, no footer or a footer
		/// body, and a body that is not a header.
		/// </summary>
		void resolveBottomBorder (FOTableCell cell, bool is_last_row_in_body, bool is_last_body, int row_num, int col_num, ObjectWithAttributes row_borders, ObjectWithAttributes cell_borders, ObjectWithAttributes footer_borders, int max_rows, bool table_border_is_repeated)
		{
			m_candidates.clear ();
			
			if (is_last_row_in_body)
			{
				addSideIfNotNone_TopOrBottom (new SideRTL (_body_borders, border_side.bottom, border_collapsed_from.body));
				
				if (is_last_body)
				{
					if (table_border_is_repeated && _table_borders.padding_bottom == 0)
					{
						//Add the table's bottom border to consideration (as a candidate for resolution) 
						//only if no footer exists - and thus the table's own 'bottom' subsumes the table's 
						//overall 'before' border.
						if (footer_borders == null || _body is FOTableFooter)
						{
							if (!(_body is FOTableHeader))
							{
								addSideIfNotNone_TopOrBottom (new SideRTL (_table_borders, border_side.bottom, border_collapsed_from.table));
							}
						}
					}
				}
				
				if (_columns != null && _columns.size () > 0)
				{
					FOTableColumn col = (FOTableColumn) _columns.getObject (col_num);
					
					if (col != null)
					{
						addSideIfNotNone_TopOrBottom (new SideRTL (col, border_side.bottom, border_collapsed_from.column));
					}
				}
			}
			
			
			if (row_borders.padding_bottom == 0)
			{
				addSideIfNotNone_TopOrBottom (new SideRTL (row_borders, border_side.bottom, border_collapsed_from.row));
			}
			
			// The cell's own bottom competes unless the cell was split and this is its leading
			// part without a retained after border.
			if (!cell.getHasBeenSplit ())
			{
				addSideIfNotNone_TopOrBottom (getCellBorderForRotatedCell (border_side.bottom, cell_borders));
			}
			else
			{
				if (!cell.getIsLeadingPart ())
				{
					addSideIfNotNone_TopOrBottom (getCellBorderForRotatedCell (border_side.bottom, cell_borders));
				}
				else
				{
					if (cell.getRetainAfterBorderOnSplit ())
					{
						addSideIfNotNone_TopOrBottom (getCellBorderForRotatedCell (border_side.bottom, cell_borders));
					}
				}
			}
			
			FOTableCell cell_below = null;
			
			// The row below and the cell in the same column below are consulted only while row_num
			// + 1 is inside max_rows. For a spanning lower cell, the offset is this column minus
			// its lowest column; for example, column 4 of a cell starting at 2 gives offset 2.
			if (row_num + 1 < max_rows)
			{
				FOTableRow row_below = (FOTableRow) _rows_by_row_number_map.getObject (row_num + 1);
				if (row_below != null)
				{
					addSideIfNotNone_TopOrBottom (new SideRTL (row_below, border_side.top, border_collapsed_from.row));
                    
					GenericMap cells_below = getGridCellsForRow (row_num + 1, false);
					if (cells_below != null)
					{
						cell_below = (FOTableCell) cells_below.getObject (col_num);
						if (cell_below != null)
						{
							int col_offset = col_num - cell_below.getColumnNumberLowestZeroBased ();
							addSideIfNotNone_TopOrBottom (getCellBorderForRotatedCell (border_side.top, cell_below, col_offset));
						}
					}
				}
			}
			
			resolveCell (cell, border_side.bottom, cell_below, col_num);
		}

		/// <summary>
		/// Same candidates as resolveBottomBorder, plus the upper body's bottom and the lower
		/// body's top, for the boundary where two bodies meet.
		/// </summary>
		void resolve_bottom_border_merging_two_parts (FOTableBody upper_body, FOTableBody lower_body, FOTableCell cell, bool is_last_row_in_body, bool is_last_body, int row_num, int col_num, ObjectWithAttributes row_borders, ObjectWithAttributes cell_borders, ObjectWithAttributes footer_borders, int max_rows, bool table_border_is_repeated, bool rtl)
		{
			m_candidates.clear ();

			if (upper_body != null)
			{
				addSideIfNotNone_TopOrBottom (new SideRTL (upper_body, border_side.bottom, border_collapsed_from.body));
			}
			if (lower_body != null)
			{
				addSideIfNotNone_TopOrBottom (new SideRTL (lower_body, border_side.top, border_collapsed_from.body));
			}
			if (is_last_row_in_body)
			{
				addSideIfNotNone_TopOrBottom (new SideRTL (_body_borders, border_side.bottom, border_collapsed_from.body));
				
				if (is_last_body)
				{
					if (table_border_is_repeated && _table_borders.padding_bottom == 0)
					{
						//Add the table's bottom border to consideration (as a candidate for resolution) 
						//only if no footer exists - and thus the table's own 'bottom' subsumes the table's 
						//overall 'before' border.
						if (footer_borders == null || _body is FOTableFooter)
						{
							if (!(_body is FOTableHeader))
							{
								addSideIfNotNone_TopOrBottom (new SideRTL (_table_borders, border_side.bottom, border_collapsed_from.table));
							}
						}
					}
				}
				
				if (_columns != null && _columns.size () > 0)
				{
					FOTableColumn col = (FOTableColumn) _columns.getObject (col_num);
					
					if (col != null)
					{
						addSideIfNotNone_TopOrBottom (new SideRTL (col, border_side.bottom, border_collapsed_from.column));
					}
				}
			}
			
			
			if (row_borders.padding_bottom == 0)
			{
				addSideIfNotNone_TopOrBottom (new SideRTL (row_borders, border_side.bottom, border_collapsed_from.row));
			}
			
			if (!cell.getHasBeenSplit ())
			{
				addSideIfNotNone_TopOrBottom (getCellBorderForRotatedCell (border_side.bottom, cell_borders));
			}
			else
			{
				if (!cell.getIsLeadingPart ())
				{
					addSideIfNotNone_LeftOrRight (getCellBorderForRotatedCell (border_side.bottom, cell_borders));
				}
				else
				{
					if (cell.getRetainAfterBorderOnSplit ())
					{
						addSideIfNotNone_TopOrBottom (getCellBorderForRotatedCell (border_side.bottom, cell_borders));
					}
				}
			}
			
			FOTableCell cell_below = null;
			
			if (row_num + 1 < max_rows)
			{
				FOTableRow row_below = (FOTableRow) _rows_by_row_number_map.getObject (row_num + 1);
				if (row_below != null)
				{
					addSideIfNotNone_TopOrBottom (new SideRTL (row_below, border_side.top, border_collapsed_from.row));
                    
					GenericMap cells_below = getGridCellsForRow (row_num + 1, false);
					if (cells_below != null)
					{
						cell_below = (FOTableCell) cells_below.getObject (col_num);
						if (cell_below != null)
						{
							int col_offset = col_num - cell_below.getColumnNumberLowestZeroBased ();
							addSideIfNotNone_TopOrBottom (getCellBorderForRotatedCell (border_side.top, cell_below, col_offset));
						}
					}
				}
			}
			
			resolveCell (cell, border_side.bottom, cell_below, col_num);
		}


		
		/// <summary>
		/// Drops null sides and sides whose style is none, so they never reach resolveCell.
		/// </summary>
		void addSideIfNotNone_TopOrBottom (SideRTL side)
		{
			if (side == null || side.getIsNone ())
			{
				return;
			}
            
			m_candidates.push_back (side);
		}

		/// <summary>
		/// Same filter as the top/bottom variant, applied to candidates for left and right edges.
		/// </summary>
		void addSideIfNotNone_LeftOrRight (SideRTL side)
		{
			if (side == null || side.getIsNone ())
			{
				return;
			}
            
			m_candidates.push_back (side);
		}
		
		/// <summary>
		/// Writes the winning border on the main cell and, if an adjacent cell is given, the
		/// opposite side of that cell. With an adjacent cell each gets half the width by integer
		/// division; for example, width 5 gives 2 on each. The main cell's offset is col_num minus
		/// its lowest column. The adjacent offset depends on the side: relative for top and bottom,
		/// 0 for left, and the adjacent cell's highest column for right.
		/// </summary>
		void setBorderOnTwoAdjacentCells (FOTableCell main_cell, FOTableCell adjacent_cell, SideRTL detail, border_side side, int width, int col_num)
		{
			//first halve the value of the main width

			if (adjacent_cell != null)
			{
				width = width / 2;
			}

			int offset;

			offset = col_num - main_cell.getColumnNumberLowestZeroBased ();
			
			setBorderOnOneCell (main_cell, detail, side, width, offset);
			
			if (adjacent_cell != null)
			{
				int offset2 = 0;
				switch (side)
				{
					case border_side.top:
						offset2 = col_num - adjacent_cell.getColumnNumberLowestZeroBased ();
						setBorderOnOneCell (adjacent_cell, detail, border_side.bottom, width, offset2);
						break;
					case border_side.left:
						offset2 = 0;
						setBorderOnOneCell (adjacent_cell, detail, border_side.right, width, offset2);
						break;
					case border_side.right:
					{
						offset2 = adjacent_cell.getColumnNumberHighestZeroBased ();
						setBorderOnOneCell (adjacent_cell, detail, border_side.left, width, offset2);
						break;
					}
					case border_side.bottom:
						offset2 = col_num - adjacent_cell.getColumnNumberLowestZeroBased ();
						
						setBorderOnOneCell (adjacent_cell, detail, border_side.top, width, offset2);
						break;
				}
			}
		}
		
		/// <summary>
		/// Forwards the chosen style, width and colour to the cell for the given side, at the given
		/// column offset. Any other side value writes nothing.
		/// </summary>
		void setBorderOnOneCell (FOTableCell cell, SideRTL detail, border_side side, int width, int offset)
		{
			switch (side)
			{
				case border_side.top:
					cell.setBorder (border_side.top, detail.style, width, detail.color, offset, true);
					break;
				case border_side.left:
					cell.setBorder (border_side.left, detail.style, width, detail.color, offset, true);
					break;
				case border_side.right:
					cell.setBorder (border_side.right, detail.style, width, detail.color, offset, true);
					break;
				case border_side.bottom:
					cell.setBorder (border_side.bottom, detail.style, width, detail.color, offset, true);
					break;
				
				default:
					{}
					break;
			}
		}
		
		/// <summary>
		/// Chooses one border from m_candidates and applies it. The first hidden candidate wins at
		/// once, with width 0. Otherwise the widest wins, then the higher style value, then
		/// _sourcePrecedence. Example: a row side 2 wide and cell and column sides 4 wide, both
		/// solid, leave the cell and column tied. Precedence picks the cell's border, and with an
		/// adjacent cell each cell gets 2.
		/// </summary>
		void resolveCell (FOTableCell cell, 
                          border_side side, 
                          FOTableCell adjacent_cell, //adjacent cell is the cell above or below our main cell - usually.
                          int col_num)
		{
			// A spanning cell can be its own neighbour in the grid. Clearing the adjacent cell
			// avoids writing to it twice and halving its width.
			if (object.ReferenceEquals (cell, adjacent_cell))
			{
				adjacent_cell = null;
			}
			
			int max_width_eligible_so_far = -1;
			_borders_having_same_max_width.clear ();

			border_style best_style_so_far = border_style.none;
			
			foreach (SideRTL o in m_candidates)
			{
				if (o.getIsNone ())
				{
					continue;
				}
				else if (o.getIsHidden ())
				{
					//the 'hidden' declaration overrides any other border and results in there being no border displayed.
					setBorderOnTwoAdjacentCells (cell, adjacent_cell, o, side, 0, col_num);
					return;
				}
				else
				{
					// A wider candidate resets the tie list. An equal width with a higher style
					// value also resets it. Only equal width with equal style is added. So every
					// entry shares best_style_so_far.
					if (_borders_having_same_max_width.Count == 0 || o.width_uncollapsed > max_width_eligible_so_far)
					{
						max_width_eligible_so_far = o.width_uncollapsed;
                        _borders_having_same_max_width.clear ();
                        _borders_having_same_max_width.push_back (o);
						best_style_so_far = o.style;
					}
					else if (o.width_uncollapsed == max_width_eligible_so_far)
					{
						if (o.style > best_style_so_far)
						{
							_borders_having_same_max_width.clear ();
							_borders_having_same_max_width.push_back (o);
							best_style_so_far = o.style;
						}
						else if (o.style == best_style_so_far)
						{
							_borders_having_same_max_width.push_back (o);
						}
					}
				}
			}

			
			//All borders are "none"
			if (_borders_having_same_max_width.Count == 0)
			{
				// When no visible candidate remains, a default side with width 0 is written, so
				// both cells end up with no border on this edge.
				SideRTL not2 = new SideRTL ();
				
				setBorderOnTwoAdjacentCells (cell, adjacent_cell, not2, side, 0, col_num);
				return;
			}
			
			if (_borders_having_same_max_width.Count == 1)
			{
				SideRTL x1 = (SideRTL) _borders_having_same_max_width [0];
				setBorderOnTwoAdjacentCells (cell, adjacent_cell, x1, side, x1.width_uncollapsed, col_num);
				return;
			}
			
			_bordersWithBestStyle.clear ();
			
			
			foreach (SideRTL x in _borders_having_same_max_width)
			{
				if (x.style == best_style_so_far)
				{
					_bordersWithBestStyle.push_back (x);
				}
			}
			
			//This can't happen
			if (_bordersWithBestStyle.Count == 0)
			{
				return;
			}
			
			if (_bordersWithBestStyle.Count == 1)
			{
				SideRTL x1 = (SideRTL) _bordersWithBestStyle [0];
				setBorderOnTwoAdjacentCells (cell, adjacent_cell, x1, side, x1.width_uncollapsed, col_num);
				return;
			}

			//rule FOUR
			{
				bool done = false;
				foreach (border_collapsed_from source in _sourcePrecedence)
				{
					foreach (SideRTL x in _borders_having_same_max_width)
					{
						if (x.from == source)
						{
							setBorderOnTwoAdjacentCells (cell, adjacent_cell, x, side, x.width_uncollapsed, col_num);
							done = true;
							break;
						}
					}
					
					if (done)
					{
						break;
					}
				}
			}
		}
		

		/// <summary>
		/// Rebuilds the row map with only two rows, 0 for the upper row and 1 for the lower, and
		/// places each upper and lower cell across its columns in those rows, ignoring rowspan. It
		/// returns the column count taken from the wider row; a value below 1 means there is
		/// nothing to lay out.
		/// </summary>
		int setupArraysFor2RowsOnly (FOTableRow header_last, FOTableRow body_first, UpperCellList upper_cells, LowerCellList lower_cells)
		{
			int max_cols = System.Math.Max (header_last.getHighestColumnNumberIncludingColspan (), body_first.getHighestColumnNumberIncludingColspan ());
			
			if (max_cols < 1)
			{
				return max_cols;
			}

			int max_rows_to_examine = 2;

			_rows_by_row_number_map = new GenericMap ();
			_rows_by_row_number_map.setObject (0, header_last);
			_rows_by_row_number_map.setObject (1, body_first);
			
			expand_grid (max_rows_to_examine, max_cols);

			foreach (FOTableCell upper in upper_cells)
			{
				int bef_col;
				int aft_col;
				
				{
					bef_col = upper.getColumnNumberLowestZeroBased ();
					aft_col = upper.getColumnNumberHighestZeroBased ();
					
					int first_row_of_cell = 0;
					for (int col = bef_col; col <= aft_col && col < max_cols; col ++)
					{
						GenericMap map_for_this_row = getGridCellsForRow (first_row_of_cell, true);
						if (map_for_this_row != null)
						{
							map_for_this_row.setObject (col, upper);
						}
					}
				}
			}
			
			foreach (FOTableCell lower in lower_cells)
			{
				int bef_col;
				int aft_col;
				
				{
					//
					// HORIZONTAL
					//
					bef_col = lower.getColumnNumberLowestZeroBased ();
					aft_col = lower.getColumnNumberHighestZeroBased ();
					
					int rowspan = lower.getRowspan ();
					int first_row_of_cell = 1;
					
					for (int col = bef_col; col <= aft_col && col < max_cols; col ++)
					{
						GenericMap map_for_this_row = getGridCellsForRow (first_row_of_cell, true);
						if (map_for_this_row != null)
						{

							map_for_this_row.setObject (col, lower);
						}
					}
				}
				
			}
			
			return max_cols;
		}

		

		/// <summary>
		/// Resolves the boundary between an upper row and the first body row. Each upper slot's
		/// bottom border competes with the lower row's and lower cell's top. The table bottom is
		/// never added, because the repeat flag passed is false and no footer is given.
		/// </summary>
		public void collapse (
			FOTableRow header_last, 
			FOTableRow body_first, 
			UpperCellList upper_cells, 
			LowerCellList lower_cells, 
			bool lower_is_last_body, 
			bool rtl)
		{
			int max_cols = setupArraysFor2RowsOnly (header_last, body_first, upper_cells, lower_cells);
			
			if (max_cols < 1)
			{
				return;
			}
			
			GenericMap cell_map_for_row = getGridCellsForRow (0, false);
			
			FOTableRow recent_row = (FOTableRow) _rows_by_row_number_map.getObject (0);
			
			ObjectWithAttributes row_borders = recent_row;
			
			for (int col_num = 0; col_num < max_cols; col_num ++)
			{
				FOTableCell cell = (FOTableCell) cell_map_for_row.getObject (col_num);
				
				if (cell != null)
				{
					ObjectWithAttributes cell_borders = cell;
					
					//
					// BOTTOM
					//
					bool is_last_row_in_body = false;
					
					// max_rows of 2 lets resolveBottomBorder look at row 1, which holds the lower
					// row's cells.
					resolveBottomBorder (cell, is_last_row_in_body, lower_is_last_body, 0, col_num, row_borders, cell_borders, null, 2, false);
				}
			}
		}

		/// <summary>
		/// Same boundary resolution as the two-row collapse, but each slot also weighs the upper
		/// body's bottom and the lower body's top borders.
		/// </summary>
		public void collapse_merging_two_parts (FOTableBody upper_body, FOTableBody lower_body, FOTableRow upper_body_last_row, FOTableRow lower_body_first_row, UpperCellList upper_cells, LowerCellList lower_cells, bool lower_is_last_body, bool rtl)
		{
			int max_cols = setupArraysFor2RowsOnly (upper_body_last_row, lower_body_first_row, upper_cells, lower_cells);
			
			if (max_cols < 1)
			{
				return;
			}
			
			GenericMap cell_map_for_row = getGridCellsForRow (0, false);
			
			//THE ROW BEING EXAMINED IN THIS RUN!!!
			FOTableRow recent_row = (FOTableRow) _rows_by_row_number_map.getObject (0);
			
			//THE ROW BEING EXAMINED IN THIS RUN!!!
			ObjectWithAttributes row_borders = recent_row;
			
			for (int col_num = 0; col_num < max_cols; col_num ++)
			{
				FOTableCell cell = (FOTableCell) cell_map_for_row.getObject (col_num);
				
				if (cell != null)
				{
					ObjectWithAttributes cell_borders = cell;
					
					//
					// BOTTOM
					//
					bool is_last_row_in_body = false;
					
					resolve_bottom_border_merging_two_parts (upper_body, lower_body, cell, is_last_row_in_body, lower_is_last_body, 0, col_num, row_borders, cell_borders, null, 2, false, rtl);
				}
			}
		}
		
		/// <summary>
		/// Resolves the left edge, which sits at the cell's highest column. Only when that column
		/// is the last one do the body's, table's and row's left borders compete, the latter two
		/// only with zero left padding. The slot's column left border, the cell's left border and
		/// the right border of the cell in col_num + 1 also compete. The winner is shared with that
		/// neighbour.
		/// </summary>
		public void resolveLeft (FOTableCell cell, 
			int row_num, 
			int col_num, 
			ObjectWithAttributes row_borders, 
			ObjectWithAttributes cell_borders, 
			int max_rows, 
			int max_cols, 
			GenericMap cell_map_for_row)
		{
			m_candidates.clear ();
			
			//resolveLeft
			if (cell.getColumnNumberHighestZeroBased () + 1 == max_cols)
			{
				{
					addSideIfNotNone_LeftOrRight (new SideRTL (_body_borders, border_side.left, border_collapsed_from.body));
				}
				
				if (_table_borders.padding_left == 0)
				{
					addSideIfNotNone_LeftOrRight (new SideRTL (_table_borders, border_side.left, border_collapsed_from.table));
				}
				
				if (row_borders.padding_left == 0)
				{
					addSideIfNotNone_LeftOrRight (new SideRTL (row_borders, border_side.left, border_collapsed_from.row));
				}
				
			}
			
			if (!GenericMap.empty (_columns))
			{
				FOTableColumn col = (FOTableColumn) _columns.getObject (col_num);
				if (col != null)
				{
					addSideIfNotNone_LeftOrRight (new SideRTL (col, border_side.left, border_collapsed_from.column));
				}
			}


			addSideIfNotNone_LeftOrRight (getCellBorderForRotatedCell (border_side.left, cell_borders));


			FOTableCell cell_to_left = null;
			
			if ((col_num + 1)  < max_cols)
			{
				cell_to_left = (FOTableCell) cell_map_for_row.getObject (col_num + 1);
				// The neighbour slot may belong to this same cell when it spans further; such a
				// slot is not treated as a separate cell.
				if (object.ReferenceEquals (cell, cell_to_left))
				{
					cell_to_left = null;
				}
				
				if (cell_to_left != null)
				{
					addSideIfNotNone_LeftOrRight (new SideRTL (cell_to_left, border_side.right, border_collapsed_from.cell));
				}
			}

			resolveCell (cell, border_side.left, cell_to_left, col_num);
		}

		/// <summary>
		/// Resolves the right edge onto this cell alone. The column's right border and the next
		/// column's left border always compete when columns exist. The body's, table's and row's
		/// right borders join only when the cell starts at column 0, the table's right edge; the
		/// latter two need zero right padding.
		/// </summary>
		public void resolveRightBorder (FOTableCell cell, 
			int row_num, 
			int col_num, 
			ObjectWithAttributes row_borders, 
			ObjectWithAttributes cell_borders, 
			int max_rows, 
			int max_cols, 
			FOTableRow row, 
			GenericMap cell_map_for_row)
		{
			m_candidates.clear ();
			
			if (!GenericMap.empty (_columns))
			{
				FOTableColumn col = (FOTableColumn) _columns.getObject (col_num);
				if (col != null)
				{
					addSideIfNotNone_LeftOrRight (new SideRTL (col, border_side.right, border_collapsed_from.column));
				}


				// Adds the left border of the column numbered one higher, which is the column on
				// this slot's other side in right-to-left order.
				col = (FOTableColumn) _columns.getObject (col_num + 1);
				if (col != null)
				{
					
					addSideIfNotNone_LeftOrRight (new SideRTL (col, border_side.left, border_collapsed_from.column));
				} 
			}

			
			if (cell.getColumnNumberLowestZeroBased () == 0)
			{
				{
					addSideIfNotNone_LeftOrRight (new SideRTL (_body_borders, border_side.right, border_collapsed_from.body));
				}
				
				if (_table_borders.padding_right == 0)
				{
					addSideIfNotNone_LeftOrRight (new SideRTL (_table_borders, border_side.right, border_collapsed_from.table));
				}
				
				if (row_borders.padding_right == 0)
				{
					addSideIfNotNone_LeftOrRight (new SideRTL (row_borders, border_side.right, border_collapsed_from.row));
				}
				
			}
			
			addSideIfNotNone_LeftOrRight (new SideRTL (cell_borders, border_side.right, border_collapsed_from.cell));

			resolveCell (cell, border_side.right, null, col_num);
		}
	}
}
