/*
 * Holds a table body as an ordered list of rows and handles the row-level parts of layout: trait
 * calculation, positioning, height sums and splitting across pages. While reading, rows are
 * appended with add. After each row's cells are read, updateRowspansAfterReadingAllCellsInRow must
 * be called so that multi-row cells are recorded on the rows they pass through and end in. During
 * pagination getAreaImpl moves the rows that fit into a new piece, and this body keeps the rest;
 * prependImpl and tearOffLastChildren also move rows between pieces. Several loops stop at the
 * first row with a negative area_y when canBreak allows, so very long tables can be laid out in
 * part.
 */
using System;
using System.Collections;

namespace xslfo.formattingobjects
{
	using xslfo.constants;
	using xslfo.collections;
	using xslfo.utils;
	using xslfo.utils.helpers;
	using xslfo.utils.borderresolvers;
    using xslfo.destinations.pdf.renderers;
    using xslfo.destinations.pdf.writers;
	using xslfo.interfaces;
    using xslfo.layout;
	using xslfo.logical;
	using xslfo.renderer;
	using Logger =torbera.logging.Logger;


	/// <summary>
	/// Represents a fo:table-body element
	/// </summary>
	class FOTableBody : FOBlock, 
		AnObjectWithBorders, 
		ICloneable, 
		IPDFWritable, 
		IVisitable
	{
		/// <summary>
		/// Number of leading rows that getHighestColumnNumber inspects; rows after these are not
		/// looked at.
		/// </summary>
		private const int ROWS_CHECK_FOR_COLSPAN = 25;

		/// <summary>
		/// Border resolution record: created by makeResolutionRecord, copied by Clone, and copied
		/// from the source body by initialiseHead.
		/// </summary>
		private ResolverRecord _resolverRecord;
		/// <summary>
		/// Starts at the user agent's MaxRowsInTableBeforeRendering and grows by 100 with each
		/// increaseRowsBeforeRendering call.
		/// </summary>
		private int	_maxRowsBeforeRendering;
		/// <summary>
		/// When false, canBreak always returns false and positionChildBlocks never stops early, so
		/// every row is processed.
		/// </summary>
		private	bool ALLOW_PARTIAL_FORMAT=true;

		/// <summary>
		/// Rows in document order, walked through start() and each node's next, and also reachable
		/// by index through get.
		/// </summary>
		private FORowCollection _children = new FORowCollection();
		/// <summary>
		/// Read by Clone: true copies the rows into the clone, false gives it an empty row
		/// collection. tearOffLastChildren and getAreaImpl10 clear it only around their Clone call
		/// and then set it back on both objects.
		/// </summary>
		private bool _copyRowsOnClone = true;
		/// <summary>
		/// Rowspans still open while rows are read. Each entry holds the cell, its zero-based
		/// column range and the number of rows it still covers. Stays null until the first cell
		/// with a rowspan above one.
		/// </summary>
		private GenericList	_pendingRowspans;
		/// <summary>
		/// Context passed to the most recent positionChildBlocks call.
		/// </summary>
		protected PositioningContext	_positioningContext;


		public FOTableBody(RenderingContext rc) : base(rc) 
		{
			_maxRowsBeforeRendering = rc.getUserAgent().MaxRowsInTableBeforeRendering;
		}

		/// <summary>
		/// Clone this object (deep clone).
		/// </summary>
		public override Object Clone() 
		{
			// The record, the pending rowspan list and the row collection are each replaced with
			// their own clone, or with a new empty collection, so the copy does not hold this
			// body's instances.
			FOTableBody tb = (FOTableBody) base.Clone();
			if (_resolverRecord != null) 
				tb._resolverRecord = (ResolverRecord)_resolverRecord.Clone();
			if (_pendingRowspans != null) 
				tb._pendingRowspans = (GenericList)_pendingRowspans.Clone();
			if (_children != null)
				if (_copyRowsOnClone)	
					tb._children = (FORowCollection) _children.Clone();
				else
					tb._children = new FORowCollection();
			return tb;
		}

		/// <summary>
		/// A row counts as a break point only when partial formatting is allowed, the user agent is
		/// not logging overflow, and the row's area_y is negative. Layout loops use this to stop
		/// before processing rows beyond that point.
		/// </summary>
		private bool canBreak(RenderingContext rc, FOTableRow row) 
		{
			if (!ALLOW_PARTIAL_FORMAT)	return false;
			if (rc.getUserAgent().LogOverflow) { return false; }
			if (row.area_y < 0) return true;
			return false;
		}

		/// <summary>
		/// A stricter form of canBreak: a row with area_y of -500000 passes canBreak but fails this
		/// test.
		/// </summary>
		private bool canBreakAtLeastTwoPagesBig(RenderingContext rc, FOTableRow row) 
		{
			if (!canBreak(rc, row))	return false;
			if (row.area_y<-800000) return true;	// 800000 is more than two pages
			return false;
		}

		/// <summary>
		/// Adds the row to the end of this body and makes this body its parent.
		/// </summary>
		public virtual void add(FOTableRow row) 
		{
			// Null rows are ignored. Rows are appended, so reading order becomes row order.
			if (row != null) {
				// initialiseing with _r and _container is handled by our parent which is either this or table
				_children.push_back(row);
				row.setParent(this);
			}
		}

		/// <summary>
		/// Must run once, after every cell of the newest row is read. Each pending rowspan is first
		/// reduced by one. At zero its cell ends in this row, so it is removed and recorded as
		/// finishing here; otherwise it is recorded as passing through. Cells of this row with a
		/// rowspan above one are then queued. Example: a rowspan 3 cell in row 1 is queued with 2.
		/// Row 2 reduces it to 1 and marks it as passing through. Row 3 reduces it to 0 and marks
		/// it as finishing.
		/// </summary>
		public void updateRowspansAfterReadingAllCellsInRow()
		{
			if (_children.size() > 0) {
			FOTableRow thisRow = _children.last();
			// update pending rowspans (each time a new row is read, the pending rows are reduced by 1)
			if (_pendingRowspans != null && _pendingRowspans.size() > 0) {
				// i advances only when nothing is removed, because RemoveAt shifts the next entry
				// into slot i.
				for (int i=0; i<_pendingRowspans.Count; ) {
					PendingRowspan pRow = (PendingRowspan)_pendingRowspans[i];
					pRow.rowsPending--;
					if (pRow.rowsPending<=0) {
						//if the rowspan count has been fulfilled, give it to the current row:
						_pendingRowspans.RemoveAt(i);
						thisRow.addCellFinishingInThisRow(pRow.cell);
					}
					else {
						i++;
						//if the pending rowspan continues on this row through a cell, 
						//give it to the current row too
						thisRow.addCellPassingThroughThisRow(pRow.cell);
					}
				}
			}

			// find new rowspans from this row:
			foreach (FOTableCell cell in thisRow.getCells())
				{
				short rowspan = (cell).getRowspan();
				// Cells with a rowspan of 1 or less are not queued. New entries are added after
				// the decrement loop, so a cell is never counted against its own starting row.
				if (rowspan > 1) { // queue new rowspans to apply to cells in following rows
					PendingRowspan pc = new PendingRowspan();
					pc.cell = cell;
					pc.startColumn = (cell).getColumnNumberLowestZeroBased();
					pc.endColumn = (cell).getColumnNumberHighestZeroBased();
					pc.rowsPending = (short)(rowspan - 1);
					if (_pendingRowspans == null)
						_pendingRowspans = new GenericList();
					_pendingRowspans.Add(pc);
					}
				}
			}
		}

		/// <summary>
		/// Returns the live list, which is null until a rowspan has been queued.
		/// </summary>
		public GenericList getRowspans() { return _pendingRowspans; }

		/// <summary>
		/// Inserts the row before all other rows and takes ownership of it. Callers use this to
		/// rebuild a body from its end.
		/// </summary>
		public void addFirst(FOTableRow row) 
		{
			if (row != null) {
				_children.push_front(row);
				row.setParent(this);
			}
		}

		#region structure copying functions

		/// <summary>
		/// Used during prepareAsPageForOutputAndReturnWhatRemains() in subclass RegionBodyChild
		/// </summary>
		protected override System.Collections.IList getChildrenForSplitting()
		{
			return _children.getArrayList();
		}

		/// <summary>
		/// Builds a new list holding every row in order.
		/// </summary>
		protected override GenericList getChildrenWhichWouldNeedToSplitForThisToSplit()
		{			
			GenericList list = new GenericList();
			for (FORowCollectionNode ptr = _children.start(); ptr != null; ptr = ptr.next) 
				list.Add(ptr.ptr);
			
			return list;
		}

		#endregion

		#region implementation functions
		/// <summary>
		/// Adds each row's block-progression dimension to this body's. It stops after the first row
		/// where canBreak holds; that row's height is still included, because the check follows the
		/// addition.
		/// </summary>
		protected void addMyRowHeightToHeight(RenderingContext rc) 
		{
			if (_children.isEmpty())
				return;
			FORowCollectionNode ptr = _children.start();
			for (; ptr!=null; ptr = ptr.next) {
				FOTableRow child = ptr.ptr;
				area_blockProgressionDimension += child.area_blockProgressionDimension;
				if (canBreak(rc, child))	break;
			}
			int[]	temp = new int[_children.size()];
			int j=0;
			ptr = _children.start();
			for (; ptr!=null; ptr = ptr.next) {
				FOTableRow child = ptr.ptr;
				if (canBreak(rc, (FOTableRow)child)) break;
				temp[j++] = child.area_blockProgressionDimension;
			}
		}
		#endregion

		public int getRowCount() 
		{
			return _children.size();
		}

		public FORowCollection getRows() 
		{
			return _children;
		}


		public override void dumpPosition()
		{
			if (_children != null) {
				for (FORowCollectionNode ptr = _children.start(); ptr!=null; ptr = ptr.next)	{
					FOTableRow row = ptr.ptr;
					row.dumpPosition();
				}
			}
		}

		/// <summary>
		/// Returns true if any row has a break-after, has a break-before while not at the top of
		/// the page, or contains such breaks itself. The top-of-page flag applies only to the first
		/// row; after it the flag is false, so a break-before on the second row always counts.
		/// </summary>
		public override bool containsChildrenWithPageBreaks(bool currentlyAtTopOfPage) 
		{
			for (FORowCollectionNode ptr = _children.start(); ptr!=null; ptr = ptr.next)	{
				FOTableRow row = ptr.ptr;
				xslfo.constants.ePageBreak pb  = row.getPageBreakBefore();
				bool ap = row.getPageBreakAfter();
				if (ap || (PageBreakHelper.causesBreak(pb) && !currentlyAtTopOfPage)) 
					return true;
				if (row.containsChildrenWithPageBreaks(currentlyAtTopOfPage))	return true;
				currentlyAtTopOfPage = false;
			}
			return false;
		}


		/// <summary>
		/// The source must be a table body. A null source returns before any initialisation, and
		/// the resolver record is copied before the base initialisation runs.
		/// </summary>
		protected override void initialiseHead(ObjectWithAttributes source) 
		{
			FOTableBody matchingBody=(FOTableBody)source;
			if (matchingBody == null) return;
			if (matchingBody._resolverRecord != null) 
				_resolverRecord = new ResolverRecord(matchingBody._resolverRecord);

			base.initialiseHead(source);
		}

		private void doComplexRowSplit(FOTableRow row) {
		}

		protected void expandCellsToRowHeight() 
		{
			for (FORowCollectionNode ptr=_children.start(); ptr!=null; ptr = ptr.next) {
				FOTableRow row = ptr.ptr;
				row.expandCellsToRowHeight();
			}
		}

		/// <summary>
		/// Only calls recalcOwnBPD on each row, so each row recomputes its own height from its
		/// cells.
		/// </summary>
		protected void calcRowHeightThenExpandCellsToRowHeight(RenderingContext rc) 
		{
			for (FORowCollectionNode ptr=_children.start(); ptr!=null; ptr = ptr.next) {
				FOTableRow row = ptr.ptr;
				row.recalcOwnBPD(rc);
			}
		}


		/// <summary>
		/// Returns the containing table's column list, or null when no containing table is found.
		/// </summary>
		public GenericList getColumns() 
		{
			FOTable table = TableHelper.getContainingTable(this);
			if (table != null)	return table.getColumns();
			return null;
		}

		/// <summary>
		/// Returns the widest row's column count. Because rowCount is compared before it is
		/// incremented, with MaxRowsToConsiderForLayout at 10 the first 11 rows are always counted.
		/// From the 12th row on, the loop stops at the first row where canBreak holds.
		/// </summary>
		public int getActualMaxColumnCount(RenderingContext rc) 
		{
			int maxColumns = 0;
			int rowCount=0;
			for (FORowCollectionNode ptr = _children.start(); ptr!=null; ptr = ptr.next) {
				FOTableRow row = ptr.ptr;
				if (rowCount++ > rc.getUserAgent().MaxRowsToConsiderForLayout && canBreak(rc, row)) break;
				maxColumns = System.Math.Max(maxColumns, row.getActualMaxColumnCount());
			}
			return maxColumns;
		}

		/// <summary>
		/// Rotation is applied only when this body is a reference area. A row is recomputed only if
		/// it is still being read or its traits are invalid, so repeated calls skip rows that are
		/// already settled.
		/// </summary>
		public override void calculateTraitsRecursively(
			RenderingContext	rc,
			eReferenceOrientation orientationOfParent
			) 
		{
			if (this is xslfo.interfaces.AReferenceArea) {
				orientationOfParent = calculateRotation(orientationOfParent);
			}
			calcTraits(orientationOfParent);
			for (FORowCollectionNode ptr = _children.start(); ptr!=null; ptr = ptr.next)	{
				FOTableRow child = ptr.ptr;
				if (!child._finishedReading || !child.traitsAreValid())	
					child.calculateTraitsRecursively(rc, orientationOfParent);
			}
		}

		/// <summary>
		/// Stores the limit and overflow setting in pc. Each row is then placed at blockstep, the
		/// running sum of earlier rows' heights: rows of 100 and 150 sit at 0 and 100, and the next
		/// at 250. After placing a row, its content is laid out against the row's own limit, its
		/// space-after is folded into spacing, and cells ending in it are resized, since a rowspan
		/// cell's height is only known at its last row.
		/// </summary>
		public override void positionChildBlocks(
			PositioningContext	pc,
			ObjectWithAttributes controllingReferenceArea,
			int blockProgressionDimensionLimit,
			bool discardOverflow,
			Spacing spacing
			)
		{
			_positioningContext = pc;
			pc.controllingReferenceArea = controllingReferenceArea;
			pc.blockProgressionDimensionLimit = blockProgressionDimensionLimit;
			pc.discardOverflow = discardOverflow;
			int blockstep=0;

			if (_children!=null && _children.size()>0) {
				FOTableRow lastRow = _children.last();
				bool isHorizontal=OrientationHelper.isHorizontal(traits_orientation);

				for (FORowCollectionNode ptr = _children.start(); ptr!=null; ptr = ptr.next)	{
					FOTableRow row = ptr.ptr;
					// Only the final row of this body is flagged, by reference identity.
					row.setIsLastRowInTable(object.ReferenceEquals(row, lastRow));
					AbstractRegionLayoutManager.positionChildBlock(
						pc,
						traits_orientation,
						controllingReferenceArea, 
						this,
						row,
						blockstep,
						1
						); 

				Spacing	spaceAfter = spacing.spawnChild(row);

				row.positionChildBlocks(
					pc, 
					controllingReferenceArea, 
					row.blockProgressionDimensionLimit(),
					row.discardOverflow(pc.rc),
					spaceAfter
					);
				spacing.absorbSpaceAfterFromLastChild(pc.rc, spaceAfter, row);
				row.resizeCellsFinishingInThisRow(pc.rc, ptr, isHorizontal);

				blockstep += row.area_blockProgressionDimension;

				// Outside headers and footers, and only in horizontal orientation, positioning
				// stops after the first row with a negative area_y where canBreak allows; later
				// rows keep their previous positions.
				if (ALLOW_PARTIAL_FORMAT) {
					if (!(this is FOTableHeaderOrFooter)) {
						if (isHorizontal) {
							if (row.area_y < 0) {
								// too far down the rows:
								if (canBreak(_r, (FOTableRow)row))	break;
							}
						}
					}
				}

				}
			}
			// Recomputed after every positioned row so that the body height reflects the rows' new
			// heights.
			recalcOwnBPD(pc.rc);
		}


		/// <summary>
		/// Applies relative positioning to this body, then performs the post-layout
		/// expansion and alignment of each row.
		/// </summary>
		public override void performPostLayoutExpansionAndAlignment(RenderingContext rc) 
		{
			// The body's own relative offset is applied before its rows are processed.
			applyAnyRelativePositioning();
			for (FORowCollectionNode ptr=_children.start(); ptr!=null; ptr = ptr.next)	{
				FOTableRow row = ptr.ptr;
				row.performPostLayoutExpansionAndAlignment(rc);
			}
		}


		/// <summary>
		/// Each row is moved first and then its descendants, so the whole subtree shifts by x and
		/// y.
		/// </summary>
		public override void offsetChildren(int x, int y) 
		{
			for (FORowCollectionNode ptr=_children.start(); ptr!=null; ptr = ptr.next)	{
				FOTableRow child = ptr.ptr;
				child.offsetObject(x, y);
				child.offsetChildren(x, y);
			}
		}

		/// <summary>
		/// Resets and recomputes the cached estimate as the sum of the rows' estimates; with no
		/// rows it is 0.
		/// </summary>
		public override int getEstimatedDepth() 
		{
			area_estimate = 0;
			for (FORowCollectionNode ptr = _children.start(); ptr!=null; ptr = ptr.next)	{
				FOTableRow row = ptr.ptr;
				area_estimate += row.getEstimatedDepth();
			}
			return area_estimate;
		}

		/// <summary>
		/// Sets each row's width to its start and end border and padding plus the widths of its
		/// cells. Example: 2 + 2 plus cells of 100 and 50 gives 154. Returns at the first row where
		/// canBreak holds, leaving that row and later rows unchanged.
		/// </summary>
		public void setRowWidthToWidthOfCells() 
		{
			for (FORowCollectionNode ptr = _children.start(); ptr!=null; ptr = ptr.next)	{
				FOTableRow row = ptr.ptr;
				if (canBreak(_r, (FOTableRow)row))	return;
				int w=0;
				w += row.amountOfBorderAndPaddingStartEx();
				w += row.amountOfBorderAndPaddingEndEx();
				foreach (FOTableCell cell in row.getCells()) {
					w += cell.area_inlineProgressionDimension;
					}
				row.area_inlineProgressionDimension = w;
				}
		}

		public FOBlock getFirstChild() 
		{
			if (_children.size()>0)
				return (FOBlock)_children.first();
			return null;
		}

		public FOBlock getLastChild() 
		{
			if (_children.size()>0)
				return (FOBlock)_children.last();
			return null;
		}

		/// <summary>
		/// NOTE: This is just to help FOTableHeaderOrFooter with problems with null rows at end of doc.
		/// </summary>
		public FOTableRow getLastRow() 
		{
			if (_children.size()>0)
				return (FOTableRow) _children.last();
			return null;
		}

		/// <summary>
		/// Splits off a tail body with the same attributes. Clearing _copyRowsOnClone keeps rows
		/// out of the clone. The last row always moves to the tail, then earlier rows move while
		/// each keeps with next within the page. Example: rows A, B, C where only B keeps with next
		/// leaves A here and puts B, C in the tail. If every row keeps with next, this body ends up
		/// empty. Returns null when there are no rows.
		/// </summary>
		public FOBlock tearOffLastChildren() 
		{
			if (_children.size()>0)	{
				// Save cloning children too:
				_copyRowsOnClone = false;
				FOTableBody tail = (FOTableBody)Clone();
				// Set back on the tail too, because the tail's copy of the flag came from this
				// body while it was false.
				_copyRowsOnClone = true;
				tail._copyRowsOnClone = true;	// put children back on tail as well
				tail.initialiseTail(this);
				tail.setOriginalBlock(this);
				tail.setParent(getParent());
							
				// Must keep a TableHeader, a prep'ed BodyChild, and a TableFooter together:
				while (_children.size()>0)	{
					if (tail._children.size() == 0)	{
						tail.add(_children.RemoveLast());
					}
					else {
						FOTableRow child = _children.last();
						if (!child.keepWithNextWithinPage())
							break;
						tail.addFirst(_children.RemoveLast());
					}
				}
				return tail;
			}
			return null;
		}

		/// <summary>
		/// Only the first ROWS_CHECK_FOR_COLSPAN rows are checked; with no rows the result is 0.
		/// </summary>
		public int getHighestColumnNumber() 
		{
			int rowsToCheck = ROWS_CHECK_FOR_COLSPAN;
			int highest = 0;
			for (FORowCollectionNode ptr = _children.start(); ptr != null && rowsToCheck-- > 0; ptr = ptr.next) {
				FOTableRow row = ptr.ptr;
				highest = System.Math.Max(highest, row.getHighestColumnNumber());
			}
			return highest;
		}


		/// <summary>
		/// The last row absorbs the extra height, and its post-layout expansion and alignment are
		/// run again afterwards. Bodies with no rows are left unchanged.
		/// </summary>
		public override void expandLastRowToMeetTableHeight(RenderingContext rc, int expansion) 
		{
			if (_children != null && _children.size() > 0) {
				FOTableRow lastRow = _children.last();
				lastRow.expandLastRowToMeetTableHeight(rc, expansion);
				lastRow.performPostLayoutExpansionAndAlignment(rc);
			}
		}


		/// <summary>
		/// Only the first 300 rows get separate border objects.
		/// </summary>
		public void createSeparateBorderObjects()
		{
			int maxRows = 300;
			if (_children != null) {
				for (FORowCollectionNode ptr = _children.start(); ptr != null && maxRows-- > 0; ptr = ptr.next) {
					FOTableRow row = ptr.ptr;
					row.createSeparateBorderObjects();
				}
			}
		}

		/// <summary>
		/// Starts from padding alone when borders are separate, otherwise from borders plus
		/// padding. Row heights are then added, stopping only after a row at least two pages past
		/// the break point, so rows just beyond it are still counted. Last, any block-progression
		/// dimension given on the body itself is applied.
		/// </summary>
		public override void recalcOwnBPDAfterLockCheck(RenderingContext rc)
		{
			area_blockProgressionDimension = 0;
			if (SeparationHelper.isSeparate(this))	
				area_blockProgressionDimension = amountOfBlockPDPadding();
			else
				area_blockProgressionDimension = amountOfBlockPDBordersAndPadding();
			if (_children.isEmpty())
				return;

			FORowCollectionNode ptr = _children.start();
			FOTableRow child;
			for (; ptr!=null; ptr = ptr.next)	{
				child = ptr.ptr;
				area_blockProgressionDimension += child.area_blockProgressionDimension;
				if (canBreakAtLeastTwoPagesBig(_r, child))	break;
				}
			// row_span support:
			int[]	temp = new int[_children.size()];
			int j=0;

			ptr = _children.start();
			for (; ptr!=null; ptr = ptr.next)	{
				FOTableRow row = ptr.ptr;
				if (canBreak(_r, (FOTableRow)row))	break;
				temp[j++] = row.area_blockProgressionDimension;
				}

			setBlockProgressionDimensionIfSpecified(rc);
		}

		public override void dumpBorders()
		{
			for (FORowCollectionNode ptr = _children.start(); ptr != null; ptr = ptr.next)
				{
				FOTableRow row = ptr.ptr;
				row.dumpBorders();
				}
		}

		/// <summary>
		/// Always true for a body.
		/// </summary>
		public virtual bool permitRenderOfPartialTable()
		{
			return true;
		}

		public int getMaxRowsBeforeRendering() 
		{
			return _maxRowsBeforeRendering;
		}

		public void increaseRowsBeforeRendering() 
		{
			_maxRowsBeforeRendering += 100;
		}

		public ResolverRecord getResolverRecord() 
		{
			return _resolverRecord;
		}

		/// <summary>
		/// Replaces any existing record with a new empty one and returns it.
		/// </summary>
		public ResolverRecord makeResolutionRecord() 
		{
			_resolverRecord = new ResolverRecord();
			return _resolverRecord;
		}

		/// <summary>
		/// Returns 0 when there are no rows, the same as for any row whose id is 0.
		/// </summary>
		public long getFirstRowId() 
		{
			if (_children.size() == 0) return 0;
			FOTableRow row = (FOTableRow)_children.first();
			return row.getRowId();
		}

		public long getLastRowId() 
		{
			if (_children.size() == 0) return 0;
			FOTableRow row = (FOTableRow)_children.last();
			return row.getRowId();		
		}

		public override void getNestedFootnotes(GenericList here) 
		{
			for (FORowCollectionNode ptr = _children.start(); ptr!=null; ptr = ptr.next)	{
				FOTableRow child = ptr.ptr;
				child.getNestedFootnotes(here);
			}
		}

		public override void getNestedFootnoteAnchorIds(GenericList here) 
		{
			for (FORowCollectionNode ptr = _children.start(); ptr!=null; ptr = ptr.next)	{
				FOTableRow child = ptr.ptr;
				child.getNestedFootnoteAnchorIds(here);
			}
		}

		/// <summary>
		/// Each call returns a new writer instance.
		/// </summary>
		public IPDFWriter getWriter() {
			return new PDFFOTableBodyWriter();
		}

		/// <summary>
		/// Returns the largest implied width among the rows, or 0 when there are none.
		/// </summary>
		public override int getImpliedIPDOfChildren() {
			int max = 0;
			for (FORowCollectionNode ptr = _children.start(); ptr!=null; ptr = ptr.next)	{
				FOTableRow child = ptr.ptr;
				max = Math.Max(max, child.getImpliedIPD());
			}
			return max;
		}

		/// <summary>
		/// Moves every row of other, an earlier piece, in front of this body's rows, leaving other
		/// empty. If this body is empty, the rows just move. Otherwise it first looks for a row in
		/// other, searching from its end, that shares an original row with this body's first row.
		/// If prepend merges that row, it is removed from other so it is not moved twice. Example:
		/// other [A, B1], this [B2, C] gives [A, B2, C]. Always returns true.
		/// </summary>
		public override bool prependImpl(ObjectWithAttributes other) 
		{
			FOTableBody matchingBody=(FOTableBody)other;
			if (matchingBody._children == null || matchingBody._children.size()==0) return true;
						
			if (_children == null || _children.size()==0) {
				// Taking rows from other's end and pushing each to the front keeps their order.
				while (matchingBody._children.size()>0)	{
					FOTableRow child = matchingBody._children.RemoveLast();
					child.setParent(this);
					_children.push_front(child);
				}
				return true;
			}

			ObjectWithAttributes matchingLastRow=matchingBody._children.last();
			ObjectWithAttributes thisFirstRow=_children.first();
			if (!matchingLastRow.isSameOriginalBlockOrLineset(thisFirstRow)) {
				GenericList gl = matchingBody._children.getGenericList().reversed();
				foreach (ObjectWithAttributes tester in gl) {
					if (tester.isSameOriginalBlockOrLineset(thisFirstRow)) {
						matchingLastRow = tester;
						break;
						}
					}
				}

			// Must merge adjacent rows if multiple split
			if (matchingLastRow.isSameOriginalBlockOrLineset(thisFirstRow))	{
				if (thisFirstRow.prepend(matchingLastRow))
					matchingBody._children.remove((FOTableRow)matchingLastRow);
			}

			while (matchingBody._children.size()>0)	{
				FOTableRow child = matchingBody._children.RemoveLast();
				child.setParent(this);
				_children.push_front(child);
			}

			return true;
		}


		/// <summary>
		/// Each removal shifts the next row into index after. Example: with 5 rows, after = 3 and
		/// count = 4, indexes 3 and 3 are removed and then the test fails, so 2 rows go.
		/// </summary>
		protected void deleteRows(int after, int count) {
			if (_children != null) {
				for (int i=0; i<count; i++) {
					// The test compares the position with the shrinking size, so fewer than
					// count rows may be removed when few rows follow position after.
					if (after < _children.size())
						_children.RemoveAt(after);
					}
				}
		}

		protected void deleteRow(FOTableRow row) {
			if (_children != null) {
				_children.remove(row);
				}
		}


		/*
		 * Choices for #get_A_rea:
		 * 1. return a partial; or don't return a partial child
		 * 1.A. Attributes saved at top of page layout must be recalculated on next page (for height calcs). Ugly.
		 */
		public override FOBlock getAreaImpl(GetAreaContext context) {
			// Uses getAreaImpl10.
			return getAreaImpl10(context);
			}

		// complex AND simple tables
		private FOBlock getAreaImpl10(GetAreaContext context) 
		{
			int i=0;
			_copyRowsOnClone = false;
			FOTableBody child			= (FOTableBody)Clone();
			_copyRowsOnClone = true;
			child._copyRowsOnClone = true;
			child.initialiseHead(this);
			child.setOriginalBlock(this);

			// while > 0, set tailed to true:
			int candidateHeight = context.mps;		// page height avail. so far
			bool tailed = false;
			bool atColumnBreakTail = false;

			while (_children.size()-i>0) {
				FOTableRow row = _children.get(i);
				ePageBreak pb = row.getPageBreakBefore();
				bool pa = row.getPageBreakAfter();
				if (PageBreakHelper.causesBreak(pb) && !context.atTopOfPage) {
					tailed = true;
					break;
					}
				// A row fits when the remaining height stays positive after it. At the top of the
				// page a row always moves; otherwise rows with rowspan cells or keep-with-next are
				// held by advancing i.
				if (!tailed && candidateHeight - row.area_blockProgressionDimension > 0) {
					bool moveRow = false;
					if (context.atTopOfPage)	{
						moveRow = true;
					}
					else if (row.hasRowspanCells()) {
					}
					else if (!row.keepWithNextWithinPage()) {
						moveRow = true;
					}
					
					if (moveRow) {
						// move previous children to 'child', then move on:
						for (; i>0; i--) {
							child.add(_children.RemoveFirst());
							}
						FOTableRow first = _children.first();
						// A row containing forced breaks is split: only the piece returned by its
						// getArea is added, and the loop ends.
						if (first.containsChildrenWithPageBreaks(false)) {
							FOTableRow piece = (FOTableRow) first.getArea(context);
							child.add(piece);
							tailed = true;
							break;
						}
						else {
							child.add(_children.RemoveFirst());
						}
					}
					else {
						++i;
					}
					context.atTopOfPage = false;
					// Height is consumed even for held rows, so later rows are measured against
					// the true remaining space.
					candidateHeight -= row.area_blockProgressionDimension;
					if (pa) {
						tailed = true;
						break;
						}
				}
				else if (candidateHeight - (row.area_blockProgressionDimension - SeparationHelper.getBlockProgressionDimension(row)) > 0) {
					//at least one row can be added
					atColumnBreakTail = true;
					bool moveRow = false;
					if (context.atTopOfPage)	{
						moveRow = true;
					}
					else if (row.hasRowspanCells()) {
					}
					else if (!row.keepWithNextWithinPage()) {
						moveRow = true;
					}
					
					if (moveRow) {
						// move previous children to 'child', then move on:
						for (; i>0; i--) {
							child.add(_children.RemoveFirst());
							}
						child.add(_children.RemoveFirst());
					}
					else {
						++i;
					}
					context.atTopOfPage = false;
					candidateHeight -= row.area_blockProgressionDimension;
					if (pa) {
						tailed = true;
					}
					break;
				}
				else {
					break;
				}
			} // end while
			// fix for forced pagebreak or columnbreak inserted
			if (!tailed && !atColumnBreakTail && _children.size()>0) {
				bool keepRow = true;
				FOTableRow row = null;
				// i can equal the row count when every remaining row was held back, so no row is
				// left to split.
				if (i >= _children.size()) {
					keepRow = false;
				}
				else {
					row = _children.get(i);
					if (row.keepTogetherInPageOrColumn(candidateHeight)) {
						if (child._children.size() > 0) {
							keepRow = false;
						}
						else if (!context.atTopOfPage) {
							keepRow = false; 
						}
					}
				}
				if (keepRow) {
					GetAreaContext newContext=new GetAreaContext(context);
					newContext.mps = candidateHeight;
					// The piece counts as being at the page top only if the page was at the top
					// and nothing has been taken yet.
					newContext.atTopOfPage = context.atTopOfPage && child.getRowCount() == 0;
					FOTableRow piece = (FOTableRow) row.getArea(newContext);
					if (piece != null) {
						for (; i>0; i--) {
							child.add(_children.RemoveFirst());
						}
						child.add(piece);
					}
				}
			}
			// With nothing taken, this body still has all its rows and the caller gets null.
			if (child.getRowCount() == 0) {
				return null;
			}
			// Rows changed bodies, so both bodies recompute row heights, resize cells ending in
			// their last row, and recompute their own height.
			child.calcRowHeightThenExpandCellsToRowHeight(context.rc);
			FORowCollectionNode ptr;
			ptr = child.getRows().end();
			if ( (ptr !=null) && (ptr.ptr != null) ) {
				ptr.ptr.resizeCellsFinishingInThisRow(context.rc, ptr, true);
				child.recalcOwnBPD(context.rc);
			}

			calcRowHeightThenExpandCellsToRowHeight(context.rc);
			ptr = getRows().end();
			if ( (ptr !=null) && (ptr.ptr != null) ) {
				ptr.ptr.resizeCellsFinishingInThisRow(context.rc, ptr, true);
				recalcOwnBPD(context.rc);
			}

			return child;
		}

		// complex AND simple tables
		private FOBlock getAreaImpl11(GetAreaContext context) 
		{
			int i=0;
			FOTableBody child			= new FOTableBody(_r);
			child.initialiseHead(this);
			child.setOriginalBlock(this);

			// while > 0, set tailed to true:
			int candidateHeight = context.mps;		// page height avail. so far
			bool tailed = false;
			bool atColumnBreakTail = false;
			while (_children.size()-i>0) {
				FOTableRow row = _children.get(i);
				ePageBreak pb = row.getPageBreakBefore();
				bool pa = row.getPageBreakAfter();
				if (PageBreakHelper.causesBreak(pb) && !context.atTopOfPage) {
					tailed = true;
					break;
					}
				if (candidateHeight - row.area_blockProgressionDimension > 0) {
					bool moveRow = false;
					if (context.atTopOfPage)	{
						moveRow = true;
					}
					else if (row.hasRowspanCells()) {
					}
					else if (!row.keepWithNextWithinPage()) {
						moveRow = true;
					}
					if (moveRow) {
						// move previous children to 'child', then move on:
						for (; i>0; i--) {
							child.add(_children.RemoveFirst());
							}
						FOTableRow first = _children.first();
						if (first.containsChildrenWithPageBreaks(false)) {
							FOTableRow piece = (FOTableRow) first.getArea(context);
							child.add(piece);
							tailed = true;
							break;
						}
						else {
							child.add(_children.RemoveFirst());
						}
					}
					else {
						++i;
					}
					context.atTopOfPage = false;
					candidateHeight -= row.area_blockProgressionDimension;
					if (pa) {
						tailed = true;
					}
				}
				else if (candidateHeight - (row.area_blockProgressionDimension - SeparationHelper.getBlockProgressionDimension(row)) > 0) {
					//at least one row can be added
					atColumnBreakTail = true;
					bool moveRow = false;
					if (context.atTopOfPage)	{
						moveRow = true;
					}
					else if (row.hasRowspanCells()) {
					}
					else if (!row.keepWithNextWithinPage()) {
						moveRow = true;
					}
					
					if (moveRow) {
						// move previous children to 'child', then move on:
						for (; i>0; i--) {
							child.add(_children.RemoveFirst());
							}
						child.add(_children.RemoveFirst());
					}
					else {
						++i;
					}
					context.atTopOfPage = false;
					candidateHeight -= row.area_blockProgressionDimension;
					if (pa) {
						tailed = true;
						break;
					}
				}
				else {
					break;
				}
			} // end while
			// fix for forced pagebreak or columnbreak inserted
			if (!tailed && !atColumnBreakTail && _children.size()>0) {
				FOTableRow row = _children.get(i);
				bool keepRow = true;
				if (row.keepTogetherInPageOrColumn(candidateHeight)) {
					if (child._children.size() > 0) {
						keepRow = false;
					}
					else if (!context.atTopOfPage) {
						keepRow = false; 
					}
				}
				if (keepRow) {
					GetAreaContext newContext=new GetAreaContext(context);
					newContext.mps = candidateHeight;
					newContext.atTopOfPage = context.atTopOfPage && child.getRowCount() == 0;
					FOTableRow piece = (FOTableRow) row.getArea(newContext);
					if (piece != null) {
						for (; i>0; i--) {
							child.add(_children.RemoveFirst());
						}
						child.add(piece);
					}
				}
			}
			if (child.getRowCount() == 0) {
				return null;
			}

			child.calcRowHeightThenExpandCellsToRowHeight(context.rc);
			FORowCollectionNode ptr;
			ptr = child.getRows().end();
			if ( (ptr !=null) && (ptr.ptr != null) ) {
				ptr.ptr.resizeCellsFinishingInThisRow(context.rc, ptr, true);
				child.recalcOwnBPD(context.rc);
			}

			calcRowHeightThenExpandCellsToRowHeight(context.rc);
			ptr = getRows().end();
			if ( (ptr !=null) && (ptr.ptr != null) ) {
				ptr.ptr.resizeCellsFinishingInThisRow(context.rc, ptr, true);
				recalcOwnBPD(context.rc);
			}
			child.getContainingTable();

			return child;
		}

		/// <summary>
		/// Visits this body first and then its rows through the collection.
		/// </summary>
		public override void accept(IVisitor visitor) {
			visitor.visit(this);
			if (_children != null)
				_children.accept(visitor);
		}

		// debug testing routines

		public void dumpRowIds() {
			if (_children != null) {
				foreach (FOTableRow row in _children.getArrayList())
					Logger.getLogger().debug(row.getId());
			}
		}

	}
}
