/*
 * Resolves collapsed table borders by choosing, for each edge of each cell, one border among those
 * of the table, body, row, column, neighbouring row and neighbouring cell, and writing it onto the
 * cell. init must run first, since it stores the rendering context and table and indexes the
 * columns. resolve visits header, bodies and footer in that order; resolveBody lays each one out
 * as a row-by-column grid and calls the four edge methods per cell. Each edge method fills the
 * shared _candidates slots, and resolveCell picks the winner by width, then style, then source.
 */
using xslfo;
using xslfo.collections;
using xslfo.constants;
using xslfo.formattingobjects;
using xslfo.logical;
using xslfo.renderer;
using xslfo.utils;
using torbera.logging;

namespace xslfo.utils.borderresolvers {
	internal class CollapsedBorderResolver : BorderResolver {
		public CollapsedBorderResolver() {
		}

		/// <summary>
		/// Borders tied for the greatest width and best style within a single resolveCell call;
		/// cleared at the start of each call.
		/// </summary>
		private GenericList _bordersHavingSameMaxWidth = new GenericList();
		/// <summary>
		/// Candidates for the one edge being resolved, indexed by the slot constants below; a null
		/// slot means that source offers nothing for this edge. Every edge method calls clear()
		/// first so slots from the previous edge cannot leak in.
		/// </summary>
		private BorderTraits[] _candidates = new BorderTraits[8];
		/// <summary>
		/// Filled from _bordersHavingSameMaxWidth after the width contest; only read inside
		/// resolveCell.
		/// </summary>
		private GenericList _bordersWithBestStyle = new GenericList();
		/// <summary>
		/// Columns keyed by zero-based column number, rebuilt by init; resolveBefore, resolveAfter,
		/// resolveStart and resolveEnd look up colNum and colNum + 1 here.
		/// </summary>
		private GenericMap _columns = new GenericMap();
		/// <summary>
		/// Slot indexes into _candidates. resolveCell scans the slots in this numeric order, so a
		/// hidden border in a lower slot wins before higher slots are looked at. MAX is the array
		/// length.
		/// </summary>
		private const int CELL = 0;
		private const int ROW = 1;
		private const int BODY = 2;
		private const int TABLE = 3;
		private const int ROW_BELOW = 4;
		private const int CELL_ADJACENT = 5;
		private const int COLUMN = 6;
		private const int COLUMN_NEXT = 7;
		private const int MAX = 8;
		/// <summary>
		/// Tie-break order used when several borders share the greatest width and style: the first
		/// source in this list with a tied border wins, so a cell beats a row, a row beats a
		/// column, and so on.
		/// </summary>
		private static eBorderSource[] _sourcePrecedence = {eBorderSource.cell, eBorderSource.row, eBorderSource.column, eBorderSource.body, eBorderSource.table};
		/// <summary>
		/// Captured in resolve so resolveBefore can tell whether the group it is handling is the
		/// header or footer.
		/// </summary>
		private FOTableHeader _header;
		private FOTableFooter _footer;
		/// <summary>
		/// Clears the column map even when table is null, so stale columns from an earlier table
		/// never survive. If two columns report the same zero-based number, the later one replaces
		/// the earlier one.
		/// </summary>
		public override void init(RenderingContext rc, FOTable table) {
			this._rc = rc;
			this._table = table;
			_columns.Clear();
			if (table != null) {
				GenericList cols = table.getColumns();
				if (cols != null) {
					int numCols = 0;
					foreach (FOTableColumn col in cols) {
						numCols = col.getCorrectColumnNumberZeroBased();
						_columns[numCols] = col;
					}
				}
			}
		}
		/// <summary>
		/// Resets all eight candidate slots; called at the start of every edge method.
		/// </summary>
		private void clear() {
			for (int i = 0; i < MAX; i++) {
				_candidates[i] = null;
			}
		}
		/// <summary>
		/// Needs init to have set _table and _rc. Traits are computed for the whole table first so
		/// every border read below is current. The first/last flags mark which group touches the
		/// table's outer before and after edges: with a header, two bodies and no footer, the
		/// header is first, body 0 is neither, and body 1 is last.
		/// </summary>
		public override void resolve() {
			GenericList bodies = _table.getBodies();
			_table.setResolving(true);
			_table.calculateTraitsRecursively(_rc, _table.traits_orientation);
			Traits tableBorders = _table.traits;
			tableBorders.setSource(eBorderSource.table);
			_header = _table.getHeader();
			_footer = _table.getFooter();
			int numBodies = 0;
			if (bodies != null) {
				numBodies = bodies.size();
			}
			if (_header != null) {
				bool first = true;
				bool last = false;
				// The header is also last only when there are no bodies and no footer to follow
				// it.
				if (numBodies == 0 && _footer == null) {
					last = true;
				}
				resolveBody(_header, tableBorders, first, last);
			}
			if (bodies != null) {
				int i = 0;
				bool first;
				bool last;
				foreach (FOTableBody body in bodies) {
					first = (i == 0);
					// A header occupies the top position, so no body counts as first.
					if (_header != null) {
						first = false;
					}
					last = (i + 1 == numBodies);
					// A footer occupies the bottom position, so no body counts as last.
					if (_footer != null) {
						last = false;
					}
					resolveBody(body, tableBorders, first, last);
					i++;
				}
			}
			if (_footer != null) {
				bool last = true;
				bool first = false;
				// With no header and no bodies, the footer is both first and last.
				if (numBodies == 0 && _header == null) {
					first = true;
				}
				resolveBody(_footer, tableBorders, first, last);
			}
			
			this._table.setBordersCollapsedToCells(true);
		}



		/// <summary>
		/// Translates a side given in the row's frame into the cell's own border property, using
		/// the cell's rotation relative to its row. For example, with the cell turned ninety, the
		/// row's before side is the cell's end border and the row's start side is its before
		/// border. setBorder applies the same mapping when writing the result back.
		/// </summary>
		private BorderTraits getCellBorderForRotatedCell(eBorder required, eReferenceOrientation cellRotationFromRow, Traits cellBorders) {
			switch (required) {
				case eBorder.before:
					switch (cellRotationFromRow) {
						case eReferenceOrientation.zero:
							return cellBorders.borderBefore;
						case eReferenceOrientation.ninety:
							return cellBorders.borderEnd;
						case eReferenceOrientation.one_eighty:
							return cellBorders.borderAfter;
						case eReferenceOrientation.two_seventy:
							return cellBorders.borderStart;
						default:
							return cellBorders.borderStart;
					}
				case eBorder.after:
					switch (cellRotationFromRow) {
						case eReferenceOrientation.zero:
							return cellBorders.borderAfter;
						case eReferenceOrientation.ninety:
							return cellBorders.borderStart;
						case eReferenceOrientation.one_eighty:
							return cellBorders.borderBefore;
						case eReferenceOrientation.two_seventy:
							return cellBorders.borderEnd;
						default:
							return cellBorders.borderEnd;
					}
				case eBorder.start:
					switch (cellRotationFromRow) {
						case eReferenceOrientation.zero:
							return cellBorders.borderStart;
						case eReferenceOrientation.ninety:
							return cellBorders.borderBefore;
						case eReferenceOrientation.one_eighty:
							return cellBorders.borderEnd;
						case eReferenceOrientation.two_seventy:
							return cellBorders.borderAfter;
						default:
							return cellBorders.borderEnd;
					}
				case eBorder.end:
					switch (cellRotationFromRow) {
						case eReferenceOrientation.zero:
							return cellBorders.borderEnd;
						case eReferenceOrientation.ninety:
							return cellBorders.borderAfter;
						case eReferenceOrientation.one_eighty:
							return cellBorders.borderStart;
						case eReferenceOrientation.two_seventy:
							return cellBorders.borderBefore;
						default:
							return cellBorders.borderEnd;
					}
				default:
					return cellBorders.borderStart;
			}
		}

		/// <summary>
		/// Gathers candidates for the top edge. The body's before border always competes; the
		/// table's and the column's only for the first group of the table. No neighbouring cell is
		/// passed to resolveCell, so the winner goes onto this cell at full width; edges shared
		/// with a cell above are set by that cell's resolveAfter instead.
		/// </summary>
		private void resolveBefore(
			FOTableBody body,
			FOTableCell cell,
			bool isFirstBody,
			bool isFirstRow,
			Traits tableBorders,
			Traits bodyBorders,
			Traits rowBorders,
			Traits cellBorders,
			int colNum,
			eReferenceOrientation cellRotationFromRow) {
			this.clear();
			this._candidates[BODY] = bodyBorders.borderBefore;
			bool use = false;
			if (isFirstBody) {
				// The table border joins only when the table has no before padding, and only for
				// the first row.
				if (tableBorders.padding_before == 0) {
					use = true;
					// A table that was split and is not the leading part drops its before border
					// unless retainBeforeBorderOnSplit keeps it.
					if (this._table.hasBeenSplit() && !this._table.isLeadingPart() && !this._table.retainBeforeBorderOnSplit()) {
						use = false;
					}
					if (use) {
						if (isFirstRow) {
							this._candidates[TABLE] = tableBorders.borderBefore;
						}
					}
				}
				if (this._columns != null) {
					FOTableColumn col = (FOTableColumn) this._columns.getObject(colNum);
					if (col != null) {
						BorderTraits colBorder = col.traits.borderBefore;
						// This marks the column's own BorderTraits object with the column source,
						// so the precedence tie-break in resolveCell ranks it as a column.
						colBorder.source = eBorderSource.column;
						this._candidates[COLUMN_NEXT] = colBorder;
					}
				}
			}
			if (rowBorders.padding_before == 0) {
				this._candidates[ROW] = rowBorders.borderBefore;
			}
			// The cell contributes its border in the row's frame, so a rotated cell offers
			// whichever of its sides faces upward.
			BorderTraits required = getCellBorderForRotatedCell(eBorder.before, cellRotationFromRow, cellBorders);
			this._candidates[CELL] = required;
			
			if (body != this._header && body != this._footer) {
				if (isFirstBody && this._header != null) {
					FORowCollection prevRows = this._header.getRows();
					if (prevRows != null && prevRows.size() > 0) {
						prevRows.last();
					}
				}
			}
			this.resolveCell(cell, eBorder.before, null, colNum);
			if (cell.traits.borderBefore.source != eBorderSource.collapse) {
				cell.traits.borderBefore.width = 0;
			}
		}
		/// <summary>
		/// Gathers candidates for the bottom edge. Body, table and column borders join only on the
		/// last row, the table's only for the last group and zero after padding. When a row follows
		/// inside this group, that row's before border and the before border of the cell below
		/// compete too, and the cell below is passed to resolveCell so both cells share the width.
		/// </summary>
		private void resolveAfter(
			FOTableCell cell,
			bool isLastRow,
			bool isLastBody,
			int rowNum,
			int colNum,
			Traits tableBorders,
			Traits bodyBorders,
			Traits rowBorders,
			Traits cellBorders,
			int maxRows,
			FOTableCell[][] grid,
			FOTableRow[] rowGrid,
			eReferenceOrientation cellRotationFromRow) {
			this.clear();
			if (isLastRow) {
				this._candidates[BODY] = bodyBorders.borderAfter;
				if (isLastBody && tableBorders.padding_after == 0) {
					this._candidates[TABLE] = tableBorders.borderAfter;
				}
				if (this._columns != null && this._columns.size() > 0) {
					FOTableColumn col = (FOTableColumn) this._columns.getObject(colNum);
					if (col != null) {
						BorderTraits colBorder = col.traits.borderAfter;
						colBorder.source = eBorderSource.column;
						this._candidates[COLUMN] = colBorder;
					}
				}
			}
			if (rowBorders.padding_after == 0) {
				this._candidates[ROW] = rowBorders.borderAfter;
			}
			
			// A split cell's leading part puts no after border of its own into the contest.
			if (!(cell.hasBeenSplit() && cell.isLeadingPart())) {
				BorderTraits required = getCellBorderForRotatedCell(eBorder.after, cellRotationFromRow, cellBorders);
				this._candidates[CELL] = required;
			}
			FOTableCell adjacentCell = null;
			// Only rows of the same group are checked, so the last row of a body never meets the
			// next group's borders here.
			if (rowNum + 1 < maxRows) {
				FOTableRow rowBelow = rowGrid[rowNum + 1];
				if (rowBelow != null) {
					BorderTraits rowBelowBefore = rowBelow.traits.borderBefore;
					this._candidates[ROW_BELOW] = rowBelowBefore;
					
					// For a cell spanning several rows, the grid slot below can hold the same
					// cell; resolveCell then drops it as a neighbour and gives the full width to
					// the one cell.
					adjacentCell = grid[rowNum + 1][colNum];
					if (adjacentCell != null) {
						// The cell below is rotated relative to its own row, not to this cell's
						// row.
						eReferenceOrientation rotationFromRowBelow = OrientationHelper.rotation(rowBelow, adjacentCell);
						if (adjacentCell != null) {
							BorderTraits cellBelowBefore = getCellBorderForRotatedCell(eBorder.before, rotationFromRowBelow, adjacentCell.traits);
							this._candidates[CELL_ADJACENT] = cellBelowBefore;
						}
					}
				}
			}
			this.resolveCell(cell, eBorder.after, adjacentCell, colNum);
			if (cell.traits.borderAfter.source != eBorderSource.collapse) {
				cell.traits.borderAfter.width = 0;
			}
		}

		/// <summary>
		/// Called by resolveBody only for column 0, so it always handles the table's outer start
		/// edge. Interior start edges are written by the left neighbour's resolveEnd, which sets
		/// this cell's start side through the shared-edge path in setBorder.
		/// </summary>
		public void resolveStart(
			FOTableCell cell,
			int rowNum,
			int colNum,
			
			Traits tableBorders,
			Traits bodyBorders,
			Traits rowBorders,
			Traits cellBorders,
			int maxRows,
			FOTableCell[][] grid,
			FOTableRow[] rowGrid,
			eReferenceOrientation cellRotationFromRow) {
			this.clear();
			this._candidates[BODY] = bodyBorders.borderStart;
			// Table and row start borders join only when the matching start padding is zero.
			if (tableBorders.padding_start == 0) {
				this._candidates[TABLE] = tableBorders.borderStart;
			}
			if (rowBorders.padding_start == 0) {
				this._candidates[ROW] = rowBorders.borderStart;
			}
			if (this._columns != null && this._columns.size() > 0) {
				FOTableColumn col = (FOTableColumn) this._columns.getObject(colNum);
				if (col != null) {
					BorderTraits colBorder = col.traits.borderStart;
					colBorder.source = eBorderSource.column;
					this._candidates[COLUMN] = colBorder;
				}
			}
			
			BorderTraits required = getCellBorderForRotatedCell(eBorder.start, cellRotationFromRow, cellBorders);
			this._candidates[CELL] = required;
			
			this.resolveCell(cell, eBorder.start, null, colNum);
			if (cell.traits.borderStart.source != eBorderSource.collapse) {
				cell.traits.borderStart.width = 0;
			}
		}
		/// <summary>
		/// Gathers candidates for the right edge. The column's end border and the next column's
		/// start border both lie on this line, so both compete. Body, table and row end borders
		/// join only at the last grid column, for example colNum 2 when maxCols is 3. The cell to
		/// the right is passed to resolveCell so its start side gets half the width.
		/// </summary>
		public void resolveEnd(
			FOTableCell cell,
			int rowNum,
			int colNum,
			
			Traits tableBorders,
			Traits bodyBorders,
			Traits rowBorders,
			Traits cellBorders,
			int maxRows,
			int maxCols,
			FOTableCell[][] grid,
			FOTableRow[] rowGrid,
			eReferenceOrientation cellRotationFromRow,
			FOTableRow row) {
			this.clear();
			if (this._columns != null && this._columns.size() > 0) {
				FOTableColumn col = (FOTableColumn) this._columns.getObject(colNum);
				if (col != null) {
					BorderTraits colBorder = col.traits.borderEnd;
					colBorder.source = eBorderSource.column;
					this._candidates[COLUMN] = colBorder;
				}
				// Looks up the column to the right, which shares this edge with the current
				// column.
				col = (FOTableColumn) this._columns.getObject(colNum + 1);
				if (col != null) {
					BorderTraits colBorder = col.traits.borderStart;
					colBorder.source = eBorderSource.column;
					this._candidates[COLUMN_NEXT] = colBorder;
				}
			}
			
			if (colNum + 1 == maxCols) {
				this._candidates[BODY] = bodyBorders.borderEnd;
				if (tableBorders.padding_end == 0) {
					this._candidates[TABLE] = tableBorders.borderEnd;
				}
				if (rowBorders.padding_end == 0) {
					this._candidates[ROW] = rowBorders.borderEnd;
				}
			}
			
			BorderTraits required = getCellBorderForRotatedCell(eBorder.end, cellRotationFromRow, cellBorders);
			this._candidates[CELL] = required;
			
			FOTableCell adjacentCell = null;
			if (colNum + 1 < maxCols) {
				// For a cell spanning several columns, this slot can hold the same cell;
				// resolveCell then treats the edge as not shared.
				adjacentCell = grid[rowNum][colNum + 1];
			}
			if (adjacentCell != null) {
				// The neighbour's rotation is taken relative to this row because both cells sit in
				// it.
				eReferenceOrientation rotationFromRow = OrientationHelper.rotation(row, adjacentCell);
				required = getCellBorderForRotatedCell(eBorder.start, rotationFromRow, adjacentCell.traits);
				this._candidates[CELL_ADJACENT] = required;
			}
			this.resolveCell(cell, eBorder.end, adjacentCell, colNum);
			if (cell.traits.borderEnd.source != eBorderSource.collapse) {
				cell.traits.borderEnd.width = 0;
			}
		}
		
		/// <summary>
		/// Lays out one header, body or footer and resolves borders for the rows that need it. A
		/// body with no rows returns at once. The ResolverRecord holds the first and last row ids
		/// seen at the last run and is compared with the current ones to limit work: no record
		/// means every row; same range with a trailing split part means the first row only; the end
		/// id grown past the record, e.g. 10..14 becoming 10..17, means rows with id 14 and up,
		/// since row 14 now meets a new row below.
		/// </summary>
		private void resolveBody(FOTableBody body, Traits tableBorders, bool isFirstBody, bool isLastBody) {
			if (body == null) {
				return;
			}
			FORowCollection rows = body.getRows();
			if (rows == null || rows.size() == 0) {
				return;
			}
			bool recalcAll = false;
			bool recalcFirst = false;
			bool recalcLast = false;
			bool recalcDowngraded = false;
			long recalcDowngradedFirst = 0;
			ResolverRecord record = body.getResolverRecord();
			long firstRowId = body.getFirstRowId();
			long lastRowId = body.getLastRowId();
			
			if (record == null) {
				recalcAll = true;
			} else if (record.start == firstRowId && record.end == lastRowId) {
				if (firstRowId == lastRowId) {
					recalcAll = true;
				} else if (body.hasBeenSplit() && body.isTrailingPart()) {
					recalcFirst = true;
				} else if (body.hasBeenSplit() && body.isLeadingPart()) {
					recalcLast = true;
				} else {
					// Same first and last rows and no split: the borders from the last run still
					// stand.
					return; // no changes needed
				}
			} else if (record.start != firstRowId && record.end == lastRowId) {
				recalcFirst = true;
			} else if (record.start == firstRowId && record.end < lastRowId) {
				recalcDowngraded = true;
				recalcDowngradedFirst = record.end;
			} else if (record.start != firstRowId && record.end != lastRowId) {
				recalcAll = true;
			} else if (record.start == firstRowId && record.end > lastRowId) {
				recalcLast = true;
			} else {
				// The remaining combination, start equal and end equal, was already handled above,
				// so this branch only logs and recalculates everything.
				Logger.getLogger().info("unexpected case in calculating borders to collapse");
				recalcAll = true;
			}
			if (record == null) {
				record = body.makeResolutionRecord();
			}
			// The record is updated before the work so the next call compares against this layout.
			record.start = firstRowId;
			record.end = lastRowId;
			body.setBordersCollapsedToCells(true);
			
			int highestColumn = this._table.getHighestColumnNumber();
			int maxRows = rows.size();
			FOTableRow[] rowGrid = new FOTableRow[maxRows];
			// One grid row per table row and one slot per column up to getHighestColumnNumber.
			// Each cell is stored in every slot it covers: a cell in row 0 spanning columns 1 to 2
			// with rowspan 2 fills grid[0][1], grid[0][2], grid[1][1] and grid[1][2]. Spans past
			// the grid are clipped, and uncovered slots stay null.
			FOTableCell[][] grid = new FOTableCell[maxRows][];
			for (int i = 0; i < maxRows; i++) {
				grid[i] = new FOTableCell[highestColumn];
			}
			FORowCollectionNode rowNode = rows.start();
			int rowNum = 0;
			while (rowNode != null && rowNode.ptr != null) {
				// rowGrid keeps the row object at the same index as its grid row, so resolveAfter
				// can reach the row below.
				rowGrid[rowNum] = (FOTableRow) rowNode.ptr;
				foreach (FOTableCell cell in rowNode.ptr.getCells()) {
					int lowColNum = cell.getColumnNumberLowestZeroBased();
					int highColNum = cell.getColumnNumberHighestZeroBased();
					int endDown = rowNum + cell.getRowspan();
					for (int down = rowNum; down < endDown && down < maxRows; down++) {
						for (int across = lowColNum; across <= highColNum && across < highestColumn; across++) {
							grid[down][across] = cell;
						}
					}
				}
				rowNode = rowNode.next;
				rowNum++;
			}
			Traits bodyBorders = body.traits;
			bodyBorders.setSource(eBorderSource.body);
			for (rowNum = 0; rowNum < maxRows; rowNum++) {
				FOTableRow row = rowGrid[rowNum];
				bool isLastRow = rowNum + 1 == maxRows;
				bool isFirstRow = rowNum == 0;
				bool processRow = false;
				if (recalcAll) {
					processRow = true;
				} else if (isFirstRow && recalcFirst) {
					processRow = true;
				} else if (isLastRow && recalcLast) {
					processRow = true;
				} else if (recalcDowngraded && row.getRowId() >= recalcDowngradedFirst) {
					processRow = true;
				}
				if (processRow) {
					row.setBordersCollapsedToCells(true);
					Traits rowBorders = row.traits;
					rowBorders.setSource(eBorderSource.row);
					bool recalcOwn = false;
					for (int colNum = 0; colNum < highestColumn; colNum++) {
						FOTableCell cell = grid[rowNum][colNum];
						if (cell != null) {
							eReferenceOrientation cellRotationFromRow = OrientationHelper.rotation(row, cell);
							Traits cellBorders = cell.traits;
							cellBorders.setSource(eBorderSource.cell);
							
							// The top edge is resolved only on the first row or where no cell lies
							// above; otherwise the cell above has already written this edge as its
							// after side. A cell spanning down from the row above also occupies
							// the slot above, so its lower rows skip this step.
							bool checkUp = false;
							bool isFirstRowOrRowIsTrailingPart = false;
							if (rowNum == 0) {
								isFirstRowOrRowIsTrailingPart = true;
								checkUp = true;
							} else if (grid[rowNum - 1][colNum] == null) {
								checkUp = true;
							}
							if (checkUp) {
								this.resolveBefore(
									body,
									cell,
									isFirstBody,
									isFirstRowOrRowIsTrailingPart,
									tableBorders,
									bodyBorders,
									rowBorders,
									cellBorders,
									colNum,
									cellRotationFromRow
									);
							}
							// Keeps the after width from before resolution; if resolution makes it
							// wider, the row's size is recalculated once all columns are done.
							int borderBeforeWidth = cell.traits.borderAfter.width;
							this.resolveAfter(
								cell,
								isLastRow,
								isLastBody,
								rowNum,
								colNum,
								tableBorders,
								bodyBorders,
								rowBorders,
								cellBorders,
								maxRows,
								grid,
								rowGrid,
								cellRotationFromRow
								);
							int borderAfterWidth = cell.traits.borderAfter.width;
							if (borderAfterWidth > borderBeforeWidth) {
								recalcOwn = true;
							}
							// Only column 0 resolves its start edge; every other start edge is the
							// end edge of the cell to its left.
							if (colNum == 0) {
								this.resolveStart(
									cell,
									rowNum,
									colNum,
									tableBorders,
									bodyBorders,
									rowBorders,
									cellBorders,
									maxRows,
									grid,
									rowGrid,
									cellRotationFromRow);
							}
							this.resolveEnd(
								cell,
								rowNum,
								colNum,
								tableBorders,
								bodyBorders,
								rowBorders,
								cellBorders,
								maxRows,
								highestColumn,
								grid,
								rowGrid,
								cellRotationFromRow,
								row);
						}
					}
					// Called once per row after every column, because any widened after border can
					// change the row's size.
					if (recalcOwn) {
						row.recalcOwnBPD(this._rc);
					}
				}
			}
		}
		
		/// <summary>
		/// Writes the winning border onto a shared edge. With a neighbour, the width is halved by
		/// integer division and each cell gets its side: width 3 gives 1 to this cell's after side
		/// and 1 to the cell below's before side. Without a neighbour this cell gets the full
		/// width.
		/// </summary>
		private void setBorder(FOTableCell cell, FOTableCell other, BorderTraits detail, eBorder side, int width, int colNum) {
			if (other != null) {
				width = width / 2;
			}
			this.setBorder(cell, detail, side, width, colNum);
			if (other != null) {
				switch (side) {
					case eBorder.end:
						this.setBorder(other, detail, eBorder.start, width, colNum);
						break;
					case eBorder.start:
						this.setBorder(other, detail, eBorder.end, width, colNum);
						break;
					case eBorder.before:
						this.setBorder(other, detail, eBorder.after, width, colNum);
						break;
					case eBorder.after:
						this.setBorder(other, detail, eBorder.before, width, colNum);
						break;
				}
			}
		}
		
		/// <summary>
		/// Writes one border onto a cell side given in the row's frame. The cell's rotation is
		/// taken relative to its parent's orientation, zero when there is no parent, and the side
		/// is mapped to the cell's own property, e.g. ninety maps start to borderBefore. The traits
		/// are copied from detail, then width overrides the copied width and is also passed to
		/// cell.setBorder with the column number.
		/// </summary>
		private void setBorder(FOTableCell cell, BorderTraits detail, eBorder side, int width, int colNum) {
			eReferenceOrientation row = eReferenceOrientation.zero;
			ObjectWithAttributes parent = (ObjectWithAttributes) cell.getParent();
			if (parent != null) {
				row = parent.traits_orientation;
			}
			eReferenceOrientation rotation = OrientationHelper.rotation(row, cell.traits_orientation);
			switch (rotation) {
				case eReferenceOrientation.zero:
					switch (side) {
						case eBorder.before:
							cell.traits.borderBefore.assignFrom(detail);
							cell.traits.borderBefore.width = width;
							cell.setBorder(eBorder.before, detail.style, width, detail.color, colNum);
							break;
						case eBorder.start:
							cell.traits.borderStart.assignFrom(detail);
							cell.traits.borderStart.width = width;
							cell.setBorder(eBorder.start, detail.style, width, detail.color, colNum);
							break;
						case eBorder.end:
							cell.traits.borderEnd.assignFrom(detail);
							cell.traits.borderEnd.width = width;
							cell.setBorder(eBorder.end, detail.style, width, detail.color, colNum);
							break;
						case eBorder.after:
							cell.traits.borderAfter.assignFrom(detail);
							cell.traits.borderAfter.width = width;
							cell.setBorder(eBorder.after, detail.style, width, detail.color, colNum);
							break;
					}
					break;
				case eReferenceOrientation.ninety:
					switch (side) {
						case eBorder.start:
							cell.traits.borderBefore.assignFrom(detail);
							cell.traits.borderBefore.width = width;
							cell.setBorder(eBorder.before, detail.style, width, detail.color, colNum);
							break;
						case eBorder.after:
							cell.traits.borderStart.assignFrom(detail);
							cell.traits.borderStart.width = width;
							cell.setBorder(eBorder.start, detail.style, width, detail.color, colNum);
							break;
						case eBorder.before:
							cell.traits.borderEnd.assignFrom(detail);
							cell.traits.borderEnd.width = width;
							cell.setBorder(eBorder.end, detail.style, width, detail.color, colNum);
							break;
						case eBorder.end:
							cell.traits.borderAfter.assignFrom(detail);
							cell.traits.borderAfter.width = width;
							cell.setBorder(eBorder.after, detail.style, width, detail.color, colNum);
							break;
					}
					break;
				case eReferenceOrientation.one_eighty:
					switch (side) {
						case eBorder.after:
							cell.traits.borderBefore.assignFrom(detail);
							cell.traits.borderBefore.width = width;
							cell.setBorder(eBorder.before, detail.style, width, detail.color, colNum);
							break;
						case eBorder.end:
							cell.traits.borderStart.assignFrom(detail);
							cell.traits.borderStart.width = width;
							cell.setBorder(eBorder.start, detail.style, width, detail.color, colNum);
							break;
						case eBorder.start:
							cell.traits.borderEnd.assignFrom(detail);
							cell.traits.borderEnd.width = width;
							cell.setBorder(eBorder.end, detail.style, width, detail.color, colNum);
							break;
						case eBorder.before:
							cell.traits.borderAfter.assignFrom(detail);
							cell.traits.borderAfter.width = width;
							cell.setBorder(eBorder.after, detail.style, width, detail.color, colNum);
							break;
					}
					break;
				case eReferenceOrientation.two_seventy:
					switch (side) {
						case eBorder.end:
							cell.traits.borderBefore.assignFrom(detail);
							cell.traits.borderBefore.width = width;
							cell.setBorder(eBorder.before, detail.style, width, detail.color, colNum);
							break;
						case eBorder.before:
							cell.traits.borderStart.assignFrom(detail);
							cell.traits.borderStart.width = width;
							cell.setBorder(eBorder.start, detail.style, width, detail.color, colNum);
							break;
						case eBorder.after:
							cell.traits.borderEnd.assignFrom(detail);
							cell.traits.borderEnd.width = width;
							cell.setBorder(eBorder.end, detail.style, width, detail.color, colNum);
							break;
						case eBorder.start:
							cell.traits.borderAfter.assignFrom(detail);
							cell.traits.borderAfter.width = width;
							cell.setBorder(eBorder.after, detail.style, width, detail.color, colNum);
							break;
					}
					break;
			}
		}
		
		/// <summary>
		/// Chooses one border among the filled candidate slots and writes it through setBorder. A
		/// hidden border in any slot wins at once with width 0. Otherwise the widest border wins;
		/// among equal widths the greater style enum value wins; remaining ties go by
		/// _sourcePrecedence. Example: widths 2, 3 and 3 with equal style leave two tied borders,
		/// and if one comes from a row and one from the table, the row's is written.
		/// </summary>
		private void resolveCell(FOTableCell cell, eBorder side, FOTableCell other, int colNum) {
			// A spanning cell can be its own neighbour in the grid; dropping it keeps the full
			// width on the one cell instead of halving it.
			if (object.ReferenceEquals(cell, other)) {
				other = null;
			}
			int maxWidth = -1;
			this._bordersHavingSameMaxWidth.Clear();
			eBorderStyle maxStyle = eBorderStyle.NONE;
			// Built in slot order CELL, ROW, BODY, TABLE, ROW_BELOW, CELL_ADJACENT, COLUMN,
			// COLUMN_NEXT, which decides which hidden border is met first.
			GenericList candidates = new GenericList();
			for (int i = 0; i < this._candidates.Length; i++) {
				if (this._candidates[i] != null) {
					candidates.push_back(this._candidates[i]);
				}
			}
			foreach (BorderTraits detail in candidates) {
				if (detail != null && ! detail.isNone()) {
					if (detail.isHidden()) {
						setBorder(cell, other, detail, side, 0, colNum);
						return;
					}
					if (this._bordersHavingSameMaxWidth.Count == 0 || detail.uncollapsedWidth > maxWidth) {
						maxWidth = detail.uncollapsedWidth;
						this._bordersHavingSameMaxWidth.Clear();
						this._bordersHavingSameMaxWidth.Add(detail);
						maxStyle = detail.uncollapsedStyle;
					} else if (detail.uncollapsedWidth == maxWidth) {
						if (detail.uncollapsedStyle > maxStyle) {
							this._bordersHavingSameMaxWidth.Clear();
							this._bordersHavingSameMaxWidth.Add(detail);
							maxStyle = detail.uncollapsedStyle;
						} else if (detail.uncollapsedStyle == maxStyle) {
							this._bordersHavingSameMaxWidth.Add(detail);
						}
					}
				}
			}
			if (this._bordersHavingSameMaxWidth.Count == 0) {
				BorderTraits none = new BorderTraits();
				// With no contender, a default border of width 0 is written; the count is still 0,
				// so the later empty-style check returns.
				setBorder(cell, other, none, side, 0, colNum);
			}
			if (this._bordersHavingSameMaxWidth.Count == 1) {
				BorderTraits chosen = (BorderTraits) this._bordersHavingSameMaxWidth[0];
				setBorder(cell, other, chosen, side, chosen.uncollapsedWidth, colNum);
				return;
			}
			this._bordersWithBestStyle.Clear();
			foreach (BorderTraits detail in this._bordersHavingSameMaxWidth) {
				if (detail.uncollapsedStyle == maxStyle) {
					this._bordersWithBestStyle.Add(detail);
				}
			}
			if (this._bordersWithBestStyle.Count == 0) {
				return;
			}
			if (this._bordersWithBestStyle.Count == 1) {
				BorderTraits chosen = (BorderTraits) this._bordersWithBestStyle[0];
				setBorder(cell, other, chosen, side, chosen.uncollapsedWidth, colNum);
				return;
			}
			// If no tied border's source appears in the precedence list, nothing is written and
			// the edge keeps its earlier value.
			foreach (eBorderSource precedent in _sourcePrecedence) {
				foreach (BorderTraits detail in this._bordersHavingSameMaxWidth) {
					if (detail.source == precedent) {
						setBorder(cell, other, detail, side, detail.uncollapsedWidth, colNum);
						return;
					}
				}
			}
		}
	}
}
