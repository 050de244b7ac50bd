using System;
using System.Collections;

using ibex4.collections;
using ibex4.constants;
using ibex4.interfaces;
using ibex4.intermediateformat;
using ibex4.logging;
using ibex4.regions;
using ibex4.renderer;
using ibex4.reading.ps;

using ibex4.layout;
using ibex4.logical;
using ibex4.utils;
using ibex4.utils.borderresolvers;
using ibex4.utils.helpers;
using ibex4.utils.columnwidthcalcs;
using ibex4.xml;

namespace ibex4.formattingobjects {

	internal class FOTableBody : BlockLevelNode, AnObjectWithBorders, ICloneable, SupportsPartialSolutions, IPDFWritable, IVisitable {
		/// <summary>
		/// Copies the pending rowspans and, when _copyRowsOnClone is true, the rows as well, then
		/// points each copied row back at the clone so the copy does not share row parents with
		/// this body. When the flag is false, the clone gets an empty row collection and keeps the
		/// body's other cloned state.
		/// </summary>
		public override object Clone(){
			FOTableBody clone = (FOTableBody)base.Clone();
			if (_pending_rowspans != null) {
				clone._pending_rowspans = (PendingRowspanList) _pending_rowspans.Clone();
			}
			if (_rows != null) {
				if (_copyRowsOnClone) {
					clone._rows = (RowCollection) _rows.Clone();
					if (clone._rows != null) {
						for (RowCollectionNode node = clone._rows.start(); node != null; node = node.next) {
							// Without this step the cloned rows would still report the original
							// body as their parent.
							node.row_ptr.setParent(clone);
						}
					}
				} else {
					clone._rows = new RowCollection();
				}
			}
			return clone;
		}

		/// <summary>
		/// Returns true only when the row's cumulative block offset from the region is greater than
		/// the region's block-progression dimension, meaning the row ends past the available space.
		/// For example, with a region of 1000 and a row reaching 1050 the result is true, and at
		/// exactly 1000 it is false. It returns false when overflow logging is on, when the row is
		/// rotated relative to the region, or when the stack has no region.
		/// </summary>
		private bool getCanBreak(RenderingContext rc, AreaStack stack, FOTableRow row, int minFormattingDepth)
		{
			if (rc.Settings.LogOverflow)
			{
				return false;
			}
			if (row.getRotationDegreesCumulativeFromRegion() != 0)
			{
				return false;
			}
			int cumulative_b_p_d = row.getCumulativeOffsetFromRegionV(stack);
			FORegion region = stack.getRegion();
			if (region == null)
			{
				return false;
			}
			if (cumulative_b_p_d > region.allocation_block_progression_dimension)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Null until the first cell with a rowspan above 1 is read. Each entry records a spanning
		/// cell, its zero-based column range and how many following rows it still covers.
		/// </summary>
		private PendingRowspanList _pending_rowspans = null;
		/// <summary>
		/// Rows in document order. addRow appends and addFirst prepends, and both set this body as
		/// the row's parent.
		/// </summary>
		private RowCollection _rows = new RowCollection();
		/// <summary>
		/// Read by Clone to decide whether rows are deep-copied or replaced by an empty collection.
		/// </summary>
		public bool _copyRowsOnClone = true;

		public FOTableBody(RenderingContext rc) : base(rc)
		{
		}

		public void addRow(FOTableRow row)
		{
			if (row != null)
			{
				_rows.push_back(row);
				row.setParent(this);
			}
		}

		/// <summary>
		/// Meant to run after every cell of the newly added last row has been read. It first
		/// decrements each pending span, because the completed row used up one row of each, and
		/// drops spans that reach zero. Only then does it register the row's own spanning cells, so
		/// a new cell is not charged for its starting row. For example, a cell with rowspan 3
		/// enters with 2 pending, drops to 1 after the next row, and is removed after the row after
		/// that.
		/// </summary>
		public void updateRowspansAfterReadingAllCellsInRow()
		{
			if (_rows.size() > 0)
			{
				FOTableRow row = (FOTableRow)_rows.last();
				if (!PendingRowspanList.empty(_pending_rowspans))
				{
					int i = 0;
					// The index advances only when nothing was removed, because RemoveAt shifts
					// the following entry into position i.
					while (i < _pending_rowspans.Count)
					{
						PendingRowspan r = _pending_rowspans[i];
						r.rows_pending--;
						if (r.rows_pending <= 0)
						{
							_pending_rowspans.RemoveAt(i);
						}
						else
						{
							i++;
						}
					}
				}
				foreach(FOTableCell cell in row)
				{
					short rowspan = cell.getRowspan();
					if (rowspan > 1)
					{
						PendingRowspan pr = new PendingRowspan();
						pr.cell = cell;
						pr.start_column = cell.getColumnNumberLowestZeroBased();
						pr.end_column = cell.getColumnNumberHighestZeroBased();
						// Pending counts the rows below the starting row, so a rowspan of 1 never
						// creates an entry.
						pr.rows_pending = (short)(rowspan - 1);
						if (_pending_rowspans == null)
						{
							_pending_rowspans = new PendingRowspanList();
						}
						_pending_rowspans.push_back(pr);
					}
				}
			}
		}

		public PendingRowspanList getRowspans()
		{
			return _pending_rowspans;
		}

		/// <summary>
		/// Puts the row ahead of all existing rows and parents it to this body; null is ignored.
		/// </summary>
		public void addFirst(FOTableRow row)
		{
			if (row != null)
			{
				_rows.push_front(row);
				row.setParent(this);
			}
		}

		public int getRowCount()
		{
			return _rows.size();
		}

		public RowCollection getRows()
		{
			return _rows;
		}

		public override void initialiseHead(ObjectWithAttributes source)
		{
			FOTableBody ftb = (FOTableBody) source;
			if (ftb == null)
			{
				return;
			}
			base.initialiseHead(source);
		}

		public void postSplitCalcRowHeightThenExpandCellsToRowHeight(RenderingContext rc)
		{
			//This covers the case where, after splitting into two (or more) pages,
			//the last row of a page might not be as tall as it was in the original
			//flow, because the last row was actually split - its cells might have
			//been split over two pages.
			for (RowCollectionNode node = _rows.start(); node != null; node = node.next)
			{
				// Only the rows are recomputed here; the body's own block-progression dimension is
				// left as it was.
				FOTableRow row = node.row_ptr;
				row.recalcOwnBPD(rc);
			}
		}

		/// <summary>
		/// Takes the largest column count reported by any row, and returns 0 for a body with no
		/// rows.
		/// </summary>
		public int getActualMaxColumnCount(RenderingContext rc)
		{
			int max_cols = 0;
			for (RowCollectionNode node = _rows.start(); node != null; node = node.next)
			{
				FOTableRow row = node.row_ptr;
				max_cols = Math.Max(max_cols, row.getActualMaxColumnCount());
			}
			return max_cols;
		}

		/// <summary>
		/// Lays the rows out top to bottom at the body's running cumulative offset and keeps a
		/// per-row map of rowspans still open. For plain bodies it stops at the first row that ends
		/// past the region and returns false; otherwise it returns true. recalcOwnBPD runs in both
		/// cases.
		/// </summary>
		public override bool positionChildElementsImpl(
			RenderingContext rc,
			AreaStack stack,
			int blockProgressionDimensionLimit,
			bool discardOverflow,
			Spacing spacing)
		{
			bool just_completed = true;
			// Maps each spanning cell to the number of rows still below the current one that it
			// covers. reduceCountOnExistingDanglingCells replaces the map each row.
			GenericMap dangling_rowspans = new GenericMap();
			int minFormattingDepth = rc.getMinFormattingDepth();
			if (!empty())
			{
				FOTable table = getContainingTable();
				FOTableRow lastRow = (FOTableRow)_rows.last();
				RowCollectionNode row_node = _rows.start();
				// Header and footer objects skip both border collapsing and border clearing.
				bool copeWithCollapse = !(this is FOTableHeaderOrFooter);
				bool isFirstBody = false;
				bool isLastBody = false;
				bool isCollapse = false;
				CollapsedBorderResolver cbr = null;
				FOTableHeader first_header = null;
				FOTableFooter last_footer = null;
				if (copeWithCollapse) {
					isFirstBody = table.isFirstBody(this);
					isLastBody = table.isLastBody(this);
					isCollapse = SeparationHelper.isCollapse(table);
					// The resolver receives first_header only for the first row of the first body,
					// and last_footer for every row of the last body.
					if (isCollapse) {
						cbr = new CollapsedBorderResolver(rc, table.getParent(), table, this);
						if (isFirstBody) {
							first_header = table.getHeaderForBorderCollapse();
						}
						if (isLastBody) {
							last_footer = table.getFooterForBorderCollapse();
						}
					}
				}
				int row_node_number = 0;
				while (row_node != null)
				{
					FOTableRow row = row_node.row_ptr;
					row.calcTraits();
					// Compares by reference against the last row of this body's collection.
					bool isLastRowInTable = ReferenceEquals(row, lastRow);
					row.setIsLastRowInTable(isLastRowInTable);
					if (copeWithCollapse) {
						if (!isCollapse) {
							// In the separate-borders model the row's own borders are cleared
							// before layout.
							row.clearBorders();
						} else {
							FOTableHeader header = null;
							if (row_node_number == 0) {
								header = first_header;
							}
							cbr.collapse(row_node_number, row_node, header, last_footer, isFirstBody, isLastBody);
						}
					}
					// The row is placed at the body's current cumulative offset, then its cells
					// are laid out with the row's own limit and overflow setting.
					LayoutManager.positionChildBlock(rc, stack, row, cumulative_block_progression_dimension);
					Spacing row_spacing = spacing.spawnChild(row);
					int inner_blockProgressionDimensionLimit = row.getBlockProgressionDimensionLimit(); 
					bool inner_discardOverflow = row.getDiscardOverflow(rc);
					row.positionChildBlocks(rc, stack, inner_blockProgressionDimensionLimit, inner_discardOverflow, row_spacing);
					// Existing counts are reduced before this row's spans are added. For example,
					// a rowspan of 3 enters at 2, is 1 on the next row and reaches 0 on its final
					// row, where it gets resized.
					dangling_rowspans = reduceCountOnExistingDanglingCells(dangling_rowspans);
					addNewDanglingCells(dangling_rowspans, row);
					//the amount of space after this row may still be limited by the spacing
					spacing.absorbSpaceAfterFromLastChild(rc, row_spacing, row);
					// Cells whose count reached zero are stretched to end in this row. On the last
					// row every open span is stretched, even one whose count is still above zero.
					resizeCellsFinishingInThisRow(rc, row_node, dangling_rowspans, row, isLastRowInTable);
					cumulative_block_progression_dimension += row.allocation_block_progression_dimension;
					// Because the offset was already added, a break leaves the overflowing row
					// included in cumulative_block_progression_dimension.
					if (!(this is FOTableHeaderOrFooter) && getCanBreak(rc, stack, row, minFormattingDepth))
					{
						just_completed = false;
						break;
					}
					// For tables with variable headers that are not yet in final form, after each
					// body row the header and footer are rebuilt with this row as the marker
					// source and laid out at the current offset. The row records them as its
					// applicable header and footer.
					if (table is FOTableWithVariableHeaders) {
						FOTableWithVariableHeaders ttbvh = (FOTableWithVariableHeaders)table;
						if (!ttbvh.getInFinalFormat()
							&&
							!(this is FOTableHeader)
							&&
							!(this is FOTableFooter)) {
							FOTableWithVariableHeaders atbvh =
								(FOTableWithVariableHeaders)table;
							formatPrevailingHeaderOrFooter(
								rc,
								stack,
								cumulative_block_progression_dimension,
								int.MaxValue, 
								false, 
								reloadHeaderFromXMLToGetNewMarkers(
									rc,
									stack, 
									atbvh, 
									row));
							formatPrevailingHeaderOrFooter(
								rc,
								stack,
								cumulative_block_progression_dimension,
								int.MaxValue, 
								false, 
								reloadFooterFromXMLToGetNewMarkers(
									rc,
									stack, 
									atbvh, 
									row));
						}
					}
					row_node = row_node.next;
					row_node_number++;
				}
			}
			recalcOwnBPD(rc);

			return just_completed;
		}

		/// <summary>
		/// Stores the rebuilt header on the row, or null when the table has no stored header
		/// offset.
		/// </summary>
		private FOTableHeader reloadHeaderFromXMLToGetNewMarkers(
			RenderingContext rc,
			AreaStack stack,
			FOTableWithVariableHeaders table,
			FOTableRow row) {
			FOTableHeader result = (FOTableHeader)reloadHeaderOrFooterFromXMLToGetNewMarkers(rc, stack, table, row, true);
			row.setApplicableHeader(result);
			return result;
		}

		/// <summary>
		/// Stores the rebuilt footer on the row, or null when the table has no stored footer
		/// offset.
		/// </summary>
		private FOTableFooter reloadFooterFromXMLToGetNewMarkers(
			RenderingContext rc,
			AreaStack stack,
			FOTableWithVariableHeaders table,
			FOTableRow row) {
			FOTableFooter result = (FOTableFooter)reloadHeaderOrFooterFromXMLToGetNewMarkers(rc, stack, table, row, false);
			row.setApplicableFooter(result);
			return result;
		}
		/// <summary>
		/// A stored byte offset of 0 means there is nothing to reload. Otherwise a new header or
		/// footer is parented to the table, takes the row as its last row for markers, and gets the
		/// table's stored attributes. Its content is then read from the intermediate format's
		/// temporary file through a header or footer iterator. If the current multi-flow reader has
		/// no reader, the object is returned without content.
		/// </summary>
		private FOTableHeaderOrFooter reloadHeaderOrFooterFromXMLToGetNewMarkers(
			RenderingContext rc,
			AreaStack stack,
			FOTableWithVariableHeaders table,
			FOTableRow row,
			bool is_header) {
			long content_byte_offset = 0;
			if (is_header) {
				content_byte_offset = table.getHeaderByteOffset();
			} else {
				content_byte_offset = table.getFooterByteOffset();
			}
			if (content_byte_offset == 0) {
				return null;
			}
			FOTableHeaderOrFooter ftr;
			if (is_header) {
				ftr = new FOTableHeader(rc);
			} else {
				ftr = new FOTableFooter(rc);
			}
			ftr.setParent(table);
			ftr.setLastRowForMarkers(row);
			XMLContext contextToSupplyMinMaxConditionInProps = new XMLContext();
			contextToSupplyMinMaxConditionInProps.rc = rc;
			if (is_header) {
				ftr.setProperties_ZOrder_Parent(table.getHeaderAttributes(), contextToSupplyMinMaxConditionInProps, false);
			} else {
				ftr.setProperties_ZOrder_Parent(table.getFooterAttributes(), contextToSupplyMinMaxConditionInProps, false);
			}
			IntermediateFormat intrmFmt = rc.getIntermediateFormat();
			SubsetIterator atI = null;
			if (is_header) {
				atI = new HeaderIterator(intrmFmt, content_byte_offset, intrmFmt.getTempFileFullPath());
			} else {
				atI = new FooterIterator(intrmFmt, content_byte_offset, intrmFmt.getTempFileFullPath());
			}
			MultiFlowReader multiFlowReader = rc.getCurrentMultiFlowReader();
			FlowReader reader = multiFlowReader.getReader();
			if (reader != null) {
				// The new object is the top of the stack while the reader advances, and popping it
				// afterwards restores the stack for the body layout that continues.
				stack.push(ftr);
				reader.advanceWithNewContext(atI, true, stack);
				stack.pop();
			}
			return ftr;
		}

		/// <summary>
		/// Applies relative positioning first, then runs each row's own post-layout expansion and
		/// alignment in order.
		/// </summary>
		public override void performPostLayoutExpansionAndAlignment(RenderingContext rc)
		{
			applyAnyRelativePositioning();
			FOTable table = getContainingTable();
			for (RowCollectionNode node = _rows.start(); node != null; node = node.next)
			{
				FOTableRow row = node.row_ptr;
				row.performPostLayoutExpansionAndAlignment(rc);
			}
		}

		/// <summary>
		/// Sets each row's width to its start and end border-and-padding plus the sum of its cells'
		/// inline widths. For example, 2 + 2 with cells of 100 and 150 gives 254. It stops at the
		/// first row that ends past the region, leaving that row and the ones after it unchanged.
		/// </summary>
		public void setRowWidthToWidthOfCells(RenderingContext rc, AreaStack stack)
		{
			RowCollectionNode node = _rows.start();
			int minFormattingDepth = rc.getMinFormattingDepth();
			while (node != null)
			{
				FOTableRow row = node.row_ptr;
				if (getCanBreak(rc, stack, row, minFormattingDepth))
				{
					break;
				}
				int row_width = 0;
				row_width += row.getBorderAndPaddingStart();
				row_width += row.getBorderAndPaddingEnd();
				foreach (FOTableCell cell in row)
				{
					row_width += cell.allocation_inline_progression_dimension;
				}
				row.allocation_inline_progression_dimension = row_width;
				node = node.next;
			}
		}

		protected override IList getChildrenForSplitting()
		{
			return _rows.getArrayList();
		}

		/// <summary>
		/// Returns a new list of this body's rows in order, so changing the list does not change
		/// the body.
		/// </summary>
		public override GenericList getChildrenWhichWouldNeedToSplitForThisToSplit()
		{
			GenericList gl = new GenericList();
			for (RowCollectionNode rcn = _rows.start(); rcn != null; rcn = rcn.next) {
				gl.push_back(rcn.row_ptr);
			}
			return gl;
		}

		/// <summary>
		/// Only the last row absorbs the extra height, and it is then re-aligned so its cells
		/// follow the new height.
		/// </summary>
		public override void expandLastRowToMeetTableHeight(RenderingContext rc, int expansion)
		{
			if (_rows != null && _rows.size() > 0) {
				FOTableRow row = (FOTableRow)_rows.last();
				row.expandLastRowToMeetTableHeight(rc, expansion);
				row.performPostLayoutExpansionAndAlignment(rc);
			}
		}

		/// <summary>
		/// Starts from the padding alone in the separate model, or from borders plus padding
		/// otherwise, then adds every row's height. For example, padding 10 with rows of 30 and 40
		/// gives 80. A specified dimension is applied last, but an empty body returns before that
		/// step.
		/// </summary>
		public override void recalcOwnBPDAfterLockCheck(RenderingContext rc)
		{
			allocation_block_progression_dimension = 0;
			if (SeparationHelper.isSeparate(this))
			{
				allocation_block_progression_dimension = amountOfBlockPDPadding();
			}
			else
			{
				allocation_block_progression_dimension = getBordersAndPaddingBlockProgressionDimension();
			}
			if (_rows.empty())
			{
				return;
			}
			RowCollectionNode node = _rows.start();
			int minFormattingDepth = rc.getMinFormattingDepth();
			while (node != null)
			{
				FOTableRow row = node.row_ptr;
				allocation_block_progression_dimension += row.allocation_block_progression_dimension;
				node = node.next;
			}
			int[] row_heights = new int[_rows.size()];
			int row_height_count = 0;
			node = _rows.start();
			while (node != null)
			{
				FOTableRow row = node.row_ptr;
				row_heights[row_height_count++] = row.allocation_block_progression_dimension;
				node = node.next;
			}
			setBlockProgressionDimensionIfSpecified(false);
		}

		public IPDFWriter getWriter()
		{
			return new ibex4.destinations.pdf.writers.PDFFOTableBodyWriter();
		}
		/// <summary>
		/// Repeatedly removes the row at index after, which takes out consecutive rows because each
		/// removal shifts the rest up. For example, with 5 rows, after = 2 and count = 5, three
		/// rows are removed and the remaining iterations do nothing.
		/// </summary>
		protected void deleteRows(int after, int count)
		{
			if (_rows != null)
			{
				for (int i=0; i<count; i++)
				{
					if (after < _rows.size())
					{
						_rows.RemoveAt(after);
					}
				}
			}
		}

		protected void deleteRow(FOTableRow row)
		{
			if (_rows != null)
			{
				_rows.remove(row);
			}
		}

		/// <summary>
		/// pop runs whether or not the rows were visited, so the visitor's push and pop stay
		/// paired.
		/// </summary>
		public override void accept(IVisitor visitor)
		{

			visitor.push(this);
			visitor.visit(this);

			if (!visitor.getFinished() && _rows != null)
			{
				_rows.accept(visitor);
			}

			visitor.pop();
			
		}

		public void dumpRowIds()
		{
			if (_rows != null)
			{
				ArrayList lar = _rows.getArrayList();
				for (int i = 0; i < lar.Count; i++)
				{
					FOTableRow rw = (FOTableRow)lar[i];
					Logger.getLogger().debug( rw.getId());
				}
			}
		}

		/// <summary>
		/// Builds partial solutions through the generic vertical-layout helper, using an adaptor
		/// bound to this body.
		/// </summary>
		public override void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, Solution sol, GetAreaContext context)
		{
			SolutionHelperAdaptor swlcaa = new SolutionHelperAdaptor_FOTableBody(this);
			SolutionHelper slh = new SolutionHelper();
			slh.createPartialSolutionsForVerticalLayout(rc, stack, sol, context, swlcaa);
		}

		/// <summary>
		/// Splits through the same adaptor and helper, and returns whatever the helper produces for
		/// the given best solution.
		/// </summary>
		public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, FORegion region, Solution best, GenericList regionUnpositionedBlocks)
		{
			SolutionHelperAdaptor swlcaa = new SolutionHelperAdaptor_FOTableBody(this);
			SolutionHelper slh = new SolutionHelper();
			return slh.splitForVerticalLayout(rc, stack, region, best, swlcaa, regionUnpositionedBlocks);
		}

		/// <summary>
		/// The candidate row sits at index accepted + keep-with-next, so accepting 2 rows with 1
		/// kept-with-next row looks at the fourth row. The result is false when there are no rows,
		/// the index is past the end, or that row has no cells. A row that must stay together is
		/// split only when nothing was accepted and layout is at the top of the page.
		/// </summary>
		public bool shouldTryAndSplitRow(int acceptedBlocks, int blocksWithKeepWithNext, int availableExcludingHeader, GetAreaContext context)
		{
			bool retval = false;
			if (_rows != null && _rows.size() > 0) {
				retval = true;
				FOTableRow nextRow = null;
				int index = acceptedBlocks + blocksWithKeepWithNext;
				if (index >= _rows.size()) {
					retval = false;
				} else {
					nextRow = _rows.get(index);
					if (nextRow.getCellCount() == 0)
						return false;
					if (nextRow.keepTogetherInPageOrColumn(availableExcludingHeader)) {
						if (acceptedBlocks > 0) {
							retval = false;
						} else {
							if (!context.getAtTopOfPage()) {
								retval = false;
							}
						}
					}
				}
			}
			return retval;
		}

		/// <summary>
		/// Replays rowspans from the first row down. At each row, spans with a count of 1 end there
		/// and go into the caller's list, and the other spans drop by one before the row's own
		/// spans are added. Because the list is cleared on every row, it finally holds only cells
		/// ending in the last row. The returned map holds cells that continue past the last row.
		/// For example, with 2 rows and a rowspan of 3 in row 1, the map ends with that cell mapped
		/// to 1.
		/// </summary>
		public GenericMap findDanglingRowspans(GenericList cells_which_finished_in_last_row)
		{
			GenericMap map = new GenericMap();
			RowCollection rc = getRows();
			GenericMap new_map = new GenericMap();
			foreach (FOTableRow row in rc.getGenericList())
			{
				cells_which_finished_in_last_row.clear();
				new_map.clear();
				foreach (DictionaryEntry entry in map)
				{
					int span_count = IntHelper.intFromObject(entry.Value);
					if (span_count == 1) {
						cells_which_finished_in_last_row.push_back(entry.Key);
					} else {
						new_map.Add(entry.Key, entry.Value);
					}
				}
				foreach(FOTableCell cell in cells_which_finished_in_last_row) {
					map.remove(cell);
				}
				foreach(DictionaryEntry entry in new_map) {
					FOTableCell cell = (FOTableCell)entry.Key;
					int count = IntHelper.intFromObject(entry.Value);
					--count;
					map.setObject(cell, count);
				}
				foreach (FOTableCell cell in row)
				{
					short rowspan = cell.getRowspan();
					if (rowspan > 1)
					{
						map.setObject(cell, (rowspan-1));
					}
				}
			}
			return map;
		}

		/// <summary>
		/// Splits each cell that spans past the head's last row into this body's first row. When
		/// ignore_cells_starting_in_this_row is true, cells found in the head's last row are
		/// skipped. Nothing happens when either body is empty or the dangling map is empty or null.
		/// </summary>
		public void splitCellsPassingThroughLastRow(RenderingContext rc, AreaStack stack, FORegion region, GenericMap dangling, FOTableBody head, bool ignore_cells_starting_in_this_row)
		{
			if (head == null 
				|| head.getRowCount() == 0 
				|| getRowCount() == 0 
				|| dangling == null
				|| dangling.empty()) {
				return;
			}
			FOTableRow head_last_row = head.getLastRow();
			FOTableRow this_first_row = getFirstRow();
			int real_region_height = region.allocation_block_progression_dimension;
			GenericList cells_to_expand_in_head_last_row = new GenericList();
			foreach(FOTableCell cell in dangling.Keys) {
				if (!ignore_cells_starting_in_this_row || !head_last_row.getCells().Contains(cell)) {
					splitCell(rc, stack, real_region_height, region, head, cell, head_last_row, this_first_row, cells_to_expand_in_head_last_row, false);
					// The rowspan is only ever raised, and only to a positive dangling count.
					short new_rowspan = (short)IntHelper.intFromObject(dangling[cell]);
					if (new_rowspan > 0
						&& new_rowspan > cell.getRowspan()) {
						cell.setRowspan(new_rowspan);
					}
				}
			}
			{
				// Cells that split once left a leading part in the head's last row, so that row
				// resizes those cells to finish there.
				RowCollectionNode last_node = head.getLastNode();
				head_last_row.resizeCellsFinishingInThisRow(rc, last_node, cells_to_expand_in_head_last_row);
			}
		}

		/// <summary>
		/// Handles cells that end exactly in the head's last row, passing true so the part moved
		/// into this body gets a rowspan of 1.
		/// </summary>
		public void splitRowspanCellsEndingInLastRow(RenderingContext rc, AreaStack stack, FORegion region, 
			FOTableBody head, GenericList cells_which_finished_in_last_row_of_head)
		{
			if (GenericList.empty(cells_which_finished_in_last_row_of_head)
				|| head == null 
				|| head.getRowCount() < 1 
				|| getRowCount() < 1) {
				return;
			}
			FOTableRow head_last_row = head.getLastRow();
			FOTableRow this_first_row = getFirstRow();
			int real_region_height = region.allocation_block_progression_dimension;
			GenericList cells_to_resize_in_head_row = new GenericList();
			foreach(FOTableCell cell in cells_which_finished_in_last_row_of_head) {
				splitCell(rc, stack, real_region_height, region, head, cell, head_last_row, this_first_row, cells_to_resize_in_head_row, true);
			}
			{
				RowCollectionNode last_node = head.getLastNode();
				head_last_row.resizeCellsFinishingInThisRow(rc, last_node, cells_to_resize_in_head_row);
			}
		}

		/// <summary>
		/// Works out the space from the cell's top to the bottom of the head body and asks
		/// PositionAndSplitHelper for ways to split the cell's content within it. The best
		/// candidate is chosen while ignoring orphans. Depending on that choice, either an empty
		/// continuation cell is added to this body's first row, or the content is split into two
		/// parts, or an empty leading cell is left in the head while the whole original cell moves
		/// down.
		/// </summary>
		private void splitCell(RenderingContext rc, AreaStack stack, int real_region_height, FORegion working_region, FOTableBody head, FOTableCell cell, FOTableRow headLastRow, FOTableRow thisFirstRow, GenericList cellsToExpandInLastRow, bool cellFinishesInThisRow) {
			int head_table_body_height = head.allocation_block_progression_dimension;
			bool cellHasBeenSplitAlready = cell.getHasBeenSplit();
			ObjectWithAttributes awa = cell.getParent();
			FOTableRow row = (FOTableRow)awa;
			// The head's height is recomputed first because toTopOfTF depends on it. For example,
			// a head of 500 with the cell at offset 320 leaves 180.
			head.recalcOwnBPD(rc);
			int yPosInTH = cell.getCumulativeOffsetFromTableBody(null);
			int toTopOfTF = head.allocation_block_progression_dimension - yPosInTH;
			GetAreaContext context = new GetAreaContext();
			context.setAtTopOfPage(false);
			context.rc = rc;
			context.setMps(toTopOfTF);
			PositionAndSplitHelper positionAndSplitHelper = new PositionAndSplitHelper();
			FOTableCell tail_cell = null;
			SolutionTree st = positionAndSplitHelper.splitCell(rc, stack, working_region, cell, toTopOfTF);
			SolutionEvaluator se = new SolutionEvaluator();
			bool ignoreOrphans = true;
			st.best = se.chooseBest(rc, real_region_height, working_region,
				st.solutions, ignoreOrphans);
			se.trim(st.best);
			bool use_existing_row = false;
			// Exactly one fully accepted block keeps the original cell whole in the head.
			// Otherwise the first sub-solution is used to split the cell.
			if (st.best is RegionSplittingSolution) {
				if (st.best.fully_accepted_blocks_collection.size() == 1) {
					use_existing_row = true;
				} else {
					if (st.best.getSubSolutionCount() > 0) {
						GenericListRO gl = st.best.getSubSolutions();
						st.best = (Solution)gl.first();
						tail_cell = (FOTableCell)cell.split(
							rc, stack,
							working_region,
							st.best,
							null);
					}
				}
			}
			// The original cell stays in the head as the leading part, and a fresh cell with
			// copied attributes and borders becomes the trailing part in this body's first row.
			// The new cell's rowspan is the existing rowspan minus the head's getRowsToEndOfTable
			// count, so 4 minus 3 gives 1.
			if (use_existing_row) {
				FOTableCell tcc = new FOTableCell(rc);
				tcc.setFlagsColspanEtcFrom(cell);
				tcc.setParent(row);
				tcc.appendAttributesFrom(cell);
				tcc.setAreaFieldsAndColorsFrom(cell, false, true);
				tcc.setPart(ePart.tail);
				tcc.setBordersToCloneOf(cell);
				tcc.suppressTopBorderOfTrailingPart();
				thisFirstRow.insertInColumnNumberPosition(tcc);
				if (cell.getHasBeenSplit()) {
					cell.setPart(ePart.middle);
				} else {
					cell.setPart(ePart.head);
				}
				cell.suppressBottomBorderOfLeadingPart();
				short existingRowspan = cell.getRowspan();
				int howmany = head.getRowsToEndOfTable(row);
				tcc.setRowspan((short)(existingRowspan - howmany));
				cellsToExpandInLastRow.push_back(cell);
			} else {
				// With no split object, an empty leading cell replaces the original in the head
				// row, and the whole original cell moves into this body's first row as the
				// trailing part. No cell is queued for resizing in this branch.
				if (tail_cell == null) {
					FOTableCell h_tcc = new FOTableCell(rc);
					h_tcc.setFlagsColspanEtcFrom(cell);
					h_tcc.setParent(row);
					h_tcc.appendAttributesFrom(cell);
					h_tcc.setAreaFieldsAndColorsFrom(cell, false, true);
					if (h_tcc.getHasBeenSplit()) {
						h_tcc.setPart(ePart.middle);
					} else {
						h_tcc.setPart(ePart.head);
					}
					h_tcc.setBordersToCloneOf(cell);
					h_tcc.suppressBottomBorderOfLeadingPart();
					row.replace(cell, h_tcc);

					cell.setPart(ePart.tail);
					cell.suppressTopBorderOfTrailingPart();
					thisFirstRow.insertInColumnNumberPosition(cell);
				} else {
					// The object returned by split takes the original's place in the head row as
					// the leading part, while the original cell moves down as the trailing part.
					// In both parts the row-span expansion is reset to 0.
					row.replace(cell, tail_cell);
					if (!cellHasBeenSplitAlready) {
						tail_cell.setPart(ePart.head);
					} else {
						tail_cell.setPart(ePart.middle);
					}
					tail_cell.setFlagsColspanEtcFrom(cell);
					tail_cell.setParent(row);
					tail_cell.appendAttributesFrom(cell);
					tail_cell.setExpansionForRowSpan(0);
					tail_cell.suppressBottomBorderOfLeadingPart();
					tail_cell.recalcOwnBPD(context.rc);

					cell.setPart(ePart.tail);
					cell.suppressTopBorderOfTrailingPart();
					cell.setExpansionForRowSpan(0);
					if (cellFinishesInThisRow) {
						cell.setRowspan(1);
					} else {
						short existingRowspan = cell.getRowspan();
						int howmany = head.getRowsToEndOfTable(row);
						cell.setRowspan((short)(existingRowspan - howmany));
					}
					thisFirstRow.insertInColumnNumberPosition(cell);
					// The leading part is queued so the head's last row can stretch it to end
					// there.
					cellsToExpandInLastRow.push_back(tail_cell);
				}
			}
		}

		private int getRowsToEndOfTable(FOTableRow rowCellStartsIn) {
			return _rows.getRowsToEndOfTable(rowCellStartsIn);
		}

		public FOTableRow getFirstRow()
		{
			if (_rows.size() > 0)
			{
				return (FOTableRow)_rows.first();
			}
			return null;
		}
		public FOTableRow getLastRow()
		{
			if (_rows.size() > 0)
			{
				return (FOTableRow)_rows.last();
			}
			return null;
		}
		public RowCollectionNode getLastNode()
		{
			if (_rows.empty())
			{
				return null;
			}
			return _rows.last_node();
		}
		/// <summary>
		/// Builds a new map in which every count drops by one, and leaves out entries that were
		/// already 0. So a cell stays in the map through exactly one row at count 0, the row where
		/// it ends; for example 2, then 1, then 0, then gone. An empty map is returned unchanged.
		/// </summary>
		private GenericMap reduceCountOnExistingDanglingCells(GenericMap dangling)
		{
			if (dangling.empty())
			{
				return dangling;
			}
			GenericMap new_map = new GenericMap();
			foreach (DictionaryEntry entry in dangling)
			{
				int old_rowspan = IntHelper.intFromObject(entry.Value);
				if (old_rowspan > 0)
				{
					new_map.setObject(entry.Key, old_rowspan - 1);
				}
			}
			return new_map;
		}

		/// <summary>
		/// Adds each cell of the row that spans more than one row, storing the number of rows it
		/// covers below this one.
		/// </summary>
		private void addNewDanglingCells(GenericMap dangling, FOTableRow row)
		{
			foreach(FOTableCell cell in row) {
				short rowspan = cell.getRowspan();
				if (rowspan > 1) {
					dangling.Add(cell, rowspan - 1);
				}
			}
		}

		/// <summary>
		/// Returns null rather than an empty list when no cell qualifies. On the last row every
		/// open span qualifies, whatever its count.
		/// </summary>
		private GenericList getDanglingCellsFinishingInThisRow(GenericMap dangling, bool isLastRowInTable)
		{
			GenericList cells_with_no_rowspan_remaining = null;
			if (dangling != null && !dangling.empty())
			{
				foreach (DictionaryEntry entry in dangling)
				{
					int rowspan = IntHelper.intFromObject(entry.Value);
					if (rowspan == 0 || isLastRowInTable)
					{
						if (cells_with_no_rowspan_remaining == null)
						{
							cells_with_no_rowspan_remaining = new GenericList();
						}
						cells_with_no_rowspan_remaining.push_back(entry.Key);
					}
				}
			}
			return cells_with_no_rowspan_remaining;
		}

		private void resizeCellsFinishingInThisRow(RenderingContext rc, RowCollectionNode node, GenericMap dangling, FOTableRow row, bool isLastRowInTable)
		{
			if (dangling.empty())
			{
				return;
			}
			GenericList dangling_cells = getDanglingCellsFinishingInThisRow(dangling, isLastRowInTable);
			if (dangling_cells != null)
			{
				row.resizeCellsFinishingInThisRow(rc, node, dangling_cells);
			}
		}

		/// <summary>
		/// Returns null instead of removing anything when the body has no rows.
		/// </summary>
		public ObjectWithAttributes remove_first() {
			if (_rows == null 
				|| _rows.empty()) {
				return null;
			}
			return _rows.remove_first();
		}

		public override bool empty()
		{
			return _rows == null || _rows.empty();
		}
		public FOTableRow first_row()
		{
			if (empty())
			{
				return null;
			}
			return _rows.first();
		}

		/// <summary>
		/// Returns the footer recorded on the last row by the variable-header reload, or null when
		/// the body is empty.
		/// </summary>
		public FOTableFooter getFooterFromLastRow()
		{
			if (empty()) {
				return null;
			}
			FOTableRow lastRow = _rows.last(); 
			if (lastRow != null) {
				return lastRow.getApplicableFooter();
			}
			return null;
		}

		/// <summary>
		/// Returns the header recorded on the last row by the variable-header reload, or null when
		/// the body is empty.
		/// </summary>
		public FOTableHeader getHeaderFromLastRow()
		{
			if (empty()) {
				return null;
			}
			FOTableRow lastRow = _rows.last(); 
			if (lastRow != null) {
				return lastRow.getApplicableHeader();
			}
			return null;
		}

		/// <summary>
		/// Expects this body on top of the stack. It pops the body so the header or footer is
		/// positioned one level up at the given offset, lays out its children with its own limit
		/// and overflow setting, then pushes the body back. A null header or footer leaves the
		/// stack untouched.
		/// </summary>
		public FOTableBody formatPrevailingHeaderOrFooter(RenderingContext rc, AreaStack stack, int cumulative_b_p_d, int blockProgressionDimensionLimit, bool discardOverflow, FOTableHeaderOrFooter ftr) {
			if (ftr == null) {
				return this;
			}
			stack.pop();

			ftr.calcTraits();
			LayoutManager.positionChildBlock(rc, stack, ftr, cumulative_b_p_d);
			ftr.positionChildBlocks(rc, stack, ftr.getBlockProgressionDimensionLimit(), ftr.getDiscardOverflow(rc), new Spacing(false));

			stack.push(this);
			return this;
		}

		public override void preprocessingBeforeCalculatingIndents(RenderingContext rc)
		{
			// In the collapse model the body's border widths are set to zero before indents are
			// calculated.
			if (SeparationHelper.isCollapse(this))
			{
				setBordersWidthsToZero();
			}
		}

		/// <summary>
		/// The cost comes from the last row, and is 0 for an empty body.
		/// </summary>
		public override int getAdditionalCostIfLastElementOnPage(bool head_is_leading_part)
		{
			if (empty())
			{
				return 0;
			}
			FOTableRow row = getLastRow();
			return row.getAdditionalCostIfLastElementOnPage(head_is_leading_part);
		}

		public override string getDescriptionForErrorMessages()
		{
			return "table-body";
		}

		/// <summary>
		/// Specified widths short-circuit the measurement. Otherwise up to
		/// AutoLayoutBodyRowsToConsider rows are measured, and because the counter rises before the
		/// check a setting of 2 measures two rows. Each row's longest word is widened by the body's
		/// inline border and padding, and each field keeps the maximum across rows.
		/// </summary>
		public override AutoData getCalculateAutoDataImpl(RenderingContext rc, int depth)
		{
			AutoData retval = new AutoData();
			if (checkForSpecifiedWidths(retval))
			{
				return retval;
			}
			int rows_measured = 0;
			for (RowCollectionNode node = _rows.start(); node != null; )
			{
				FOTableRow row = node.row_ptr;
				node = node.next;
				rows_measured++;
				if (rows_measured > rc.Settings.AutoLayoutBodyRowsToConsider) {
					break;
				}
				AutoData ad = row.getCalculateAutoDataImpl(rc, depth);
				int bp_width = getBorderAndPaddingInline();
				ad.longest_word_mps += bp_width;
				if (ad != null)
				{
					retval.all_words_mps = Math.Max(retval.all_words_mps, ad.all_words_mps);
					retval.longest_word_mps = Math.Max(retval.longest_word_mps, ad.longest_word_mps);
					retval.maximum_width_specified = Math.Max(retval.maximum_width_specified, ad.maximum_width_specified);
					retval.minimum_width_specified = Math.Max(retval.minimum_width_specified, ad.minimum_width_specified);
				}
			}

			return retval;
		}

		/// <summary>
		/// An empty body reports 0.
		/// </summary>
		public long getLastRowNumber() {
			FOTableRow row = getLastRow();
			if (row == null) {
				return 0;
			}
			return row.getRowNumberInTable();
		}

		/// <summary>
		/// Limits each cell's rowspan to the number of rows from its own row to the end of this
		/// body, inclusive. For example, with 3 rows a cell in row 2 with rowspan 5 is set to 2.
		/// </summary>
		public void resetRowspansAtEndOfTable()
		{
			if (empty())
			{
				return;
			}
			RowCollectionNode node = _rows.start();
			int rows_at_end = _rows.size();
			for (; node != null; node = node.next)
			{
				FOTableRow row = node.row_ptr;
				foreach(FOTableCell cell in row)
				{
					int rowspan = cell.getRowspan();
					if (rowspan > rows_at_end)
					{
						cell.setRowspan((short)(rows_at_end));
					}
				}
				rows_at_end--;
			}
		}


		public override int getCountOfChildren()
		{
			if (_rows == null) {
				return 0;
			}
			return _rows.size();
		}

		/// <summary>
		/// Promotes from the last row; an empty body is left unchanged.
		/// </summary>
		public override void promoteFromLastChild()
		{
			if (empty()) {
				return;
			}
			ObjectWithAttributes b = getLastRow();
			promoteFromLastChild(b);
		}
	}
	/// <summary>
	/// Lets the vertical-layout splitting helper work on a table caption. Split parts are new empty
	/// captions, block-level children are appended to the head part, and the caption's solution
	/// type is TableCellSplittingSolution.
	/// </summary>
	internal class SolutionHelperAdaptor_FOTableCaption : SolutionHelperAdaptor_BlockWithBlockLevelChildren
	{
		private FOTableCaption _tc;
		public SolutionHelperAdaptor_FOTableCaption(FOTableCaption cell) : base(cell)
		{
			_tc = cell;
		}

		public override BlockLevelNode createObjectOfSameClass()
		{
			return new FOTableCaption(_tc.getRC());
		}

		public override void addChildElementToHeadElement(BlockLevelNode head, ObjectWithAttributes child)
		{
			// Children that are not block-level, or heads that are not captions, are ignored
			// without an error.
			if (!(head is FOTableCaption)
				|| !(child is BlockLevelNode)) {
				return;
			}
			FOTableCaption ftc = (FOTableCaption)head;
			ftc.push_back((BlockLevelNode)child);
		}

		public override Solution getClassSpecificSolution()
		{
			return new TableCellSplittingSolution(_tc);
		}
	}
}
