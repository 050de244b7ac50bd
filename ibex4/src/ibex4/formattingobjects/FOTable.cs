namespace ibex4.formattingobjects
{
	using System;
	using System.Text;
	using System.Collections;

	/// <summary>
	/// Represents an fo:table with a specific width, and its own id
	/// </summary>
	abstract internal class FOTable: BlockLevelNode, interfaces.SupportsPartialSolutions
		, ibex4.interfaces.IPDFWritable, ibex4.interfaces.IVisitable
	{
		private static int _table_id_seed = 677;

		private int _own_width_from_columns = 0;
		private int _highest_column_number_discovered;
		private int _table_id;
		private constants.TriState _omitHeaderOnBreak = constants.TriState.uninitialized;
		private constants.TriState _omitFooterOnBreak = constants.TriState.uninitialized;
		private ibex4.collections.GenericList _columns = new ibex4.collections.GenericList();
		private bool _columnWidthsCalculated = false;
		private bool _haveWarnedAboutColumnWidths = false;
		protected int[] _colWidthMps;
		private int _totalColumnWidths;
		private bool _resolving;
        
		#region constructors
		public FOTable(renderer.RenderingContext rc) : base(rc)
		{
			// Wrap the table id seed before it gets close to the int upper bound.
			if(_table_id_seed > int.MaxValue - 100)
			{
				_table_id_seed = 0;
			}
			// Ids come from a process-wide counter, so they stay unique only until it wraps to 0.
			_table_id = _table_id_seed++;
		}

		#region deep copy

		/// <summary> Copies the Table</summary>
		/// <returns> a copied table
		/// </returns>
		/// <seealso cref="Clone" />
		public override Object Clone()
		{
			// create new Table
			FOTable newfotable = (FOTable)base.Clone();
			// Clone column widths
			if(_colWidthMps != null)
			{
				// The width array is copied so that changing widths in one table does not affect
				// the other.
				newfotable._colWidthMps = (int[]) _colWidthMps.Clone();
			}
			// Clone columns
			newfotable._columns = new ibex4.collections.GenericList();
			foreach(FOTableColumn existingCol in _columns)
			{
				FOTableColumn newCol = (FOTableColumn) existingCol.Clone();
				// The copied column keeps the stored order and gets the new table as its parent.
				newCol.setParent(newfotable);
				newfotable._columns.push_back(newCol);
			}
			return newfotable;
		}

		#endregion

		#endregion


		/// <summary> truth that the table renders in 'right-to-left' order
		/// 
		/// </summary>
		/// <returns> boolean
		/// </returns>
		private bool rtl()
		{
			// Only the exact value "rl-tb" makes the table right-to-left; any other value is
			// left-to-right.
			bool truorflse = "rl-tb".Equals(get((short)213).getString(this));
			return truorflse;
		}
		public bool getDoesHeaderApplyToThisFragment()
		{
			// A header is dropped only on a fragment of a split table that is not the leading
			// part, and only when omission on break is set. The footer rule below is the same with
			// the trailing part.
			return !getHasBeenSplit() || getIsLeadingPart() || !getOmitHeaderOnBreak();
		}

		public bool getDoesFooterApplyToThisFragment()
		{
			return !getHasBeenSplit() || getIsTrailingPart() || !getOmitFooterOnBreak();
		}

		///<summary>Adds a column to the list</summary>
		///<param name="col">The column to add</param>
		public void addColumn(FOTableColumn col)
		{
			if (col != null)
			{
				col.setParent(this);
				// Right-to-left tables prepend columns, so _columns holds them in reverse source
				// order.
				if (rtl())
				{
					_columns.push_front(col);
				}
				else
				{
					_columns.push_back(col);
				}
			}
		}

		///<summary>Adds a body to the list</summary>
		///<param name="body">The body to add</param>
		public void addBody(FOTableBody body)
		{
			// Column numbers are scanned when the first body is added, and this runs even if body
			// is null. Columns added after that are not counted here.
			if (ibex4.collections.GenericList.empty(_children))
			{
				updateHighestColumnNumberDiscoveredFromTableColumnElements();
			}
			if (body != null)
			{
				_children.push_back(body);
				body.setParent(this);
			}
		}

		///<summary>returns the widths of the columns</summary>
		///<returns>the widths of the columns</returns>
		public int[] getColWidths()
		{
			return _colWidthMps;
		}

		/// <summary> Calculate the column widths of this table.
		/// </summary>
		private void calcColumnWidths(ibex4.renderer.RenderingContext rc, int referenceWidth)
		{
			// make a ColumnWidthCalculator and let it
			// calculate and reset the widths
			ibex4.utils.columnwidthcalcs.ColumnWidthCalculator cwc = ibex4.utils.columnwidthcalcs.ColumnWidthCalculatorFactory.make(rc, this);
			_colWidthMps = cwc.calcColumnWidths(rc, this, referenceWidth);
			// Add the column widths together. This will be the width of each row. The table row width can be set shorter
			// than these column widths.
			_totalColumnWidths = 0;
			// Example: widths 100, 200 and 50 give a total of 350.
			for (int i = 0; i < _colWidthMps.Length; i++)
			{
				_totalColumnWidths += _colWidthMps[i];
			}
		}

		///<summary>gets the bodies of the table</summary>
		///<returns>the bodies.</returns>
		public ibex4.collections.GenericList getBodies()
		{
			return _children;
		}
		public bool getIsNoRoomConsideringHeaderAndFooter(ibex4.utils.GetAreaContext context)
		{
			int maxbpd = context.getMps();
			// No room when the remaining space does not exceed the prevailing header and footer heights.
			if (maxbpd <= getPrevailingHeaderHeight() + getPrevailingFooterHeight())
			{
				return true;
			}
			return false;
		}		

		///<summary>
		///Pre-processing before figuring out border and padding information.<br/>
		///Column numbers are assigned and, if borders collapse, the border widths are zeroed.
		///</summary>
		///<param name="rc">RenderingContext object</param>
		public override void preprocessingBeforeCalculatingIndents(renderer.RenderingContext rc)
		{
			if (_columns != null)
			{
				// Column numbers are assigned here so they are in place before indents are
				// calculated.
				assignColumnNumbers();
			}
			
			if (ibex4.utils.helpers.SeparationHelper.isCollapse(this))
			{
				this.setBordersWidthsToZero();
			}
		}

		///<summary>Assigns the column numbers of the tables.</summary>
		private void assignColumnNumbers()
		{
			if (_columns == null)
			{
				return;
			}
			
			// The counter starts at 0 so the first unnumbered column is clamped to 1 below. An
			// unnumbered column follows the previous one. Example: number 5 then an unnumbered
			// column gives 5 and 6. All unnumbered gives 1, 2, 3, stored zero-based as 0, 1, 2.
			int nextColNumber = 0;
			foreach (FOTableColumn col in _columns)
			{
				int columnNumber = nextColNumber;
				if (col.attributeExists(196) == true)
				{
					ibex4.properties.Property colNoProp = col.get((short)196);
					columnNumber = colNoProp.getInteger(col);
					// An explicit number below 1 is logged as a warning and replaced with 1.
					if (columnNumber < 1)
					{
						System.Text.StringBuilder sb = new System.Text.StringBuilder();
						sb.Append("table-column").Append(" element has invalid ");
						sb.Append(ibex4.constants.Ids.names[196]).Append(" attribute '").Append(columnNumber).Append("'");

						ibex4.logging.Logger.getLogger().warning(sb.ToString());
						columnNumber = 1;
					}
				}
				else if (columnNumber < 1)
				{
					columnNumber = 1;
				}
				int zeroBaseColNum = columnNumber - 1;
				col.setCorrectColumnNumberZeroBased(zeroBaseColNum);
				// set start index for next col (if not specified)
				nextColNumber = columnNumber + 1;
			}
		}
		///<summary>Returns a table-column element of the table</summary>
		///<returns>The n-th table-column element, or null.</returns>
		public FOTableColumn getColumn(int n)
		{
			// A negative or out-of-range n gives null, not an exception.
			if (n >= 0)
			{
				if (n < _columns.Count)
				{
					return (FOTableColumn)_columns[n];
				}
			}
			return null;
		}

		///<summary>The table-column elements of the table</summary>
		///<returns>A GenericList of the table-column elements of the table.</returns>
		public ibex4.collections.GenericList getColumns()
		{
			return _columns;
		}
		/// <summary>
		/// Returns the highest actual column count of the header, the bodies and the footer.
		/// </summary>
		/// <param name="rc"></param>
		public int getActualMaxColumnCount(renderer.RenderingContext rc)
		{
			// The largest count of header, bodies and footer wins. A table with none of them gives
			// 0.
			int numCols = 0;

			FOTableHeader header = getHeader();
			if (header != null)
			{
				numCols = System.Math.Max(numCols, header.getActualMaxColumnCount(rc));
			}

			IEnumerator it = _children.GetEnumerator();
			while (it.MoveNext())
			{
				FOTableBody body = (FOTableBody)it.Current;
				numCols = System.Math.Max(numCols, body.getActualMaxColumnCount(rc));
			}

			FOTableFooter footer = getFooter();
			if (footer != null)
			{
				numCols = System.Math.Max(numCols, footer.getActualMaxColumnCount(rc));
			}
			return numCols;
		}

		///<summary>Set the highest column number that has been discovered in this table's columns</summary>
		private void updateHighestColumnNumberDiscoveredFromTableColumnElements()
		{
			if (!ibex4.collections.GenericList.empty(_columns))
			{
				int runningColNumber = 0;

				foreach (FOTableColumn col in _columns)
				{
					// Example: unnumbered, unnumbered, then number 5 gives 1, 2, 5, so the highest
					// is 5. The stored value never goes down because it is combined with Max.
					col.calcTraits();
					int curColNumber = runningColNumber + 1;
					if (col.getHasProperty(196))
					{
						curColNumber = col.get((short)196).getInteger(col);
					}
					_highest_column_number_discovered = System.Math.Max(_highest_column_number_discovered, curColNumber);
					runningColNumber = curColNumber;
				}
			}
		}

		public FOTable setResolving(bool resolv)
		{
			_resolving = resolv;
			return this;
		}

		/// <summary> Return true, if we have already warned about the fact that the column widths were not consistent throughout the table.
		/// </summary>
		public bool getHaveWarnedAboutColumnWidths()
		{
			return (_haveWarnedAboutColumnWidths);
		}

		/// <summary>Set the indicator for if we have warned about the fact that the column widths are not consistent throughout the table.
		/// </summary>
		/// <param name="b"></param>
		public void setHaveWarnedAboutColumnWidths(bool b)
		{
			_haveWarnedAboutColumnWidths = b;
		}

		/// <summary> Reset the row widths of the table without changing the actual column width.
		/// </summary>
		protected void resetRowWidths(ibex4.renderer.RenderingContext rc, ibex4.collections.AreaStack stack)
		{
			FOTableHeader header = getHeader();
			if (header != null)
			{
				header.setRowWidthToWidthOfCells(rc, stack);
			}

			foreach (FOTableBody b in this._children)
			{
				b.setRowWidthToWidthOfCells(rc, stack);
			}
			FOTableFooter footer = getFooter();
			if (footer != null)
			{
				footer.setRowWidthToWidthOfCells(rc, stack);
			}
		}

		/// <summary> Return the sum of the column widths of the table.
		/// </summary>
		/// <returns></returns>
		public int getTotalColumnWidths()
		{
			return (_totalColumnWidths);
		}
		public override string getDescriptionForErrorMessages()
		{
			return "table";
		}
		protected override System.Collections.IList getChildrenForSplitting()
		{
			return this._children;
		}
		protected override int getSizeOfHeader()
		{
			return getPrevailingHeaderHeight();
		}
		protected override int getSizeOfTrailer()
		{
			return getPrevailingFooterHeight();
		}
		/// <summary>
		/// Determines the children elements that should
		/// be contained in the head and tail of a split
		/// </summary>
		/// <returns>A collections.GenericList object containing the children who, if they don't fit in the head, need to be split</returns>
		public override ibex4.collections.GenericList getChildrenWhichWouldNeedToSplitForThisToSplit()
		{
			// Only the first body is returned; null when there are no bodies.
			if (this._children.Count == 0)
			{
				return null;
			}
			ibex4.collections.GenericList retVal = new ibex4.collections.GenericList();
			retVal.push_back(this._children.first());
			return retVal;
		}
		/// <summary> Stretch out the last row in the last body of the table so that it matches the target height of the table.</summary>
		/// <param name="expansion">Amount by which the last row in the table will stretch.</param>
		public override void expandLastRowToMeetTableHeight(renderer.RenderingContext rc, int expansion)
		{
			if (this._children != null && this._children.size() > 0)
			{
				// The whole expansion goes to the last body, which passes it on to its last row.
				FOTableBody b1 = (FOTableBody)this._children.last();
				b1.expandLastRowToMeetTableHeight(rc, expansion);
			}
		}

		/// <summary>Getter for whether to omit the header</summary>
		/// <returns>Whether to omit the header.</returns>
		public bool getOmitHeaderOnBreak()
		{
			// The property is read once and cached, so later changes to it are not seen.
			if (_omitHeaderOnBreak == constants.TriState.uninitialized)
			{
				if (get((short)206).getBool())
				{
					_omitHeaderOnBreak = constants.TriState.tru;
				}
				else
				{
					_omitHeaderOnBreak = constants.TriState.flse;
				}
			}
			return _omitHeaderOnBreak == constants.TriState.tru;
		}

		/// <summary>Getter for whether to omit the footer</summary>
		/// <returns>Whether to omit the footer.</returns>
		public bool getOmitFooterOnBreak()
		{
			if (_omitFooterOnBreak == constants.TriState.uninitialized)
			{
				if (get((short)205).getBool())
				{
					_omitFooterOnBreak = constants.TriState.tru;
				}
				else
				{
					_omitFooterOnBreak = constants.TriState.flse;
				}
			}
			return _omitFooterOnBreak == constants.TriState.tru;
		}

		/// <summary> Gets the row count of all the bodies in this table
		/// </summary>
		/// <returns> int: the total number of rows
		/// </returns>
		public int getRowCountInAllBodies()
		{
			int total = 0;

			if (_children != null && _children.size() > 0)
			{
				IEnumerator it = _children.GetEnumerator();
				while(it.MoveNext())
				{
					FOTableBody body = (FOTableBody)it.Current;
					total += body.getRowCount();
				}
			}
			return total;
		}

		/// <summary>Returns the last row in the last body of the table.</summary>
		/// <returns> the last row in the last body, or null.</returns>
		public FOTableRow getLastRowInLastBody()
		{
			if(!empty())
			{
				FOTableBody body = (FOTableBody)_children.last();
				if (body != null)
				{
					return body.getLastRow();
				}
			}
			return null;
		}

		/// <summary>Returns the first row in the first body of the table.</summary>
		/// <returns> the first row in the first body, or null.</returns>
		public FOTableRow getFirstRowInFirstBody()
		{
			if(!empty())
			{
				FOTableBody body = (FOTableBody)_children.first();
				if (body != null && !body.empty())
				{
					return body.getFirstRow();
				}
			}
			return null;
		}
		#region IPDFWriter Members

		/// <summary> Return the PDF writer for this table</summary>
		/// <returns> the writer that will handle the normal interactions of this FO Object
		/// </returns>
		public interfaces.IPDFWriter getWriter()
		{
			return new ibex4.destinations.pdf.writers.PDFFOTableWriter();
		}

		#endregion
		#region IVisitable Members
		public override void accept(ibex4.interfaces.IVisitor visitor)
		{
			visitor.push(this);
			visitor.visit(this);

			if (!visitor.getFinished())
			{
				FOTableHeader header = getHeader();
				FOTableFooter footer = getFooter();
				// The footer is visited before the header, then the bodies. pop always runs, so
				// push and pop stay paired even when the visitor finishes early.
				if (footer != null)
				{
					footer.accept(visitor);
				}
				if (header != null)
				{
					header.accept(visitor);
				}
			}
			if (!visitor.getFinished() && !ibex4.collections.GenericList.empty(_children))
			{
				_children.accept(visitor);
			}

			visitor.pop();
		}
		#endregion

		protected void collapseHeaderBorders( FOTable table, FOTableHeaderOrFooter header)
		{
			if (header == null || table == null || !ibex4.utils.helpers.SeparationHelper.isCollapse(table))
			{
				return;
			}
            
			header.calcTraits();
			ibex4.utils.borderresolvers.CollapsedBorderResolver borderResolver =
				new ibex4.utils.borderresolvers.CollapsedBorderResolver(this._rc, table.getParent(), table, header);
			int rownumInTable = 0;
			ibex4.collections.RowCollection rows = header.getRows();
            
			for(ibex4.collections.RowCollectionNode rowNode = rows.start(); rowNode != null; rowNode = rowNode.next)
			{
				FOTableRow row = rowNode.row_ptr;
				row.calcTraits();
                
				borderResolver.collapse(rownumInTable, rowNode, null, null, true, true);
			}
		}

		protected void collapseFooterBorders( FOTable table, FOTableHeaderOrFooter footer)
		{
			if (footer == null || table == null || !ibex4.utils.helpers.SeparationHelper.isCollapse(table))
			{
				return;
			}
			footer.calcTraits();
			ibex4.utils.borderresolvers.CollapsedBorderResolver borderResolver =
				new ibex4.utils.borderresolvers.CollapsedBorderResolver(this._rc, table.getParent(), table, footer);
			int rownumInTable = 0;
			ibex4.collections.RowCollection rows = footer.getRows();
			for(ibex4.collections.RowCollectionNode rowNode = rows.start(); rowNode != null; rowNode = rowNode.next)
			{
				FOTableRow row = rowNode.row_ptr;
				row.calcTraits();
                
				borderResolver.collapse(rownumInTable, rowNode, null, null, true, true);
			}
		}

		///<summary>
		///Gets the height of the table-header that applies to this fragment
		///<para>see also: <see cref="getDoesHeaderApplyToThisFragment"/> and <see cref="getOmitHeaderOnBreak"/></para>
		///</summary>
		///<returns>the header height, or 0.</returns>
		public int getPrevailingHeaderHeight()
		{
			// Zero when the header is omitted on this fragment or the table has none.
			if (getDoesHeaderApplyToThisFragment() == false)
			{
				return 0;
			}
			FOTableHeader header = getHeader();
			if (header == null)
			{
				return 0;
			}
			return header.allocation_block_progression_dimension;
		}

		///<summary>
		///Gets the height of the table-footer that applies to this fragment
		///<para>see also: <see cref="getDoesFooterApplyToThisFragment"/> and <see cref="getOmitFooterOnBreak"/></para>
		///</summary>
		///<returns>the footer height, or 0.</returns>
		public int getPrevailingFooterHeight()
		{
			if (getDoesFooterApplyToThisFragment() == false)
			{
				return 0;
			}
			FOTableFooter footer = getFooter();
			if (footer == null)
			{
				return 0;
			}
			return footer.allocation_block_progression_dimension;
		}

		public override void recalcOwnBPDAfterLockCheck(ibex4.renderer.RenderingContext rc)
		{
			// In the separate model the table's borders and padding count. In the collapse model
			// only padding counts, because the border widths were zeroed in
			// preprocessingBeforeCalculatingIndents. Example: padding 10, header 20, bodies 100
			// and 50, footer 15 give 195.
			if (ibex4.utils.helpers.SeparationHelper.isSeparate(this))
			{
				allocation_block_progression_dimension = getBordersAndPaddingBlockProgressionDimension();
			}
			else
			{
				allocation_block_progression_dimension = amountOfBlockPDPadding();
			}
			if (this.getDoesHeaderApplyToThisFragment())
			{
				this.allocation_block_progression_dimension += this.getPrevailingHeaderHeight();
			}
			foreach (ibex4.formattingobjects.FOTableBody body in this.getBodies())
			{
				this.allocation_block_progression_dimension += body.allocation_block_progression_dimension;
			}
			if (this.getDoesFooterApplyToThisFragment())
			{
				this.allocation_block_progression_dimension += this.getPrevailingFooterHeight();
			}
			// This runs only after header, bodies and footer have been summed.
			setBlockProgressionDimensionIfSpecified(false);
		}

		// handles id setting, and getting
		public int getTableId()
		{
			return _table_id;
		}

		public override void performPostLayoutExpansionAndAlignment(ibex4.renderer.RenderingContext rc)
		{
			// Relative positioning is applied to the table first, then the parts in the order
			// header, bodies, footer.
			applyAnyRelativePositioning();
            
			FOTableHeader h = this.getHeader();
			if(h != null)
			{
				h.performPostLayoutExpansionAndAlignment(rc);
			}
			
			foreach (ibex4.formattingobjects.FOTableBody fTableBody in this.getBodies())
			{
				fTableBody.performPostLayoutExpansionAndAlignment(rc);
			}
      
			{
				FOTableFooter f = this.getFooter();
				if(f != null)
				{
					f.performPostLayoutExpansionAndAlignment(rc);
				}
			}
		}

		public int getHighestColumnNumberDiscovered()
		{
			return _highest_column_number_discovered;
		}

		public void updateHighestColumnNumberDiscovered(int new_value)
		{
			// Never lowers the value.
			_highest_column_number_discovered = System.Math.Max(_highest_column_number_discovered, new_value);
		}

		/// <summary> Return if the header or footer can contain elements that depend on the current row.
		/// </summary>
		/// <returns></returns>
		public virtual bool getHeadersAndFootersAreDynamic()
		{
			return false;
		}
		/// <summary> Return the current header that should be used.</summary>
		/// <returns>
		/// </returns>
		public virtual FOTableHeader getHeader()
		{
			// The base table has no header; subclasses supply one.
			return null;
		}
		/// <summary> Return the header that applies to the given row.</summary>
		/// <param name="row">
		/// </param>
		/// <returns>
		/// </returns>
		protected virtual FOTableHeader getHeaderWhichAppliesToThisRowImpl(FOTableRow row)
		{
			return null;
		}
		/// <summary> Return the header that applies to the given row, if headers apply to this fragment.</summary>
		/// <param name="row"></param>
		/// <returns></returns>
		public FOTableHeader getHeaderWhichAppliesToThisRow(FOTableRow row)
		{
			if(!getDoesHeaderApplyToThisFragment())
			{
				return null;
			}
			return getHeaderWhichAppliesToThisRowImpl(row);
		}
		protected virtual FOTableFooter getFooterWhichAppliesToThisRowImpl(FOTableRow row)
		{
			return null;
		}
		/// <summary> Return the footer that applies to the given row, if footers apply to this fragment.
		/// </summary>
		/// <param name="row"></param>
		/// <returns></returns>
		public virtual FOTableFooter getFooterWhichAppliesToThisRow(FOTableRow row)
		{
			if(!getDoesFooterApplyToThisFragment())
			{
				return null;
			}
			return getFooterWhichAppliesToThisRowImpl(row);
		}

		public virtual FOTableFooter getFooter()
		{
			return null;
		}

		/// <summary> 
		/// Position the header block part.
		/// </summary>
		public virtual void positionHeader(ibex4.renderer.RenderingContext rc, ibex4.collections.AreaStack stack)
		{
		}

		/// <summary> 
		/// Position the footer block part.
		/// </summary>
		public virtual void positionFooter(ibex4.renderer.RenderingContext rc, ibex4.collections.AreaStack stack)
		{
		}

		/// <summary> Test for whether the specified part (Body) is the first part of
		/// a table.
		/// </summary>
		/// <param name="body">The body object to test.
		/// </param>
		/// <returns>true if the given body object is the first part.
		/// </returns>
		public bool isFirstBody(FOTableBody body)
		{
			if(ibex4.collections.GenericList.empty(this._children))
			{
				return false;
			}
			// Matches by reference; a table with no bodies gives false.
			if(object.ReferenceEquals(this._children.first(), body))
			{
				return true;
			}
			return false;
		}

		/// <summary> Test for whether the specified part is the last part of
		/// a table.
		/// </summary>
		/// <param name="body">The body object to test.
		/// </param>
		/// <returns>true if the given body object is the last part.
		/// </returns>
		public bool isLastBody(FOTableBody body)
		{
			if(ibex4.collections.GenericList.empty(this._children))
			{
				return false;
			}
			if(object.ReferenceEquals(this._children.last(), body))
			{
				return true;
			}
			return false;
		}

		public virtual FOTableHeader getHeaderForBorderCollapse()
		{
			return null;
		}

		public virtual FOTableFooter getFooterForBorderCollapse()
		{
			return null;
		}

		protected void position(ibex4.renderer.RenderingContext rc, ibex4.collections.AreaStack stack, FOTableHeaderOrFooter part)
		{
			if (part == null)
			{
				return;
			}

			part.calcTraits();

			// The part is placed at the running offset and laid out with int.MaxValue as its
			// limit, so its rows are positioned without a space limit. The offset then advances by
			// the part's height.
			ibex4.layout.LayoutManager.positionChildBlock(rc, stack, part, cumulative_block_progression_dimension);
			part.positionChildBlocks(rc, stack, int.MaxValue, false, new ibex4.layout.Spacing(false));
			cumulative_block_progression_dimension += part.allocation_block_progression_dimension;
		}

		protected void calculateColumnWidthsIfRequired()
		{
			// The flag is set before calculating, so widths are computed at most once per table.
			// Later calls can only widen the allocation.
			if (!_columnWidthsCalculated)
			{
				_columnWidthsCalculated = true;
				calcColumnWidths(_rc, content_inline_progression_dimension);
			}
			if (_totalColumnWidths > allocation_inline_progression_dimension)
			{
				// Example: an allocation of 500, columns totalling 520, and inline borders and
				// padding of 10 give 530.
				allocation_inline_progression_dimension = _totalColumnWidths + getBorderAndPaddingInline();
			}
		}

		public void repositionHeaderBodiesAndFooter()
		{
			if (empty())
			{
				return;
			}

			// Header, bodies and footer are stacked from offset 0. Example: a header of 20 and
			// bodies of 100 and 50 place the bodies at 20 and 120 and the footer at 170. An empty
			// table returns earlier with its offsets untouched.
			cumulative_block_progression_dimension = 0;

			if ( getDoesHeaderApplyToThisFragment() )
			{
				FOTableHeader header = getHeader();
				if (header != null)
				{
					header.allocation_offset_before_edge = 0;
					header.allocation_offset_start_edge = 0;
					cumulative_block_progression_dimension += header.allocation_block_progression_dimension;
				}
			}

			foreach(FOTableBody b in getChildren())
			{
				b.allocation_offset_before_edge = cumulative_block_progression_dimension;
				b.allocation_offset_start_edge = 0;
				cumulative_block_progression_dimension += b.allocation_block_progression_dimension;
			}

			if ( getDoesFooterApplyToThisFragment() )
			{
				FOTableFooter footer = getFooter();
				if (footer != null)
				{
					footer.allocation_offset_before_edge = cumulative_block_progression_dimension;
					footer.allocation_offset_start_edge = 0;
					cumulative_block_progression_dimension += footer.allocation_block_progression_dimension;
				}
			}
		}


		/// <summary> Check this node to see if we can calculate AutoData.</summary>
		/// <param name="rc">
		/// </param>
		/// <param name="depth">
		/// </param>
		/// <returns>
		/// </returns>
		public override ibex4.utils.columnwidthcalcs.AutoData getCalculateAutoDataImpl(renderer.RenderingContext rc, int depth)
		{
			ibex4.utils.columnwidthcalcs.AutoData data = new ibex4.utils.columnwidthcalcs.AutoData();

			if (checkForSpecifiedWidths(data))
			{
				return data;
			}

			// Only the first body is used. A first child that is not a body, or a null result,
			// leaves data at its defaults, and the loop always ends after one body.
			foreach(ibex4.formattingobjects.BlockOrInlineLevelNode  bch in _children)
			{
				if (!(bch is ibex4.formattingobjects.FOTableBody))
				{
					break;
				}

				// get the AutoData from the body
				ibex4.utils.columnwidthcalcs.AutoData data2 = bch.getCalculateAutoDataImpl(rc, depth);

				// Only the longest word includes the table's inline borders and padding. The other
				// values are taken from the body as they are.
				if(data2 == null)
				{
					break;
				}

				// the longest word includes the borders and padding of the table
				data2.longest_word_mps += getBorderAndPaddingInline();

				// set the greatest of all_words
				data.all_words_mps = System.Math.Max(data.all_words_mps, data2.all_words_mps);

				// set the greatest of longest_word
				data.longest_word_mps = System.Math.Max(data.longest_word_mps, data2.longest_word_mps);

				// set the greatest of max_something
				data.maximum_width_specified = System.Math.Max(data.maximum_width_specified, data2.maximum_width_specified);
				data.minimum_width_specified = System.Math.Max(data.minimum_width_specified, data2.minimum_width_specified);

				// OK, stop looping, we found what we're searching for
				break;
			}
			return data;
		}

		/// <summary> Reset the rowspans at the end of the table in the last body.
		/// </summary>
		public void resetRowspansAtEndOfTable()
		{
			FOTableBody lastBody = (FOTableBody)this.getLastChild();
			
			if (lastBody != null)
			{
				lastBody.resetRowspansAtEndOfTable();
			}
		}


		public override bool getCanCalculateOwnWidthFromColumns()
		{
			// The sum is reset first. When false is returned it may hold only some of the columns,
			// so read getOwnWidthFromColumns only after true.
			_own_width_from_columns = 0;

			// If we don't have any columns, we cannot calculate the widths from the
			// columns
			if (ibex4.collections.GenericList.empty(_columns))
			{
				return false;
			}

			foreach (FOTableColumn col in _columns)
			{
				// Every column needs an explicit, non-proportional width.
				if (!col.getHasProperty(197))
				{
					return false;
				}
				string width = (col.get((short)197)).getSpecifiedWithUnits();

				if (ibex4.utils.helpers.StringHelper.empty(width))
				{
					return false;
				}
				if (width.StartsWith("proportional"))
				{
					return false;
				}
				// Example: three fixed columns of 100, 200 and 150 numbered 1 to 3 give true and a
				// width of 450.
				_own_width_from_columns += col.get((short)197).getMps(this);
			}

			// OK, the number of columns is, by definition, the highest number
			// of column encountered. So we insist that we have all fixed
			// column widths specifed with exactly this number, which should
			// confirm that all variable columns are at the beginning and the end.
			if (ibex4.collections.GenericList.size(_columns) != getHighestColumnNumberDiscovered())
			{
				// Example: column elements numbered 1 and 3 give a size of 2 but a highest number
				// of 3, so the result is false.
				return false;
			}

			return true;
		}

		public override int getOwnWidthFromColumns()
		{
			return _own_width_from_columns;
		}
		
		
		protected override bool getApplyTableHeightAlgorithms()
		{
			return true;
		}
		
		public override bool getHeightPropertyAppliesToThisElement(int which_call)
		{
			return true;
		}
	}
}
