/*
 * Writes a table to PDF. For collapsed borders it first rebuilds each cell's neighbour links over
 * a row-by-column grid of header, body and footer rows. It then merges borders where two parts
 * meet, using a left-to-right or right-to-left resolver. Next it pushes the allocation transform,
 * writes the background, pushes the content transform and writes header, bodies and footer in
 * three passes: backgrounds only, normal, borders only. Finally it pops the content transform,
 * writes the table's own borders unless only backgrounds apply, and pops the allocation transform.
 */
using System;
using ibex4.utils.borderresolvers;
using ibex4.collections;
using ibex4.destinations.pdf.primitives;
using ibex4.exceptions;
using ibex4.formattingobjects.tables;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;
namespace ibex4.destinations.pdf.writers
{
	internal class PDFFOTableWriter : IDCollector ,IPDFWriter
	{
		public void  write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, object writee, bool add_objects, constants.epass_type pass_type)
		{
			if (writee == null)
			{
				return ;
			}
			RenderingContext rc = adapter.getRC();
			// Any non-null object that is not an FOTable makes this cast throw.
			FOTable table = (FOTable) writee;
			FOTableHeader header = null;
			FOTableFooter footer = null;
			
			// Header and footer are used only when they apply to this fragment of the table.
			// Otherwise they stay null and are left out of the grid, the merges and the passes.
			if (table.getDoesHeaderApplyToThisFragment())
			{
				header = table.getHeader();
			}
			if (table.getDoesFooterApplyToThisFragment())
			{
				footer = table.getFooter();
			}
			
			if (table.getBordersAreCollapsed())
			{
                // The links are rebuilt before any border merge; the direction decides at which
                // column of a cell the right-neighbour link is found.
                if (table.getRTL())
                    updateAdjacentCellPointersRTL(table, header, footer);
                else
				    updateAdjacentCellPointers(table, header, footer);

				// The header is merged against the first body, then the last body against the
				// footer, then each consecutive pair of bodies.
				mergeBorderOnHeader(rc, table, header);
				mergeBorderOnFooter(rc, table, footer);
				
				if (!table.empty())
				{
					FOTableBody previous_body = null;
					int ctr = 0;
					
					foreach (FOTableBody body in table)
					{
						if (previous_body != null)
						{
							bool body_is_last = false;
							
							// The flag marks the lower body of a pair when it is the last body.
							// With three bodies, the pairs are (0,1) with false and (1,2) with
							// true, since 2+1 equals the size 3.
							if ((ctr + 1) == table.size())
								body_is_last = true;
								
							merge_borders_on_two_parts(rc, table, previous_body, body, body_is_last, table.getRTL());
						}
						
						previous_body = body;
						
						ctr++;
					}
				}
			}
			// IDs are collected before the table's own transforms are pushed.
			collectIdsAndIndexKeys(adapter, stack, tstack, table, add_objects);
			
			tstack.push(TransformationHelper.makeAllocationTransform(tstack, table));
			// The background is drawn under the allocation transform only, before the content
			// transform goes on.
			adapter.writeBackground(stack, tstack, table, true, add_objects);
			
			tstack.push(TransformationHelper.makeContentTransform(tstack, table));
            {
					
			        {
				        int i;
				        // Pass 0 writes backgrounds only, pass 1 normal content and pass 2 borders
				        // only. Each pass writes header, then all bodies, then footer, so all
				        // backgrounds are written before any content, and content before any cell
				        // borders.
				        for (i = 0; i < 3; i++)
				        {
					        constants.epass_type e_push = constants.epass_type.normal;
                            switch (i)
                            {
                                case 0:
                                    e_push = constants.epass_type.table_backgrounds_only;
                                    break;
                                case 1:
                                    e_push = constants.epass_type.normal;
                                    break;
                                case 2:
                                    e_push = constants.epass_type.table_borders_only;
                                    break;
                            }
					        if (header != null)
						        WriterFactory.write(adapter, stack, tstack, header, add_objects, e_push);
							
					        // First and last body flags are set once, before any body is written,
					        // and they hold for the later passes; a single body gets both flags.
					        if (i == 0)
					        {
						        int number_of_bodies = table.size();
						        int body_ctr = 0;
						        foreach (FOTableBody body in table)
						        {
							        body.is_first_body = false;
							        body.is_last_body = false;
							
							        if (body_ctr == 0)
								        body.is_first_body = true;
							
							        if ((body_ctr + 1) == number_of_bodies)
								        body.is_last_body = true;
							
							        body_ctr++;
						        }
					        }
					
					        foreach (FOTableBody body in table)
						        WriterFactory.write(adapter, stack, tstack, body, add_objects, e_push);
					
					        if (footer != null)
						        WriterFactory.write(adapter, stack, tstack, footer, add_objects, e_push);
						
				        }
				        // Pops the content transform, so the table borders below are written under
				        // the allocation transform.
				        tstack.pop();
					
				        if (!BorderEval.getIsBackgroundOnly(stack, table))
				        {
					        adapter.writeBorders(stack, tstack, table, add_objects);
				        }
					
				        // Pops the allocation transform, leaving the stack as it was on entry.
				        tstack.pop();
			        }
            }
		}
		/// <summary>
		/// Merges the header's last row with the first body's first row; nothing happens without a
		/// header, with separate borders or with no bodies.
		/// </summary>
		private void  mergeBorderOnHeader(RenderingContext rc, FOTable table, FOTableHeader header)
		{
			if (header == null || table == null)
				return ;
			
			if (!table.getBordersAreCollapsed())
				return ;
			
			if (table.empty())
				return ;
			
			FOTableBody first_body = table.first();
			
			// With a single body, the first body is also the last, so the flag is set.
			bool body_is_last = (table.size() == 1);
			
			merge_borders_on_two_parts(rc, table, header, first_body, body_is_last, table.getRTL());
		}
		
		/// <summary>
		/// Builds a grid with one row for each row of header, bodies and footer, in that order, and
		/// as many columns as the widest row needs including spans. Each cell fills every slot it
		/// covers, with rows clipped at the grid's end. A second, row-major scan sets, for each
		/// column of a cell, the cell found rowspan rows below the cell's top row. It also sets the
		/// right neighbour where the slot just past the cell's highest column begins a new cell.
		/// </summary>
		private void  updateAdjacentCellPointers(FOTable table, FOTableHeader header, FOTableFooter footer)
		{
			GenericList all_rows = new GenericList();
			
			addRowsFromFragment(all_rows, header);
			
			foreach (FOTableBody body in table)
				addRowsFromFragment(all_rows, body);
			
			addRowsFromFragment(all_rows, footer);

            int maxNoOfCols = 0;
            foreach (FOTableRow r in all_rows)
            {
                maxNoOfCols = System.Math.Max(maxNoOfCols, r.getHighestColumnNumberIncludingColspan());
            }
            // With no rows or no columns it returns before resetting any cell flag or row number.
            if (maxNoOfCols < 1)
                return;

            FOTableCell[,] cell_arr = new FOTableCell[all_rows.size(), maxNoOfCols];
					
			int row_number = 0;
			
			int row_ctr;
			int col_ctr;
			foreach(FOTableRow r in all_rows)
			{
                // Row numbers count across header, bodies and footer together, not per part.
                r.row_number = row_number;
                int number_of_rows_bottom;
				foreach (FOTableCell c in r)
				{
					// The border-rendered flags are reset on every call, so state from an earlier
					// write does not carry over.
					c.top_border_rendered_already = false;
					c.left_border_rendered_already_across_n_rows = 0;
					
					int left = c.getColumnNumberLowestZeroBased();
					int right = c.getColumnNumberHighestZeroBased();
					int number_of_rows = c.getRowspan();

					for (number_of_rows_bottom = 0; number_of_rows_bottom < number_of_rows; number_of_rows_bottom++)
					{
						for (col_ctr = left; col_ctr <= right; col_ctr++)
						{
							// Rows past the grid's end are dropped, but columns are not checked,
							// so a cell's highest column must lie below maxNoOfCols.
							if ((row_number + number_of_rows_bottom) < all_rows.size())
								cell_arr[row_number + number_of_rows_bottom, col_ctr] = c;
						}
					}
					
					c.initialiseCellsBelow();
				}
				row_number++;
			}
			
			// Maps each cell to the columns already linked downward, so a cell spanning several
			// rows gets one downward link per column, made from its top row, which the row-major
			// scan reaches first.
			GenericMap cells_on_row_to_col_number = new GenericMap();

			for (row_ctr = 0; row_ctr < all_rows.size(); row_ctr++)
			{
				for (col_ctr = 0; col_ctr < maxNoOfCols; col_ctr++)
				{
					FOTableCell c = cell_arr[row_ctr, col_ctr];
					
					if (c != null)
					{
						bool this_entry_for_cell_already_exists = false;
						
						if (cells_on_row_to_col_number.Contains(c))
						{
							GenericList column_list = (GenericList) cells_on_row_to_col_number.getObject(c);
							
							if (column_list.contains(col_ctr))
							{
								this_entry_for_cell_already_exists = true;
							}
							else
							{
								column_list.push_back(col_ctr);
							}
						}
						else
						{
							GenericList column_list = new GenericList();
							column_list.push_back(col_ctr);
							cells_on_row_to_col_number.setObject(c, column_list);
						}
						
						if (! this_entry_for_cell_already_exists)
						{
							int number_of_rows = c.getRowspan();
							// Take a cell in row 0 over columns 1–2 with rowspan 2 in a four-row
							// grid. At slot (0,1) it links offset 0 to slot (2,1); at (0,2) it
							// links offset 1 to slot (2,2). It skips (1,1) and (1,2).
							int offset = col_ctr - c.getColumnNumberLowestZeroBased();

							// The cell below may be null when that slot is empty; nothing is set
							// when the span reaches the last row.
							if ((row_ctr + number_of_rows) < all_rows.size())
								c.setCellBelow(offset, cell_arr[row_ctr + number_of_rows, col_ctr]);
						}
						
						// This check runs once for each row the cell covers, at its highest
						// column.
						if (col_ctr == c.getColumnNumberHighestZeroBased() && (col_ctr + 1) < maxNoOfCols)
						{
							FOTableCell r = cell_arr[row_ctr, col_ctr + 1];
							
							if (r != null)
							{
								// Only a cell that starts in the next column is linked.
								if (c.getColumnNumberHighestZeroBased() + 1 == r.getColumnNumberLowestZeroBased())
									c.setCellOnRight(r);
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Appends the fragment's rows in order; header and footer are passed in as FOTableBody,
		/// and a null fragment adds nothing.
		/// </summary>
		private void  addRowsFromFragment(GenericList all_rows, FOTableBody fragment)
		{
			if (fragment == null)
				return ;
			
			foreach(FOTableRow r in fragment)
				all_rows.push_back(r);
		}
		
		/// <summary>
		/// Merges the last body's last row with the footer's first row, always passing true for the
		/// last-part flag. The early exits are the same as for the header.
		/// </summary>
		private void  mergeBorderOnFooter(RenderingContext rc, FOTable table, FOTableFooter footer)
		{
			if (footer == null || table == null)
				return ;
			
			if (!table.getBordersAreCollapsed())
				return ;
			
			if (table.empty())
				return ;
			
			FOTableBody last_body = table.last();
			bool rtl = table.getRTL();
			
			merge_borders_on_two_parts(rc, table, last_body, footer, true, rtl);
		}
		
		/// <summary>
		/// Returns without change when either part is missing, when the upper part has no list of
		/// cells ending in its last row or the lower part none starting in its first row, or when
		/// either edge row is missing. Otherwise a resolver built for the table and the lower part
		/// collapses the two edges, and rtl picks its class.
		/// </summary>
		private void  merge_borders_on_two_parts(RenderingContext rc, FOTable table, FOTableBody upper_body, FOTableBody lower_body, bool lower_is_last_body, bool rtl)
		{
			if (upper_body == null || lower_body == null)
				return ;
			
			UpperCellList upper_cells = upper_body.getCellsEndingInLastRow();
			LowerCellList lower_cells = lower_body.getCellsStartingInFirstRow();
			
			if (upper_cells == null || lower_cells == null)
				return ;
			
			FOTableRow upper_row = upper_body.getLastRow();
			FOTableRow lower_row = lower_body.getFirstRow();
			
			if (upper_row == null || lower_row == null)
				return ;
			
            if (rtl)
            {
                CollapsedBorderResolverRTL resolver = new CollapsedBorderResolverRTL(rc, table, lower_body);
                resolver.collapse_merging_two_parts(upper_body, lower_body, upper_row, lower_row, upper_cells, lower_cells, lower_is_last_body, rtl);
            }
            else
            {
                CollapsedBorderResolverLTR resolver = new CollapsedBorderResolverLTR(rc, table, lower_body);
                resolver.collapse_merging_two_parts(upper_body, lower_body, upper_row, lower_row, upper_cells, lower_cells, lower_is_last_body, rtl);
            }
            
		}
        /// <summary>
        /// Same grid and downward links as updateAdjacentCellPointers. The neighbour link instead
        /// starts from the cell's lowest column, and the slot just past the cell's highest column
        /// must hold a cell whose lowest column is that slot.
        /// </summary>
        private void updateAdjacentCellPointersRTL(FOTable table, FOTableHeader header, FOTableFooter footer)
        {
            GenericList all_rows = new GenericList();

            addRowsFromFragment(all_rows, header);

            foreach (FOTableBody body in table)
                addRowsFromFragment(all_rows, body);

            addRowsFromFragment(all_rows, footer);

            int maxNoOfCols = 0;
            foreach (FOTableRow r in all_rows)
            {
                maxNoOfCols = System.Math.Max(maxNoOfCols, r.getHighestColumnNumberIncludingColspan());
            }
            // With no rows or no columns, no cell is reset or linked.
            if (maxNoOfCols < 1)
                return;
            FOTableCell[,] cell_arr = new FOTableCell[all_rows.size(), maxNoOfCols];

            int row_number = 0;

            int row_ctr;
            int col_ctr;
            foreach (FOTableRow r in all_rows)
            {
                r.row_number = row_number;
                int number_of_rows_bottom;
                foreach (FOTableCell c in r)
                {
                    c.top_border_rendered_already = false;
                    c.left_border_rendered_already_across_n_rows = 0;

                    int left = c.getColumnNumberLowestZeroBased();
                    int right = c.getColumnNumberHighestZeroBased();
                    int number_of_rows = c.getRowspan();

                    for (number_of_rows_bottom = 0; number_of_rows_bottom < number_of_rows; number_of_rows_bottom++)
                    {
                        for (col_ctr = left; col_ctr <= right; col_ctr++)
                        {
                            if ((row_number + number_of_rows_bottom) < all_rows.size())
                                cell_arr[row_number + number_of_rows_bottom, col_ctr] = c;
                        }
                    }

                    c.initialiseCellsBelow();
                }
                row_number++;
            }

            GenericMap cells_on_row_to_col_number = new GenericMap();

            for (row_ctr = 0; row_ctr < all_rows.size(); row_ctr++)
            {
                for (col_ctr = 0; col_ctr < maxNoOfCols; col_ctr++)
                {
                    FOTableCell c = cell_arr[row_ctr, col_ctr];

                    if (c != null)
                    {
                        bool this_entry_for_cell_already_exists = false;

                        if (cells_on_row_to_col_number.Contains(c))
                        {
                            GenericList column_list = (GenericList)cells_on_row_to_col_number.getObject(c);

                            if (column_list.contains(col_ctr))
                            {
                                this_entry_for_cell_already_exists = true;
                            }
                            else
                            {
                                column_list.push_back(col_ctr);
                            }
                        }
                        else
                        {
                            GenericList column_list = new GenericList();
                            column_list.push_back(col_ctr);
                            cells_on_row_to_col_number.setObject(c, column_list);
                        }

                        if (!this_entry_for_cell_already_exists)
                        {
                            int number_of_rows = c.getRowspan();
                            int offset = col_ctr - c.getColumnNumberLowestZeroBased();

                            if ((row_ctr + number_of_rows) < all_rows.size())
                                c.setCellBelow(offset, cell_arr[row_ctr + number_of_rows, col_ctr]);
                        }

                        // For a one-column cell this is the same test as in the left-to-right
                        // variant; for a wider cell the same slot is examined, only earlier in the
                        // scan.
                        if (col_ctr == c.getColumnNumberLowestZeroBased() && (c.getColumnNumberHighestZeroBased() + 1) < maxNoOfCols)
                        {
                            FOTableCell r = cell_arr[row_ctr, c.getColumnNumberHighestZeroBased() + 1];

                            if (r != null)
                            {
                                if (c.getColumnNumberHighestZeroBased() + 1 == r.getColumnNumberLowestZeroBased())
                                    c.setCellOnRight(r);
                            }
                        }
                    }
                }
            }
        }
    }
}
