/*
 * Models a table as an optional header, an ordered list of table bodies, an optional footer and a
 * list of column definitions, and drives its layout. Traits are calculated for all these parts,
 * and then column numbers are assigned and borders resolved. Column widths are computed once, on
 * the first positioning pass. getAreaImpl paginates by cloning the table without bodies and moving
 * whole bodies from this instance into the clone until the remaining height runs out; it then asks
 * the first body that did not fit for a partial area. Every clone shares one TableSharedState, so
 * markers gathered in finalCommit build up across all fragments of the table.
 */
using System;
using System.Collections;
using System.Text;
using xslfo.collections;
using xslfo.constants;
using xslfo.interfaces;
using xslfo.layout;
using xslfo.logical;
using xslfo.properties;
using xslfo.utils;
using xslfo.utils.borderresolvers;
using xslfo.utils.columwidthcalcs;
using xslfo.visitors;
namespace xslfo.formattingobjects {

	/// <summary> An all-singing, all-dancing table
	/// </summary>
	internal class FOTable:FOBlock, xslfo.interfaces.AReferenceArea, xslfo.interfaces.ABlockWithSubordinateObjects, xslfo.interfaces.Estimateable, 
	                        xslfo.interfaces.IPDFWritable, xslfo.interfaces.IVisitable, xslfo.interfaces.IFinalCommit, xslfo.interfaces.IBeforePostioningChildBlocks {
		
		/// <summary>
		/// Tri-state caches: 0 means not yet worked out, 1 means true and -1 means false. They are
		/// filled on the first call of isInsideStaticContent, omitHeaderOnBreak and
		/// omitFooterOnBreak.
		/// </summary>
		private short _isInsideStaticContent = 0;
		private short _omitHeaderOnBreak = 0;
		private short _omitFooterOnBreak = 0;
		/// <summary>
		/// Set by the first positionChildBlocks call, so later calls reuse _colWidthMps instead of
		/// computing the widths again.
		/// </summary>
		private bool _columnWidthsCalculated = false;
		private bool _haveWarnedAboutColumnWidths = false;
		
		/// <summary>
		/// Clone assigns this object by reference, so this table and every fragment made from it
		/// see the same marker list.
		/// </summary>
		private TableSharedState _sharedState = new TableSharedState();
		
		private GenericList _columns = new GenericList();
		private FOTableHeader _header;
		/// <summary>
		/// Holds table bodies only; every use casts its entries to FOTableBody. getAreaImpl drains
		/// it from the front as bodies move into a fragment.
		/// </summary>
		private GenericList _children = new GenericList();
		private FOTableFooter _footer;
		
		/// <summary>
		/// One width per column, filled by calcColumnWidths; _totalColumnWidths holds their sum.
		/// </summary>
		protected int[] _colWidthMps;
		private int _totalColumnWidths;
		/// <summary>
		/// When true, calculateTraitsRecursively skips collapseBorders. It is only changed through
		/// setResolving.
		/// </summary>
		private bool _resolving = false;
		/// <summary>
		/// Read by Clone. getAreaImpl and tearOffLastChildren set it false around their Clone call
		/// so the copy starts with no bodies, then set it back to true on both instances.
		/// </summary>
		private bool _copyRowsOnClone = true;
		
		public FOTable(xslfo.renderer.RenderingContext rc):base(rc)
		{
		}
		
		
		
		/// <returns> This instance cloned; the bodies are only copied when rows are copied on clone
		/// </returns>
		public override System.Object Clone()
		{
			// The shared state is handed over as the same object rather than a copy, so markers
			// recorded through either table are visible to both.
			FOTable table = (FOTable) base.Clone();
			table._sharedState = this._sharedState;

			if (this._header != null)
			{
				table._header = (FOTableHeader) this._header.Clone();
			}

			if (this._footer != null)
			{
				table._footer = (FOTableFooter) this._footer.Clone();
			}

			// When false, the clone gets an empty body list, and the caller fills it with bodies
			// taken from this table.
			if (_copyRowsOnClone)
			{
				table._children = (GenericList)this._children.Clone();
			}
			else
			{
				table._children = new GenericList();
			}
			// The width array is duplicated, so writing to the clone's widths leaves this table's
			// widths unchanged.
			table._colWidthMps = (int[]) this._colWidthMps.Clone();
			table._totalColumnWidths = this._totalColumnWidths;
			// Columns are cloned in their stored order and each one is reparented to the clone, so
			// right-to-left tables keep the same column order as the source.
			table._columns = new GenericList();
			foreach(FOTableColumn fOTableColumn in _columns)
			{
				FOTableColumn col = (FOTableColumn)fOTableColumn.Clone();
				col.setParent(table);
				table._columns.push_back(col);
			}
			return table;
		}


		/// <returns> True if this instance is right-to-left, e.g. Arabic tables
		/// </returns>
		private bool rtl()
		{
			// Right-to-left only when property 219 reads exactly "rl-tb"; any other value gives
			// false. The property is read again on each call, with no cache.
			bool __rtl = "rl-tb".Equals(@get((short) 219).getString(this));
			return __rtl;
		}
		
		
		// ---------------------------------------------------------
		
		public void  addColumn(FOTableColumn col)
		{
			if (col != null)
			{
				col.setParent(this);
				// In a right-to-left table each new column goes to the front, so columns added as
				// A, B, C are stored as C, B, A.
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
		
		/// <summary>
		/// Ignores null. Otherwise the body is appended, marked as contained in a block and
		/// reparented to this table.
		/// </summary>
		public void  addBody(FOTableBody body)
		{
			if (body != null)
			{
				_children.Add(body);
				body.setIsContainedInBlock(true);
				body.setParent(this);
			}
		}

		/// <summary>
		/// Returns the array itself rather than a copy.
		/// </summary>
		public int[] getColWidths()
		{
			return _colWidthMps;
		}

		private void  calcColumnWidths(int referenceWidth)
		{
			// The factory picks a calculator for this table. The length of the returned array
			// decides how many widths are summed, so widths 3000, 5000 and 2000 give a total of
			// 10000.
			ColumnWidthCalculator ccc = ColumnWidthCalculatorFactory.make(this);
			_colWidthMps = ccc.calcColumnWidths(_r, this, referenceWidth);

			_totalColumnWidths = 0;
			for (int i = 0; i < _colWidthMps.Length; i++)
			{
				_totalColumnWidths += _colWidthMps[i];
			}
		}
		
		
		public FOTableHeader getHeader()
		{
			return _header;
		}
		
		public FOTableFooter getFooter()
		{
			return _footer;
		}
		
		/// <summary>
		/// Returns the live list, so anything a caller adds or removes changes this table.
		/// </summary>
		public GenericList getBodies()
		{
			return _children;
		}
		
		/// <returns> True if no room is left for body content once the header and
		/// footer have been allowed for
		/// </returns>
		private bool noRoomConsideringHeaderAndFooter(GetAreaContext context)
		{
			// Header and footer are both subtracted here, whatever the omit-on-break settings.
			// Example: mps 50000, padding 2000, header 8000 and footer 40000 leave 0, and 0 or
			// less counts as no room.
			int mps = context.mps - context.padding;

			if (_header != null)
			{
					mps -= _header.area_blockProgressionDimension;
			}

			if (_footer != null)
			{
					mps -= _footer.area_blockProgressionDimension;
			}

			if (mps <= 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <returns> A table containing what will fit in the mps, or null if nothing fits.
		/// </returns>
		/// <param name="context">
		/// </param>
		public override FOBlock getAreaImpl(GetAreaContext context)
		{
			
			if (noRoomConsideringHeaderAndFooter(context))
			{
				return null;
			}
			
			// ----------------------------------------------------
			// Set up pagination taking account of table-footers
			// and table-headers
			// ----------------------------------------------------
			int mps = context.mps - context.padding;
			
			if (_header != null)
			{
				mps -= _header.area_blockProgressionDimension;
			}
			
			if (_footer != null && !omitFooterOnBreak())
			{
				mps -= _footer.area_blockProgressionDimension;
			}			   
			
			// Are any headers or footers markers? This matters
			// when creating the partial tables.
			bool applyMarkers = false;
			if ((_header != null) && _header.hasAnyTableMarkers())
			{
				applyMarkers = true;
			}
			else if ((_footer != null) && _footer.hasAnyTableMarkers())
			{
				applyMarkers = true;
			}
			// ----------------------------------------------
			// Create the basic objects in the area tree,
			// but adorn then no further until they are 
			// approved
			// ----------------------------------------------
			_copyRowsOnClone = false;
			// With _copyRowsOnClone false, wsTable gets this table's columns, header, footer and
			// widths but no bodies. Bodies are then moved into it one at a time.
			FOTable wsTable = (FOTable) this.Clone();
			// Both flags go back to true so that later clones of either table copy their bodies
			// again.
			_copyRowsOnClone = true;
			wsTable._copyRowsOnClone = true;
			// ----------------------------------------------
			// `pushSplitStatus` has to be done before 
			// `initialiseHead`
			// ----------------------------------------------
			pushSplitStatus();

			// The fragment is initialised from this table and records it as its original block.
			wsTable.initialiseHead(this);
			wsTable.setOriginalBlock(this);

			if (_children.Count > 0)
			{
				FOTableBody b = null;
				// Whole bodies move from the front of this table to the fragment while they fit,
				// and each move shrinks mps. Example: with mps 30000 and bodies of 10000, 15000
				// and 12000, the first two move, mps drops to 5000 and the third body stops the
				// loop.
				while (_children.Count > 0)
				{
					b = (FOTableBody) _children.first();
					if (b.area_blockProgressionDimension > mps)
					{
						break;
					}

					// The body is told it is at the top of the page only when the context says so
					// and the fragment has no bodies yet.
					if (b.containsChildrenWithPageBreaks(context.atTopOfPage && wsTable._children.Count == 0))
					{
						break;
					}

					wsTable.addBody((FOTableBody) _children.RemoveFirst());
					mps -= b.area_blockProgressionDimension;
				}
							
				// b is the body that stopped the loop. If every body fitted, nothing is left
				// to split.
				if (b != null && _children.Count > 0)
				{ 
					// The stopping body is asked for a partial area that fits the leftover mps,
					// 5000 in the example above. If it returns one, that part is added and mps
					// shrinks by its actual height.
					GetAreaContext newContext = new GetAreaContext(context);
				 	newContext.mps = mps;
					FOTableBody newB = (FOTableBody) b.getArea(newContext);	
					if (newB != null)
					{
					  wsTable.addBody(newB);
				 	  mps -= newB.getBlockProgressionDimension();
					}
				}
			}
			
			// Runs only when the fragment got at least one body. The header is assigned again to
			// this table, or cleared from it when the header is omitted on break.
			if (_header != null && wsTable.getBodies().Count > 0)
			{			
				if (omitHeaderOnBreak())
				{
					setHeader(null);
				}
				else
				{
					setHeader(_header);
				}
			}

			if (_footer != null)
			{
				
				// The fragment keeps the footer unless it is omitted on break. setFooter hands the
				// fragment this table's footer object itself and reparents it to the fragment.
				if (omitFooterOnBreak())
				{
					wsTable.setFooter(null);
				}
				else
				{
					wsTable.setFooter(_footer);
				}
			}
						
			// Nothing fitted, not even part of a body. The split status pushed earlier is popped
			// before returning null, so pushes and pops stay paired.
			if (wsTable.getBodies().Count == 0)
			{
				popSplitStatus();
				return null;
			}
			
			// Are any headers or footers markers? 
			// if so then we need to call beforePositioningChildBlocks now,
			// so that the marker(s) are registered and processed correctly.
			if (applyMarkers)
			{
				wsTable.beforePositioningChildBlocks(context.rc);
			}
			
			return wsTable;
		}
		
		/// <summary>
		/// A non-null header is reparented to this table and marked as contained in a block; null
		/// just clears the header.
		/// </summary>
		public void  setHeader(FOTableHeader header)
		{
			this._header = header;
			if (header != null)
			{
				header.setParent(this);
				header.setIsContainedInBlock(true);
			}
		}
		
		public void  setFooter(FOTableFooter footer)
		{
			this._footer = footer;
			if (footer != null)
			{
				footer.setParent(this);
				footer.setIsContainedInBlock(true);
			}
		}
		
		
		
		public override void  dumpPosition()
		{
			foreach(FOTableColumn column in _columns)
			{
				column.dumpPosition();
			}			
			
			if (_header != null)
			{
				_header.dumpPosition();
			}
			
			foreach(FOTableBody child in _children)
			{
				child.dumpPosition();
			}

			if (_footer != null)
			{
				_footer.dumpPosition();
			}
		}
		
		public override bool containsChildrenWithPageBreaks(bool currentlyAtTopOfPage)
		{
		  // Only bodies are checked, not the header or footer. Only the first body gets the
		  // caller's top-of-page flag; after any body without breaks, the flag is false for all
		  // the rest.
		  foreach (FOTableBody child in _children)
		  {
			 if (child.containsChildrenWithPageBreaks(currentlyAtTopOfPage))
			 {
				return true;
			 }
			 currentlyAtTopOfPage = false;
		  }
		  return false;
		}

		public override void  processBeforeCalculatingIndents(xslfo.renderer.RenderingContext rc)
		{
			// These changes to borders must be known when indents are calculated
			collapseBorders(rc);
		}
		
		/// <summary> Work out what column each xsl-fo:table-column <em>belongs
		/// to</em>.
		/// </summary>
		private void  assignColumnNumbers()
		{
			if (_columns == null)
			{
				return ;
			}

			// Columns without property 202 take the slot after the previous column, and columns
			// with it jump to that number. Example: columns with no number, with 5, and with no
			// number get zero-based numbers 0, 4 and 5.
			int defaultNumber = 0;

			foreach(FOTableColumn col in _columns)
			{
				int number = defaultNumber;

				if (col.attributeExists(202))
				{
					Property numberProp = col.@get((short) 202);
					number = numberProp.getInteger();

					/* Check for 0 and negative numbers */
					if (number < 1)
					{
						StringBuilder mes = new StringBuilder();
						mes.Append("fo:table-column").Append(" element has invalid ").Append(Ids.names[202]).Append(" attribute '").Append(number).Append("'");
						torbera.logging.Logger.getLogger().warning(mes.ToString());
						number = 1;
					}
				}
				else
				{
					// No column number attribute
					if (number < 1)
					{
						number = 1;
					}
				}
				int zeroBasedNumber = number - 1;
				col.setCorrectColumnNumberZeroBased(zeroBasedNumber);
				defaultNumber = number + 1;
			}
		}
		
		/// <summary> Resolves the borders of the table, either collapsed or separate,
		/// once the column numbers are known.
		/// </summary>
		public void  collapseBorders(xslfo.renderer.RenderingContext rc)
		{
			if (_columns != null)
			{
				// The column set needs to be known before
				// the borders are resolved
				assignColumnNumbers();
			}
			
			// Nothing is resolved when border resolution is disabled in the user-agent defaults.
			// Otherwise the separation setting picks the collapsed or the separate resolver from
			// the rendering context, and a null resolver is skipped.
			BorderResolver resolver = null;
			if (!UserAgentDefaults.DisableBorderResolution)
			{
				if (xslfo.utils.helpers.SeparationHelper.isCollapse(this))
				{
					resolver = rc.getCollapsedBorderResolver();
				}
				else
				{
					resolver = rc.getSeparateBorderResolver();
				}
				if (resolver != null)
				{
					resolver.init(rc, this);
					resolver.resolve();
				}
			}
		}
		
		public FOTableColumn getColumn(int n)
		{
			// Indexes the stored order, which is reversed for right-to-left tables. An index out
			// of range gives null.
			if ((n >= 0) && (n < _columns.Count))
			{
				return (FOTableColumn) _columns[n];
			}
			else
			{
				return null;
			}
		}
		
		public GenericList getColumns()
		{
			return _columns;
		}
		
		public int getActualMaxColumnCount()
		{
			// Work out the maximum number of columns the table has in any row
			int maxCols = 0;
			
			if (_header != null)
			{
				maxCols = System.Math.Max(maxCols, _header.getActualMaxColumnCount(_r));
			}
			
			foreach(FOTableBody child in _children)
			{
				maxCols = System.Math.Max(maxCols, child.getActualMaxColumnCount(_r));
			}
			
			
			if (_footer != null)
			{
				maxCols = System.Math.Max(maxCols, _footer.getActualMaxColumnCount(_r));
			}
			
			return maxCols;
		}
		
		// Tables can be defined by the table-columns or through the bodies
		public int getHighestColumnNumber()
		{
			// With column definitions, the result is the larger of the column count and any value
			// of property 202; for example, 3 columns with one numbered 6 give 6. Without
			// definitions, the widest row is used. In both cases the first body's highest column
			// number can raise the result, and later bodies are not consulted.
			int cols = 0;
			
			// Firstly, if there are some columns, use these
			if (_columns != null && _columns.Count > 0)
			{
				cols = _columns.Count;
	
				foreach(FOTableColumn col in _columns)
				{
					if (col.hasProperty(202))
					{
						int n = col.@get((short) 202).getInteger();
						cols = System.Math.Max(cols, n);
					}
				}
			}
			// but if not, determine the column count from the rows
			else 
			{
				cols = getActualMaxColumnCount();
			}
			
			if (_children.Count > 0)
			{
				FOTableBody body = (FOTableBody) _children.first();
				cols = System.Math.Max(cols, body.getHighestColumnNumber());
			}
			
			return cols;
		} 
		
		public override void  calculateTraitsRecursively(xslfo.renderer.RenderingContext rc, xslfo.constants.eReferenceOrientation orientationOfParent)
		{
			// The rotation is folded into the orientation once and then passed to the columns,
			// header, bodies and footer alike.
			orientationOfParent = calculateRotation(orientationOfParent);
			
			calcTraits(orientationOfParent);
			
			// The table children, header and footer are processed *before* the table is layed out
			// (unlike row, table body), so we need to deal with the children now.
			if (_columns != null)
			{
				foreach(FOTableColumn col in _columns)
				{
					col.calcTraits(orientationOfParent);
				}
			}
			
			if (_header != null)
			{
				_header.calculateTraitsRecursively(rc, orientationOfParent);
			}
			
			foreach(FOTableBody o in _children)
			{
				o.calculateTraitsRecursively(rc, orientationOfParent);
			}
			
			if (_footer != null)
			{
				_footer.calculateTraitsRecursively(rc, orientationOfParent);
			}
			
			// Borders are resolved only after the traits of every part are known, unless
			// setResolving(true) has turned this off.
			if (!_resolving)
			{
				collapseBorders(rc);
			}
		}
		
		public void  setResolving(bool resolv)
		{
			_resolving = resolv;
		}
		
		
		public override bool isEmpty()
		{
			// The header and footer don't count: a table with no bodies is empty, even if it has a
			// header.
			return _children == null || _children.Count == 0;
		}

		public bool haveWarnedAboutColumnWidths()
		{
			return _haveWarnedAboutColumnWidths;
		}

		public void setHaveWarnedAboutColumnWidths(bool b)
		{
			_haveWarnedAboutColumnWidths=b;
		}

		public void beforePositioningChildBlocks(xslfo.renderer.RenderingContext pc)
		{
			// Only the header and footer are prepared here. getAreaImpl calls this on a fragment
			// when either of them holds table markers.
			if (_header != null)
			{
				_header.beforePositioningChildBlocks(pc);
			}
			
			if (_footer != null)
			{
				_footer.beforePositioningChildBlocks(pc);
			}
		}
		
		/// <summary> Positions the header, the bodies and the footer of the table, in
		/// that order.
		/// </summary>
		/// <param name="pc">
		/// </param>
		/// <param name="controllingReferenceArea">
		/// </param>
		/// <param name="blockProgressionDimensionLimit">
		/// </param>
		/// <param name="discardOverflow">
		/// </param>
		public override void  positionChildBlocks(xslfo.layout.PositioningContext pc, 
		                                           ObjectWithAttributes controllingReferenceArea, 
		                                           int blockProgressionDimensionLimit, 
		                                           bool discardOverflow, 
		                                           Spacing spacing)
		{
			if (!_columnWidthsCalculated)
			{
				// Widths are based on the content width at the first positioning, and this
				// instance never recomputes them.
				_columnWidthsCalculated = true;
				calcColumnWidths(area_content_inlineProgressionDimension);
			}
			// Widen the table if the columns need more room than it has
			if (_totalColumnWidths > area_inlineProgressionDimension)
			{
				// Example: columns totalling 20000 in a table 18000 wide, with 1000 of inline
				// borders and padding, widen the table to 21000.
				area_inlineProgressionDimension = (_totalColumnWidths + amountOfBordersAndPaddingInline());
			}
			
			// lastYPos is the offset where the next part starts. Each part advances it by its own
			// height, so the header, bodies and footer stack in order.
			int lastYPos = 0;
			// The parts are laid out against this table as their reference area, whatever
			// reference area the caller passed.
			controllingReferenceArea = this;

			if (_header != null)
			{
				_header.setParent(this);
			}

			if (_footer != null)
			{
				_footer.setParent(this);
			}

			// First of all, do header, then all bodies, then footer
			if (_header != null)
			{
				_header.beforePositioningChildBlocks(pc.rc);

				xslfo.layout.AbstractRegionLayoutManager.positionChildBlock(pc, traits_orientation, 
											controllingReferenceArea, this, 
											_header, lastYPos, 1);

				Spacing headerSpacing = spacing.spawnChild(_header);
				_header.positionChildBlocks(pc, controllingReferenceArea, 
				                            _header.blockProgressionDimensionLimit(),
				                            _header.discardOverflow(pc.rc),
				                            headerSpacing);
				lastYPos += _header.area_blockProgressionDimension;
			}
			
			foreach(FOTableBody child in _children)
			{
				xslfo.layout.AbstractRegionLayoutManager.positionChildBlock(pc, traits_orientation, 
                                         controllingReferenceArea, this, 
                                         child, lastYPos, 1);
                
                Spacing bodySpacing = spacing.spawnChild(child);
                child.positionChildBlocks(pc, controllingReferenceArea,
                                       child.blockProgressionDimensionLimit(),
                                       child.discardOverflow(pc.rc),
                                       bodySpacing);
                
                // The space after each body's last child is absorbed into the table's spacing. The
                // footer gets the same treatment below, but the header does not.
                spacing.absorbSpaceAfterFromLastChild(pc.rc, bodySpacing, (FOBlock)child);
                lastYPos += child.area_blockProgressionDimension;
			}

			if (_footer != null)
			{
				_footer.beforePositioningChildBlocks(pc.rc);

				xslfo.layout.AbstractRegionLayoutManager.positionChildBlock(pc, traits_orientation, 
                                         controllingReferenceArea, this,
                                         _footer, lastYPos, 1);
				
				Spacing footerSpacing = spacing.spawnChild(_footer);
				_footer.positionChildBlocks(pc, controllingReferenceArea,
				                            _footer.blockProgressionDimensionLimit(),
				                            _footer.discardOverflow(pc.rc),
				                            footerSpacing);

				spacing.absorbSpaceAfterFromLastChild(pc.rc, footerSpacing, _footer);					                            
				
				lastYPos += _footer.area_blockProgressionDimension;
			}
			
			// Row widths and the table's own height are recomputed only after every part has been
			// placed.
			resetRowWidths();
            recalcOwnBPD(pc.rc);
		}

        public override void performPostLayoutExpansionAndAlignment(xslfo.renderer.RenderingContext rc)
        {
			// The table's own relative positioning is applied first, then the header, bodies and
			// footer are processed in that order.
			applyAnyRelativePositioning();
			
			if (_header != null)
			{
				_header.performPostLayoutExpansionAndAlignment(rc);
			}
			
			foreach(FOTableBody child in _children)
			{
				child.performPostLayoutExpansionAndAlignment(rc);
			}
			
			if (_footer != null)
			{
				_footer.performPostLayoutExpansionAndAlignment(rc);
			}
        }
		
		// Override Generic
		public override void  offsetChildren(int x, int y)
		{
			if (_header != null)
			{
				// Each part is moved itself and then its descendants by the same x and y.
				_header.offsetObject(x, y);
				_header.offsetChildren(x, y);
			}
			
			if (_footer != null)
			{
				_footer.offsetObject(x, y);
				_footer.offsetChildren(x, y);
			}
			
			foreach(ObjectWithAttributes child in _children)
			{
                child.offsetObject(x, y);
				child.offsetChildren(x, y);
			}
		}			   
		
		public override int getEstimatedDepth()
		{
			// The estimate is rebuilt from zero on each call as the sum of the header, body and
			// footer estimates, and is stored in area_estimate.
			area_estimate = 0;
			if (_header != null)
			{
				area_estimate += _header.getEstimatedDepth();
			}

			foreach(FOTableBody child in _children)
			{
				area_estimate += child.getEstimatedDepth();
			}

			if (_footer != null)
			{
				area_estimate += _footer.getEstimatedDepth();
			}
			return area_estimate;
		}

		private void  resetRowWidths()
		{
			if (_header != null)
			{
				_header.setRowWidthToWidthOfCells();
			}

			foreach(FOTableBody child in _children)
			{
				child.setRowWidthToWidthOfCells();
			}

			if (_footer != null)
			{
				_footer.setRowWidthToWidthOfCells();
			}
		}
		
		public int getTotalColumnWidths()
		{
			return _totalColumnWidths;
		}

		public override string getBlockDescriptionForErrorMessages()
		{
			return "table";
		}

		public FOBlock getFirstChild()
		{
			// When there is a header, its first child is returned even if bodies exist; otherwise
			// the first body's first child is returned.
			if (_header != null)
			{
				return _header.getFirstChild();
			}
			else if (_children.size() > 0)
			{
				FOTableBody body = (FOTableBody)_children.first();
				return body.getFirstChild();
			}
			return null;
		}

		public FOBlock getLastChild()
		{
			// Looks only at the last body; the footer's content is never returned.
			if (_children.size() > 0)
			{
				FOTableBody body = (FOTableBody)_children.last();
				return body.getLastChild();
			}
			return null;
		}
		
		public FOBlock tearOffLastChildren()
		{
			if (_children.size() > 0)
			{
				// Builds a body-less clone, initialises it as a tail of this table, gives it this
				// table's parent and fills it with whatever the last body tears off.
				_copyRowsOnClone = false;
				FOTable table = (FOTable) this.Clone();
				_copyRowsOnClone = true;
				table._copyRowsOnClone = true;
				table.initialiseTail(this);
				table.setParent(getParent());
				FOTableBody body = (FOTableBody)_children.last();
				table.addBody((FOTableBody)body.tearOffLastChildren());
				return table;
			}
			return null;
		}

		public bool allChildrenHaveKeepWithNext()
		{
			// Only the rows of bodies are checked, not the header or footer rows. With no bodies
			// or no rows the result is true.
			foreach(FOTableBody body in _children)
			{
				for (FORowCollectionNode node = body.getRows().start(); node != null; node = node.next)
				{
					FOTableRow row = node.ptr;
					if (!row.keepWithNextWithinPage())
					{
						return false;
					}
				}
			}
			return true;
		}

		public bool onlyOneChild()
		{
			// Counting stops as soon as the second row is seen. A table with no rows also returns
			// true.
			int count = 0;
			foreach(FOTableBody body in _children)
			{
				count += body.getRowCount();
				if (count > 1)
				{
					return false;
				}
			}
			if (count > 1)
			{
				return false;
			}
			return true;
		}

		protected override IList getChildrenForSplitting()
		{
			return _children as IList;
		}


		/// <returns> size of the header
		/// </returns>
		protected override int sizeOfHeader()
		{
			if (_header != null)
			{
				return _header.area_blockProgressionDimension;
			}
			return 0;
		}

		protected override int sizeOfTrailer()
		{
			if (_footer != null)
			{
				return _footer.area_blockProgressionDimension;
			}
			return 0;
		}

		/// <returns> the first body, or null if there are no bodies
		/// </returns>
		protected override GenericList getChildrenWhichWouldNeedToSplitForThisToSplit()
		{
			// Only the first body has to split for the table to split.
			if (_children.Count == 0)
			{
				return null;
			}
			GenericList result = new GenericList();
			result.Add(_children.first());
			return result;
		}

		public override void moveContentWhichNeedsMovingAfterSplit(xslfo.layout.PositioningContext pc, ObjectWithAttributes controllingReferenceArea)
		{
			if (_footer == null)
			{
				return;
			}
			if (_children.size() > 0)
			{
				FOTableBody body = (FOTableBody) _children.last();
				// In horizontal orientation the footer's top is moved to the last body's lower
				// edge and then laid out again with fresh spacing. Example: a body at y 50000 with
				// height 20000 ends at 30000, so a footer at 28000 moves by 2000.
				if (xslfo.utils.OrientationHelper.isHorizontal((ObjectWithAttributes)this))
				{
					int justy = body.area_y - body.area_blockProgressionDimension;
					int moveBy = justy - _footer.area_y;
					_footer.offsetObject(0, moveBy);
					_footer.offsetChildren(0, moveBy);
					_footer.positionChildBlocks(pc, controllingReferenceArea, _footer.blockProgressionDimensionLimit(), 
					                            _footer.discardOverflow(pc.rc), new Spacing());
				}
			}
		}

		public override void expandLastRowToMeetTableHeight(xslfo.renderer.RenderingContext rc, int expansion)
		{
			// All of the extra height goes to the last row of the last body.
			if (_children != null && _children.size() > 0)
			{
				FOTableBody lastBody = (FOTableBody)_children.last();
				lastBody.expandLastRowToMeetTableHeight(rc, expansion);
			}
		}

		public override void recalcOwnBPDAfterLockCheck(xslfo.renderer.RenderingContext rc)
		{
			// Height is rebuilt as borders and padding plus the header, all bodies and the footer,
			// then passed to setBlockProgressionDimensionIfSpecified. Example: 1000 + 5000 +
			// (20000 + 10000) + 4000 gives 40000.
			if (xslfo.utils.helpers.SeparationHelper.isSeparate(this))
			{
				area_blockProgressionDimension = amountOfBlockPDBordersAndPadding();
			}
			else
			{
				area_blockProgressionDimension = amountOfBlockPDBordersAndPadding();
			}

			if (_header != null)
			{
				area_blockProgressionDimension += _header.area_blockProgressionDimension;
			}

			foreach(FOTableBody child in _children)
			{
				area_blockProgressionDimension += child.area_blockProgressionDimension;
			}

			if (_footer != null)
			{
				area_blockProgressionDimension += _footer.area_blockProgressionDimension;
			}

			setBlockProgressionDimensionIfSpecified(rc);
		}

		public override void dumpBorders()
		{
			if (_header != null)
			{
				_header.dumpBorders();
			}
			foreach(FOTableBody body in _children)
			{
				body.dumpBorders();
			}
			if (_footer != null)
			{
				_footer.dumpBorders();
			}
		}

		protected override void performPostSplitPatching(xslfo.renderer.RenderingContext rc)
		{
			// Borders are resolved again for the split table. Then the last body's height is
			// recomputed, and in horizontal orientation the footer is shifted by the gap so that
			// its y equals the body's lower edge.
			collapseBorders(rc);

			if (_footer != null && _children != null && _children.size() > 0)
			{
				FOTableBody body = (FOTableBody)_children.last();
				body.recalcOwnBPD(rc);
				if (xslfo.utils.OrientationHelper.isHorizontal((ObjectWithAttributes)body))
				{
					int blockY = body.area_y - body.area_blockProgressionDimension;
					int moveUp = _footer.area_y - blockY;
					if (moveUp != 0)
					{
						_footer.offsetObject(0, -moveUp);
						_footer.offsetChildren(0, -moveUp);
					}
				}
			}
		}

		private bool omitHeaderOnBreak()
		{
			// Property 212 is read on the first call only; the cached answer serves every later
			// call.
			if (_omitHeaderOnBreak == 0)
			{
				if (@get((short) 212).getBool() == true)
				{
					_omitHeaderOnBreak = 1;
				}
				else
				{
					_omitHeaderOnBreak = - 1;
				}
			}
			return _omitHeaderOnBreak == 1;
		}

		private bool omitFooterOnBreak()
		{
			// Property 211 is read on the first call only and cached in _omitFooterOnBreak.
			if (_omitFooterOnBreak == 0)
			{
				if (@get((short) 211).getBool() == true)
				{
					_omitFooterOnBreak = 1;
				}
				else
				{
					_omitFooterOnBreak = - 1;
				}
			}
			return _omitFooterOnBreak == 1;
		}

		public bool isInsideStaticContent(xslfo.utils.XMLContext context)
		{
		    // The loader stack is searched for an enclosing FOStaticContent on the first call
		    // only. Later calls return the cached answer and ignore the context they are given.
		    if (_isInsideStaticContent == 0)
		    {
		        FOStaticContent fosc = (FOStaticContent) context.saxloaderimpl.getGoingBackUpStack(typeof(FOStaticContent));
		        if (fosc == null)
		        {
		            _isInsideStaticContent = - 1;
		        }
		        else
		        {
		            _isInsideStaticContent = 1;
		        }
		    }
		    return _isInsideStaticContent == 1;
		}

		/// <returns> the number of rows in the first, or only table-body element, or 0
		/// if there is none
		/// </returns>
		public int getRowCountInFirstBody()
		{
            if (_children != null && _children.size() > 0)
            {
                FOTableBody body = (FOTableBody) _children.first();
                return body.getRowCount();
            }
            return 0;
		}

		/// <returns> the number of rows in all of the table-bodies
		/// </returns>
		public int getRowCountInAllBodies()
		{
            int totalRows = 0;
            if (_children != null && _children.size() > 0)
            {
                foreach(FOTableBody child in _children)
                {
                    totalRows += child.getRowCount();
                }
            }
            return totalRows;
		}

		/// <returns> the last row of the last table-body element, or null if
		/// there is none
		/// </returns>
		public FOTableRow getLastRowInFirstBody()
		{
            if (_children != null && _children.size() > 0)
            {
                FOTableBody body = (FOTableBody) _children.last();
                if (body != null)
                {
                    return body.getLastRow();
                }
            }
            return null;
		}

        public override void getNestedFootnotes(GenericList here)
        {
            // Footnotes are collected into the given list in the order header, footer, then
            // bodies.
            if (_header != null) _header.getNestedFootnotes(here);
            if (_footer != null)
            {
                _footer.getNestedFootnotes(here);
            }
            if (_children != null)
            {
                foreach (FOTableBody body in _children)
                {
                    body.getNestedFootnotes(here);
                }
            }
        }
        public override void getNestedFootnoteAnchorIds(GenericList here)
        {
            if (_header != null)
            {
                _header.getNestedFootnoteAnchorIds(here);
            }
            if (_footer != null)
            {
                _footer.getNestedFootnoteAnchorIds(here);
            }
            if (_children != null)
            {
                foreach (FOTableBody body in _children)
                {
                    body.getNestedFootnoteAnchorIds(here);
                }
            }
        }
        public xslfo.interfaces.IPDFWriter getWriter()
        {
            // Each call returns a new writer object.
            return new xslfo.destinations.pdf.writers.PDFFOTableWriter();
        }
        
        public override int getImpliedIPDOfChildren()
        {
			// The widest implied width among the header, footer and bodies, or 0 when none of them
			// exist.
			int maxIPD = 0;

			if (_header != null)
			{
				maxIPD = System.Math.Max(maxIPD,_header.getImpliedIPD());
			}
			
			if (_footer != null)
			{
				maxIPD = System.Math.Max(maxIPD,_footer.getImpliedIPD());
			}
					
			if (_children != null)
			{
				foreach(FOTableBody body in _children)
				{
					maxIPD = System.Math.Max(maxIPD,body.getImpliedIPD());
				}
			}
			
			return maxIPD;
        }	
        
		public override bool prependImpl(ObjectWithAttributes other)
		{
			// Moves all of the other table's bodies in front of this table's bodies and always
			// returns true. Taking from the other table's end and pushing onto our front keeps
			// their order: other [A, B] and ours [C] become [A, B, C].
			FOTable otherTable = (FOTable) other;
			if (otherTable._children == null || otherTable._children.size() == 0)
			{
				return true;
			}
			else if (_children == null || _children.size() == 0)
			{
				while (otherTable._children.size() > 0)
				{
					ACompositeChild child = (ACompositeChild) otherTable._children.RemoveLast();
					child.setParent(this);
					_children.push_front(child);
				}
				return true;
			}
			else
			{
				ObjectWithAttributes otherBody = (ObjectWithAttributes) otherTable._children.last();
				ObjectWithAttributes ourBody = (ObjectWithAttributes)_children.first();
				if (!otherBody.isSameOriginalBlockOrLineset(ourBody))
				{
					// The search runs from the other table's last body back to its first, so the
					// match nearest the end is taken.
					GenericList reversed = otherTable._children.reversed();

                    foreach(ObjectWithAttributes candidate in reversed)
					{
						if (candidate.isSameOriginalBlockOrLineset(ourBody))
						{
							otherBody = candidate;
							break;
						}
					}
				}
				if (otherBody.isSameOriginalBlockOrLineset(ourBody))
				{
					// The matching body is merged into our first body and is then removed from
					// the other table.
					if (ourBody.prepend(otherBody))
					{
						((IList)otherTable._children).Remove(otherBody);
					}
				}
				while (otherTable._children.size() > 0)
				{
					ACompositeChild child = (ACompositeChild) otherTable._children.RemoveLast();
					child.setParent(this);
					_children.push_front(child);
				}
				return true;
			}
		}

		public override void accept(xslfo.interfaces.IVisitor visitor)
		{
			// The visitor sees the table first, then the footer, the header and the bodies, in
			// that order.
			visitor.visit(this);
			if (_footer != null)
			{
				_footer.accept(visitor);
			}
			if (_header != null)

			{ 
				_header.accept(visitor);
			}
			if (_children != null)
			{
				foreach(FOTableBody body in _children)
				{
					body.accept(visitor);
				}
			}
		}

		public void updateNumberRowsWrittenOnPreviousPages()
		{
		}

		public GenericList getMarkersOnPriorPages()
		{
			// The list lives in the shared state and is null until finalCommit runs on a table
			// with at least one body.
			return _sharedState.markersOnPriorPages;
		}

		public void finalCommit()
		{
			if (_children != null)
			{
				// Row-level markers of each body are appended to the shared list, so the list
				// grows with each fragment that is committed.
				foreach(FOTableBody body in _children)
				{
					if (_sharedState.markersOnPriorPages == null)
					{
						_sharedState.markersOnPriorPages = new GenericList();
					}
					MarkerCollectorVisitorRowOnly collector = new MarkerCollectorVisitorRowOnly(_sharedState.markersOnPriorPages);

					body.accept(collector);
				}
			}
		}

		public void dumpRowIds()
		{
			if (_children != null)
			{
				foreach(FOTableBody body in _children)
				{
					body.dumpRowIds();
				}
			}
		}
	}
}
