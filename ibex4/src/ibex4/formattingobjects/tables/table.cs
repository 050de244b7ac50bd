/*
 * Defines the parts of a table below the table object itself: caption, cell, column, header and
 * footer, a pending-rowspan holder, and adaptors that let the generic SolutionHelper split
 * captions, cells and rows. Captions and cells send both splitImpl and getPartialSolutionsImpl
 * through a fresh adaptor that can create an empty object of the same class, push children into it
 * and supply a TableCellSplittingSolution. The row adaptor reports a horizontal layout, treats the
 * row's cells as its children and puts split cells back by column number. Cells hold placement
 * state (row range, start column, colspan, rowspan, expansions, links to neighbouring cells) set
 * from outside, and initialiseHead copies part of it onto split heads.
 */
using System;
using ibex4.destinations.pdf.writers;
using ibex4.utils.creators;
using ibex4.layout;
using ibex4.interfaces;
using ibex4.renderer;
using ibex4.regions;
using ibex4.collections;
using ibex4.logical;
using ibex4.utils;
using ibex4.utils.helpers;
using ibex4.color;

namespace ibex4.formattingobjects.tables {
	/// <summary>
	/// Adapts a table caption for splitting by the solution helper.
	/// </summary>
	class SolutionHelperAdaptor_FOTableCaption : SolutionHelperAdaptor_BlockWithBlockLevelChildren {
	/// <summary>
	/// The caption being split, handed to the splitting solution built in getClassSpecificSolution.
	/// </summary>
	private FOTableCaption _tc;
	
	public SolutionHelperAdaptor_FOTableCaption(FOTableCaption cell) : base(cell) {
		_tc = cell;
	}
	
	/// <summary>
	/// Gives the helper an empty caption of the same class, which it then fills through
	/// addChildElementToHeadElement.
	/// </summary>
	public override BlockLevelNode createObjectOfSameClass(RenderingContext rc) {
		return new FOTableCaption(rc);
	}
	
	public override void addChildElementToHeadElement(BlockLevelNode head, ObjectWithAttributes child) {
		// Heads of another type and children that are not block-level nodes are ignored, so the
		// casts below cannot throw.
		if ((!(head is FOTableCaption) || !(child is BlockLevelNode))) {		// in case
			return;
		}
		FOTableCaption cell_head = (FOTableCaption) head;
		cell_head.push_back((BlockLevelNode) child);
	}
	
	/// <summary>
	/// Captions reuse the cell splitting solution rather than having one of their own.
	/// </summary>
	public override ibex4.layout.Solution getClassSpecificSolution() {
		return new TableCellSplittingSolution(_tc);
	}
}

	/// <summary>
	/// The XSL-FO 'table-caption' object within 'table'.
	/// </summary>
	class FOTableCaption : BlockWithBlockLevelChildren , SupportsPartialSolutions , AReferenceArea {
	
	/// <summary>
	/// Zeroes the inherited row-size expansion; in FOTableCell the same field is added to the
	/// block-progression dimensions in recalcOwnBPDAfterLockCheck.
	/// </summary>
	public void clearExpansionToRowSize() {
		_expansion_to_row_size = 0;
	}
	
	public FOTableCaption(RenderingContext rc) : base(rc) {
	}
	
	public override String getDescriptionForErrorMessages() {
		return "table-caption";
	}
	
	/// <summary>
	/// A new adaptor and helper are made on each call, so no splitting state is kept between calls;
	/// the helper splits vertically to match the solution passed as best.
	/// </summary>
	public override BlockLevelNode splitImpl(RenderingContext rc,
		AreaStack stack, FORegion region, Solution best, GenericList regionUnpositionedBlocks, int current_column_number) {

		SolutionHelperAdaptor sha = new SolutionHelperAdaptor_FOTableCaption(this);
		SolutionHelper sh = new SolutionHelper();
		return sh.splitForVerticalLayout(
				rc,
				stack,											//	current_stack
				region,
				best,											//	solution_to_match
				sha,
				regionUnpositionedBlocks,						//	regionUnpositionedBlocks
				current_column_number
			);
	}
	
	/// <summary>
	/// Partial solutions are built through the same adaptor as splitImpl, so both see the same head
	/// creation and child handling.
	/// </summary>
	public override void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, Solution sol, GetAreaContext context
		, int current_column_number) {
		
		SolutionHelperAdaptor sha = new SolutionHelperAdaptor_FOTableCaption(this);
		SolutionHelper sh = new SolutionHelper();
		sh.createPartialSolutionsForVerticalLayout(
				rc,
				stack,
				sol,
				context,
				sha,
				current_column_number
			);
	}
	
	public override bool getHeightPropertyAppliesToThisElement() {
		return true;
	}
}

	/// <summary>
	/// Adapts a table cell for splitting by the solution helper.
	/// </summary>
	class SolutionHelperAdaptor_FOTableCell : SolutionHelperAdaptor_BlockWithBlockLevelChildren {
	
	private FOTableCell _cell;
	
	public SolutionHelperAdaptor_FOTableCell(FOTableCell cell) : base(cell) {
		_cell = cell;
	}
	
	public override BlockLevelNode createObjectOfSameClass(RenderingContext rc) {
		return new FOTableCell(rc);
	}
	
	public override void addChildElementToHeadElement(BlockLevelNode head, ObjectWithAttributes child) {
		if ((!(head is FOTableCell) || !(child is BlockLevelNode))) {		// in case
			return;
		}
		FOTableCell cell_head = (FOTableCell) head;
		cell_head.push_back((BlockLevelNode) child);
	}
	
	public override ibex4.layout.Solution getClassSpecificSolution() {
		return new TableCellSplittingSolution(_cell);
	}
}

	/// <summary>
	/// The XSL-FO 'table-cell' object within 'table'.
	/// </summary>
	class FOTableCell : BlockWithBlockLevelChildren , ICloneable, AReferenceArea, IPDFWritable {
	
	
	/// <summary>
	/// Never assigned, so it keeps the default 0; a _rowspan of 0 means the value has not yet been
	/// read from the attributes.
	/// </summary>
	private static short ROWSPAN_UNDEFINED;
	
	/// <summary>
	/// Sized to the colspan by initialiseCellsBelow and indexed by column offset within the span;
	/// entries stay null until setCellBelow fills them.
	/// </summary>
	private FOTableCell[] _cells_below;												// cells below this one, but could be zero if there are none for this column (rowspan)
	/// <summary>
	/// Appended in call order by setCellOnRight; null until initialiseCellsBelow runs.
	/// </summary>
	private GListBase<FOTableCell> _cells_on_right;
	
	public bool top_border_rendered_already;
	public int left_border_rendered_already_across_n_rows;
	private int _row_number_of_last_row;												// if rowspan=2 for example, gives the number of the second row this cell appears in
	private int _row_number_of_first_row;
	/// <summary>
	/// 0 means not yet read; getColspan fills it on first use.
	/// </summary>
	private int _colspan;
	private int _column_number_cell_starts_in;
	private short _rowspan = ROWSPAN_UNDEFINED;
	
	private bool _is_first_cell_in_row;
	private bool _is_last_cell_in_row;
	private bool _cell_ended_row;							// as opposed to just a finish-row highlighting the position of the end anchor
	
	/// <summary>
	/// Extra block-progression added to the cell's height when it spans rows;
	/// recalcOwnBPDAfterLockCheck adds it to both allocation and content dimensions.
	/// </summary>
	private int _expansion_for_rowspan;
	
	public FOTableCell(RenderingContext rc) : base(rc) {
	}
	
	public override object Clone() {
		FOTableCell cell = (FOTableCell) base.Clone();
		return cell;
	}
	
	/// <summary>
	/// Copies placement flags, spans, start column and rowspan expansion; row numbers, borders and
	/// cell links are not copied. A null source leaves every field unchanged.
	/// </summary>
	public void setFlagsColspanEtcFrom(FOTableCell other) {
		if (other == null) return;
		
		_is_first_cell_in_row = other._is_first_cell_in_row;
		_is_last_cell_in_row = other._is_last_cell_in_row;
		_cell_ended_row = other._cell_ended_row;
		_colspan = other._colspan;
		_rowspan = other._rowspan;
		_column_number_cell_starts_in = other._column_number_cell_starts_in;
		_expansion_for_rowspan = other._expansion_for_rowspan;
	}
	
	public bool getIsLastCellInRow() {
		return _is_last_cell_in_row;
	}
	
	public bool getIsFirstCellInRow() {
		return _is_first_cell_in_row;
	}
	
	public bool getEndedRow() {
		return _cell_ended_row;
	}
	public void setIsFirstCellInRow(bool value) {
		_is_first_cell_in_row = value;
	}
	
	public void setIsLastCellInRow(bool value) {
		_is_last_cell_in_row = value;
	}	
	
	public void setCellEndedRow(bool value) {
		_cell_ended_row = value;
	}
	
	/// <summary>
	/// Read lazily from attribute 202 and clamped to at least 1, so an attribute of 0 or below
	/// gives 1; since the result is never 0 afterwards, the attribute is read only once.
	/// </summary>
	public int getColspan() {
		if (_colspan == 0) {
			_colspan = (int) get( 202 ).getShort( this );
			_colspan = System.Math.Max( 1, _colspan );
		}
		return _colspan;
	}	
	
	/// <summary>
	/// Prepares a head created by splitting: it takes the source's flags and borders but starts
	/// with no rowspan expansion.
	/// </summary>
	public override void initialiseHead(ObjectWithAttributes source) {
		base.initialiseHead(source);
		setExpansionForRowSpan(0);
		
		if (!(source is FOTableCell)) return;
		FOTableCell cell = (FOTableCell) source;
		setFlagsColspanEtcFrom(cell);
		// Needed again because setFlagsColspanEtcFrom has just copied the source's expansion.
		setExpansionForRowSpan(0);
		
		setBordersToCloneOf(cell);
	}
	
	/// <summary>
	/// Same lazy pattern as getColspan, using attribute 204 and the sentinel 0; setRowspan(0) would
	/// make the next call read the attribute again.
	/// </summary>
	public short getRowspan() {
		if (_rowspan == ROWSPAN_UNDEFINED) {
			_rowspan = (short) get( 204 ).getShort( this );
			_rowspan = ShortHelper.Max( 1, _rowspan );
		}
		return _rowspan;
	}
	
	public int getColumnNumberLowestZeroBased() {
		return _column_number_cell_starts_in;
	}
	
	public void setColumnNumberZeroBased( int colno ) {
		_column_number_cell_starts_in = colno;
	}
	
	/// <summary>
	/// Base computes the dimensions, then both expansions are added; for example base content 1000,
	/// rowspan expansion 200 and row-size expansion 50 give 1250.
	/// </summary>
	public override void recalcOwnBPDAfterLockCheck(RenderingContext rc) {
		
		bool show_as_table_cell = true;
		object parent = getParent();
		
		if (show_as_table_cell) {
			
			base.recalcOwnBPDAfterLockCheck( rc );
			
			allocation_block_progression_dimension    += _expansion_for_rowspan;
			content_block_progression_dimension       += _expansion_for_rowspan;
			
			allocation_block_progression_dimension    += _expansion_to_row_size;
			content_block_progression_dimension       += _expansion_to_row_size;
		}
			
		setBlockProgressionDimensionIfSpecified( false );
	}
	
	public override String getDescriptionForErrorMessages() {
		return "table-cell";
	}
	
	/// <summary>
	/// Inclusive last column: a cell starting in column 2 with colspan 3 ends in column 4.
	/// </summary>
	public short getColumnNumberHighestZeroBased() {
		return (short)(_column_number_cell_starts_in + getColspan() - 1);
	}
	
	public void setExpansionForRowSpan(int exp) {
		_expansion_for_rowspan = exp;
	}
	
	public int getExpansionForRowspan() {
		return _expansion_for_rowspan;
	}
	
	public override IPDFWriter getWriter() {
		return PDFFOTableCellWriter.getInstance();
	}
	
	public void clearExpansionToRowSize() {
		_expansion_to_row_size = 0;
	}
	
	public FOTableRow getParentAsRowOrNull() {
		// Null when the cell sits directly in a body, without a row.
		return getParent() as FOTableRow;
	}
	
	public void setRowspan(short value) {
		_rowspan = value;
	}
	
	public override void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, Solution sol, GetAreaContext context
		, int current_column_number) {
		
		SolutionHelperAdaptor sha = new SolutionHelperAdaptor_FOTableCell(this);
		SolutionHelper sh = new SolutionHelper();
		sh.createPartialSolutionsForVerticalLayout(
				rc,
				stack,
				sol,
				context,
				sha,
				current_column_number
			);
	}
	
	public override BlockLevelNode splitImpl(RenderingContext rc,
		AreaStack stack, FORegion region, Solution best, GenericList regionUnpositionedBlocks, int current_column_number) {

		SolutionHelperAdaptor sha = new SolutionHelperAdaptor_FOTableCell(this);
		SolutionHelper sh = new SolutionHelper();
		return sh.splitForVerticalLayout(
				rc,
				stack,											//	current_stack
				region,
				best,											//	solution_to_match
				sha,
				regionUnpositionedBlocks,						//	regionUnpositionedBlocks
				current_column_number
			);
	}
	
	/// <summary>
	/// Only the first child is returned, or null when the cell has no children list.
	/// </summary>
	public override object getHorizontalChildrenWhichWouldNeedToSplitForThisToSplit() {
		if (_children == null) return null;
		
		// table cells are always assumed to need to split
		return _children.first();
	}
	public void setRowNumberOfLastRow(int value) {
		_row_number_of_last_row = value;
	}
	
	public int getRowNumberOfLastRow() {
		return _row_number_of_last_row;
	}
	
	public void setRowNumberOfFirstRow(int value) {
		_row_number_of_first_row = value;
	}
	
	public int getRowNumberOfFirstRow() {
		return _row_number_of_first_row;
	}
	
	/**
	 * renders the border based on the context
	 */
	public override void getBordersOnly(RenderingContext rc, AreaStack stack, SegmentListWrapper seg_list_holder) {
		// Without borders it returns at once; otherwise the border creator is called once per
		// spanned column with the full span each time, so columns 1 to 3 give calls with i = 1, 2
		// and 3.
		if (!getHasAnyBorders()) return;
		BorderCreator bc = BorderCreatorFactory.create(rc, this, seg_list_holder);
		
		int left = getColumnNumberLowestZeroBased ();
		int right = getColumnNumberHighestZeroBased ();
		for (int i = left; i <= right; i++) {
			bc.createBorders(rc, stack, this, left, right, i);
		}
	}
	
	/// <summary>
	/// The background is drawn in one call over offsets 0 to colspan - 1 relative to the cell, so
	/// colspan 3 covers 0 to 2.
	/// </summary>
	public override void getBackgroundOnly(RenderingContext rc, TransformationStack tstack, SegmentListWrapper segment_list_holder, GenericList background_image_list) {
		BackgroundCreator bc = new BackgroundCreator(rc, this, segment_list_holder, background_image_list);
		int bg_left = getColspan () - 1;
		
		// only renders the background
		bc.createBackground(rc, tstack, this, 0, /*the last col number =*/ bg_left);
	}
	
	protected override bool getApplyTableHeightAlgorithms() {
		return true;
	}
	
	public override bool getHeightPropertyAppliesToThisElement() {
		return true;
	}
	
	/// <summary>
	/// Must run before setCellBelow and setCellOnRight, which otherwise do nothing; running it
	/// again drops every link stored earlier.
	/// </summary>
	public void initialiseCellsBelow() {
		int colspan = getColspan();
		_cells_below = new FOTableCell[ colspan ];
		_cells_on_right = new GListBase<FOTableCell>();
	}
	
	/// <summary>
	/// Offsets outside the array, or a call before initialiseCellsBelow, are ignored without error.
	/// </summary>
	public void setCellBelow(int column_offset, FOTableCell cell) {
		if (column_offset >= 0 && _cells_below != null && _cells_below.Length > column_offset )		// 'column_offset >= 0' debug check
			_cells_below[column_offset] = cell;
	}
	
	public void setCellOnRight(FOTableCell cell) {
		if (_cells_on_right != null)
			_cells_on_right.push_back(cell);
	}
	
	/// <summary>
	/// Returns null for out-of-range offsets, before initialiseCellsBelow, or where no cell was
	/// set.
	/// </summary>
	public FOTableCell getCellBelowFromOffset(int column_offset) {
		if (column_offset >= 0 && _cells_below != null && _cells_below.Length > column_offset )
			return _cells_below[column_offset];
		return null;
	}
	
	public GListBase<FOTableCell> getCellsRight() {
		return _cells_on_right;
	}
	
	/// <summary>
	/// Cells report zero start and end indents whatever their attributes say.
	/// </summary>
	public override int getIndentStart_CachedValue() {
		return 0;											// of ipd
	}
	
	public override int getIndentEnd_CachedValue() {
		return 0;											// of ipd
	}
}

	/// <summary>
	/// This isn't a class as such - this is just to indicate that borders are required on this element.
	/// The column object itself isn't a child of other objects.  Rather, they're maintained as a separate list in the table class.
	/// </summary>
	class FOTableColumn : ObjectWithAttributes, ICloneable, AnObjectWithBorders, AReferenceArea {
	
	/// <summary>
	/// Share of remaining width, stored by setProportion; nothing in this class reads it apart from
	/// getProportion.
	/// </summary>
	private float _proportion;
	/// <summary>
	/// Zero-based column number, set from outside through setCorrectColumnNumberZeroBased.
	/// </summary>
	private int _correctColumnNumber;
	
	public FOTableColumn(RenderingContext rc) : base(rc) {
	}
	
	public override object Clone() {
		return base.Clone();
	}
	
	public int getCorrectColumnNumberZeroBased() {
		return _correctColumnNumber;
	}
	
	public void setCorrectColumnNumberZeroBased(int a) {
		_correctColumnNumber = a;
	}
	
	/// <summary>
	/// Left empty, so a column never recalculates a block-progression dimension of its own.
	/// </summary>
	public override void recalcOwnBPDAfterLockCheck(RenderingContext rc) {
	}
	
	/**
	 * table columns are just placeholders for filling the background
	 */
	public override void getBackgroundOnly(RenderingContext rc, TransformationStack tstack, SegmentListWrapper segment_list_holder, GenericList background_image_list) {
		// When the column's attribute 27 colour is transparent and its parent is a table, the
		// table's colour is used and, if opaque, stored on the column so later calls read it
		// directly; the background then covers the single column offset 0.
		FOColour bg_colour = get( 27 ).getColor(this);
		if (bg_colour.getIsTransparent()) {
			object parent = getParent();
			if (parent is FOTable) {
				FOTable ther = (FOTable) parent;
				bg_colour = ther.get( 27 ).getColor(ther);
				if (!bg_colour.getIsTransparent()) {
					setAttribute( 27, bg_colour);
				}
			}
		}
		BackgroundCreator bc = new BackgroundCreator(rc, this, segment_list_holder, background_image_list);
		bc.createBackground(rc, tstack, this, 0, /*the last col number =*/ 0);
	}
	
	// 	proportion of remaining space to take - set by the table
	public void setProportion(float value) {
		_proportion = value;
	}
	
	public float getProportion() {
		return _proportion;
	}
	
	public override String getDescriptionForErrorMessages() {
		return "table-column";
	}
}

	/// <summary>
	/// This is the class of table-header and table-footer.  It's a body element.
	/// </summary>
	abstract class FOTableHeaderOrFooter : FOTableBody , ICloneable {
	
	/// <summary>
	/// Null until setLastRowForMarkers is called.
	/// </summary>
	private FOTableRow _last_row_for_markers;							// the row on the header / footer that should contain markers
	
	public FOTableHeaderOrFooter(RenderingContext rc) : base(rc) {
	}
	
	public override object Clone() {
		FOTableHeaderOrFooter body = (FOTableHeaderOrFooter) base.Clone();
		return body;
	}
	
	public override bool getCanContainBlockLevelChildren() {
		return true;
	}

	public void setLastRowForMarkers(FOTableRow last) {
		_last_row_for_markers = last;
	}
	
	public FOTableRow getLastRowForMarkers() {
		return _last_row_for_markers;
	}
}

	/// <summary>
	/// Implements the table-header object for xsl-fo.
	/// </summary>
	class FOTableHeader : FOTableHeaderOrFooter , ICloneable {
	
	public FOTableHeader(RenderingContext rc) : base(rc) {
	}
	
	public override String getDescriptionForErrorMessages() {
		return "table-header";
	}
}

	/// <summary>
	/// Implements the table-footer object for xsl-fo.
	/// </summary>
	class FOTableFooter : FOTableHeaderOrFooter , ICloneable {
	
	public FOTableFooter(RenderingContext rc) : base(rc) {
	}
	
	public override String getDescriptionForErrorMessages() {
		return "table-footer";
	}
}

/**
* holder for rowspans pending
* this could be done using a global array but wouldn't be thread-safe
*/
	class PendingRowspan : ICloneable {
	
		/// <summary>
		/// The spanning cell; the column methods below call it directly, so it must not be null
		/// when they run.
		/// </summary>
		public FOTableCell cell;
		/// <summary>
		/// Number of rows the cell still has to cover.
		/// </summary>
		public short rows_pending;
		
		/// <summary>
		/// MemberwiseClone is shallow: the copy shares the same cell object and copies
		/// rows_pending.
		/// </summary>
		public Object Clone() {
			return MemberwiseClone();
		}
		
		public int getColumnNumberLowestZeroBased() {
			return cell.getColumnNumberLowestZeroBased ();
		}
		
		public int getColumnNumberHighestZeroBased() {
			return cell.getColumnNumberHighestZeroBased ();
		}
}

	/// <summary>
	/// Adapts a table row for horizontal splitting by the solution helper.
	/// </summary>
	class SolutionHelperAdaptor_FOTableRow : SolutionHelperAdaptor {
	
	private FOTableRow _row;
	
	public SolutionHelperAdaptor_FOTableRow(FOTableRow block) : base(block) {
		_row = block;
	}
	
	/// <summary>
	/// A row with no cells counts as empty, matching getChildElementsSize returning 0.
	/// </summary>
	public override bool empty() {
		return _row.getCellCount() == 0;
	}
	
	public override int getChildElementsSize() {
		return _row.getCellCount();
	}
	
	public override ObjectWithAttributes getChildElementAt(int index) {
		return _row.getAt (index);
	}
	
	public override bool getAllElementsCanBeSplit(RenderingContext rc, GetAreaContext context) {
		return _row.getAllElementsCanBeSplit(rc, context);
	}
	
	public override BlockLevelNode createObjectOfSameClass(RenderingContext rc) {
		return new FOTableRow(rc);
	}
	
	/// <summary>
	/// Split cells are placed by their column number rather than appended, so the head row keeps
	/// cells in their columns.
	/// </summary>
	public override void addChildElementToHeadElement(BlockLevelNode head, ObjectWithAttributes child) {
		if ((!(head is FOTableRow) || !(child is FOTableCell))) {		// in case
			return;
		}
		FOTableRow row_head = (FOTableRow) 
				head;
		row_head.insertInColumnNumberPosition((FOTableCell) 
				child, true);
	}

	public override ibex4.layout.Solution getClassSpecificSolution() {
		// getBlock returns the row given to the constructor, so the cast holds for rows built
		// through this adaptor.
		return new TableRowSplittingSolution((FOTableRow) getBlock() );
	}
	
	/// <summary>
	/// false tells the helper that the row's cells sit side by side rather than stacked.
	/// </summary>
	public override bool getLayoutIsVertical() {
		return false;
	}
	
	/// <summary>
	/// Cells get their own splitting solution; any other child gets null.
	/// </summary>
	public override ibex4.layout.Solution getClassSpecificSolutionForChild(BlockLevelNode child) {
		if (child is FOTableCell) {
			return new TableCellSplittingSolution(child);
		}
		return null;
	}
}

}
