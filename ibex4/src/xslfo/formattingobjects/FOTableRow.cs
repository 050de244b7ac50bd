using System;
using System.Diagnostics;
using xslfo.constants;
using xslfo.collections;
using xslfo.destinations.pdf.writers;
using xslfo.destinations.pdf.writers.constants;
using xslfo.fonts;
using xslfo.interfaces;
using xslfo.io;
using xslfo.layout;
using xslfo.logical;
using xslfo.properties;
using xslfo.referencearea;
using xslfo.renderer;
using xslfo.selectors.attributes.selectors;
using xslfo.utils;
using xslfo.utils.helpers;
using torbera.exceptions;
using xslfo.destinations.pdf.writers.constants.operators;
using lg = xslfo.logging;
using lgs = xslfo.styling;

namespace xslfo.formattingobjects {
	/// <summary>
	/// fo:table-row
	/// </summary>
	internal class FOTableRow: FOBlock,AnFOWithMoreThanOneBlockHorizontally {
		private const byte F_IS_LAST_ROW_IN_TABLE=16;
		public bool _finishedReading; 
		private static long _sid;
		private long _id;
		private byte _flags;
		private GenericList _children=new GenericList();
		private GenericList _cellsFinishingInThisRow;
		private GenericList _cellsPassingThroughThisRow;
		public short _nextFreeColumn=-1;
		private bool _copyCellsWhenCloning=true;
		public FOTableRow(RenderingContext rc):base(rc) {
			// The shared counter goes back to 0 before it overflows, so ids are unique only up to
			// that wrap.
			if (_sid==Int64.MaxValue) {
				_sid=0;
			}
			_id=_sid++;
		}
		public override object Clone() {
			FOTableRow o=(FOTableRow)base.Clone();
			if (_children!=null) {
				if (_copyCellsWhenCloning) {
					o._children=(GenericList)_children.Clone();
				} else {
					o._children=new GenericList();
				}
			}
			if (_copyCellsWhenCloning) {
				if (_cellsFinishingInThisRow!=null) {
					o._cellsFinishingInThisRow=(GenericList)_cellsFinishingInThisRow.Clone();
				}
				if (_cellsPassingThroughThisRow!=null) {
					o._cellsPassingThroughThisRow=(GenericList)_cellsPassingThroughThisRow.Clone();
				}
			}
			return o;
		}
		public long getRowId() {
			return _id;
		}
		private bool isLastRowInTable() {
			return (_flags & F_IS_LAST_ROW_IN_TABLE)!=0;
		}
		public void setIsLastRowInTable(bool value) {
			if (value) {
				_flags|=F_IS_LAST_ROW_IN_TABLE;
			} else if ((_flags & F_IS_LAST_ROW_IN_TABLE)!=0) {
				_flags^=F_IS_LAST_ROW_IN_TABLE;
			}
		}
		private bool rtl() {
			bool rtl="rl-tb".Equals(this.get(DICT.Direction).getString(this));
			return rtl;
		}
		/// <summary>
		/// For some cells, you don't want to set the column number. Used for splitting, where
		/// you reason is that the column number has already been worked out.
		/// </summary>
		public void addNotSettingColumnNumber(FOTableCell cell) {
			if (cell!=null) {
				cell.setParent(this);
				if (rtl()) {
					_children.push_front(cell);
				} else {
					_children.push_back(cell);
				}
				invalidateTraits();
			}
		}
		public  void addSettingColumnNumber(FOTableCell cell) {
			if (rtl()==false) {
				if (_nextFreeColumn==-1) {
					_nextFreeColumn=0;
				}
				addSettingColumnNumberLTR((FOTableCell)cell);
				return;
			}
			// right to left
			if (_nextFreeColumn==-1) {
				// row is first in table
				ObjectWithAttributes o3=getParent();
				if (!(o3 is FOTableBody)) {
					throw new TORBERAException("fo:table elements formatted right to left must have fo:table-column elements defined");
				}
				o3=o3.getParent();
				if (!(o3 is FOTable)) {
					throw new TORBERAException("fo:table elements formatted right to left must have fo:table-column elements defined");
				}
				FOTable table=(FOTable)o3;
				GenericList columns=table.getColumns();
				if (columns==null) {
					throw new TORBERAException("fo:table elements formatted right to left must have fo:table-column elements defined");
				}
				// With an empty column list the count is 0 and stays 0, so numbering starts at
				// column 0.
				short max=(short)columns.size();
				if (max>0) {
					max--;
				}
				_nextFreeColumn=max;
			}
			addSettingColumnNumberRTL(cell);
		}
		private void addSettingColumnNumberLTR(FOTableCell cell) {
			if (cell!=null) {
				invalidateTraits();
				cell.setParent(this);
				if (cell.hasProperty(DICT.ColumnNumber)) {
					short userDefinedColumnNumber=cell.get(DICT.ColumnNumber).getShort();
					cell.setColumnNumberZeroBased((short)(userDefinedColumnNumber-1));
				} else {
					ObjectWithAttributes parent=getParent();
					if (parent is FOTableBody) {
						FOTableBody body=(FOTableBody)parent;
						GenericList rowspans=body.getRowspans();
						// Columns already taken by a rowspan from an earlier row are skipped; the
						// list is walked once in order, so only spans that meet the running column
						// as it advances are skipped.
						if (rowspans!=null && rowspans.Count>0) {
							foreach (PendingRowspan nextPending in rowspans) {
								if (nextPending.startColumn==_nextFreeColumn) {
									_nextFreeColumn=(short)(nextPending.endColumn+1);
								}
							}
						}
					}
					cell.setColumnNumberZeroBased(_nextFreeColumn);
				}
				// The next free column is set from the cell's highest column, so a cell with an
				// explicit column number moves numbering for every later cell.
				_nextFreeColumn=(short)(cell.getColumnNumberHighestZeroBased()+1);
				_children.push_back(cell);
			}
		}
		private void addSettingColumnNumberRTL(FOTableCell cell) {
			if (cell==null) {
				return;
			}
			invalidateTraits();
			cell.setParent(this);
			if (cell.hasProperty(DICT.ColumnNumber)) {
				short userDefinedColumnNumber=cell.get(DICT.ColumnNumber).getShort();
				cell.setColumnNumberZeroBased((short)(userDefinedColumnNumber-1));
			} else {
				ObjectWithAttributes parent=getParent();
				if (parent is FOTableBody) {
					FOTableBody body=(FOTableBody)parent;
					GenericList rowspans=body.getRowspans();
					if (rowspans!=null && rowspans.Count>0) {
						foreach (PendingRowspan nextPending in rowspans) {
							if (nextPending.startColumn==_nextFreeColumn) {
								// Right to left, skipping goes below the span's end column, and
								// the next free column goes below the cell's lowest column.
								_nextFreeColumn=(short)(nextPending.endColumn-1);
							}
						}
					}
				}
				cell.setColumnNumberZeroBased(_nextFreeColumn);
			}
			_nextFreeColumn=(short)(cell.getColumnNumberLowestZeroBased()-1);
			// Cells are added at the front so the list is always in left-to-right column order
			// whatever the direction.
			_children.push_front(cell);
		}
		public int getColCount() {
			return _children.Count;
		}
		public void expandCellsToRowHeight() {
			int separation=0;
			if (SeparationHelper.isSeparate(this)) {
				separation=SeparationHelper.getBlockProgressionDimension(this);
			}
			int finalHeight=area_blockProgressionDimension;
			// Each cell is stretched to the row height less the row's border, padding and, in
			// separate-borders mode, the gap between cells.
			int minHeightPerCell=finalHeight-separation-amountOfBlockPDBordersAndPadding();
			foreach (FOTableCell nextCell in _children) {
				//must be first else old expansion will be added into height on cells with no border
				//and it will be indistinguishable from non-existing expansion to the child
				nextCell.clearExpansionToRowSize();
				nextCell.expandInRowBPDTo(traits_orientation,minHeightPerCell);
			}
		}
		public GenericList getCells() {
			return _children;
		}
		public override void dumpPosition() {
			if (getParent()!=null) {
				getParent().getObjectNumber();
			}
			Trace.IndentLevel++;
			foreach (FOTableCell nextCell in _children) {
				nextCell.dumpPosition();
			}
			Trace.IndentLevel--;
		}
		/// <summary>
		/// Gets the actual number of cells in this row, regardless of width-expressed columns spanned.
		/// </summary>
		public int getActualMaxColumnCount() {
			if (_children==null) {
				return 0;
			}
			int totalLocalActual=0;
			foreach (FOTableCell nextCell in _children) {
				int nextColumnsSpanned=nextCell.get(DICT.Columns_Spanned).getInteger();
				totalLocalActual=totalLocalActual+nextColumnsSpanned;
			}
			return totalLocalActual;
		}
		public override void  calculateTraitsRecursively(RenderingContext rc,eReferenceOrientation orientationOfParent) {
			//if I'm an AReferenceArea then I am the new controlling reference area
			if (this is AReferenceArea) {
				orientationOfParent=calculateRotation(orientationOfParent);
			}
			calcTraits(orientationOfParent);
			//now drill down through each child cell
			foreach (FOTableCell cell in _children) {
				cell.calculateTraitsRecursively(rc,orientationOfParent);
			}
		}
		public override void  performPostLayoutExpansionAndAlignment(RenderingContext rc) {
			applyAnyRelativePositioning();
			expandCellsToRowHeight();
			foreach (FOTableCell cell in _children) {	
				cell.performPostLayoutExpansionAndAlignment(rc);
			}
		}
		/// <summary>
		/// Allows offsetting of all children of the receiver
		/// </summary>
		/// <param name="x">number of mpt to move in the x axis</param>
		/// <param name="y">number of mpt to move in the y axis</param>	
		public override void offsetChildren(int x,int y) {
			foreach (FOTableCell child in _children) {
				child.offsetObject(x,y);
				child.offsetChildren(x,y);
			}	
		}
		/// <summary>
		/// Gets an estimation of the number of levels of blocks in a table.
		/// </summary>
		/// <returns>number of levels, where 1 indicates that current object has no children,2 indicates that it has a row of children but no grandchildren etc.</returns>
		public override int getEstimatedDepth() {
			// The depth of the first cell reporting one above zero is used; the other cells are
			// not checked.
			this.area_estimate=0;
			if (_children.Count>0) {
				for (int i=0;i<_children.size();i++) {
					FOTableCell child=(FOTableCell) _children.getAt(i);
					this.area_estimate=child.getEstimatedDepth();
					if (this.area_estimate>0) {
						break;
					}
				}
			}
			return this.area_estimate;
		}
		public bool hasRowspanCells() {
			foreach (FOTableCell nextCell in _children) {
				if (nextCell.getRowspan()>1) {
					return true;
				}
			}
			return false;
		}
		public void clearRowspans() {
			foreach (FOTableCell nextCell in _children) {
				nextCell.clearRowspan();
			}
		}
		public int getHighestRowspan() {
			int highest=0;
			foreach (FOTableCell nextCell in _children) {
				highest=Math.Max(highest,nextCell.getRowspan());
			}
			return highest;
		}
		/// <summary>
		/// Resizes cells which finish in the receiving row.
		/// </summary>
		public void resizeCellsFinishingInThisRow(RenderingContext rc,FORowCollectionNode node,bool horizontal) {
			if (_cellsFinishingInThisRow==null || _cellsFinishingInThisRow.size()==0) {
				return;
			}
			// Horizontally, a row whose y is negative is left as it is.
			if (horizontal && area_y<0) {
				return;
			}
			GenericList expandedChildren=new GenericList();
			foreach (FOTableCell nextCell in _cellsFinishingInThisRow) {
				if (!nextCell.hasHeightPropertyConsideringRotation()) {
					// This cell has no height property, so it may be resized
					int rowspan=nextCell.getRowspan();
					
					FORowCollectionNode reverseWalk=node;
					int totalHeightOfRowspanningObjects=0;
					ObjectWithAttributes parent=nextCell.getParent();
					// The walk goes back through at most rowspan rows, adding their heights, and
					// stops at the row that owns the cell; that row's height is counted before the
					// stop.
					for (int i=0;i<rowspan && reverseWalk !=null && reverseWalk.ptr!=null;reverseWalk=reverseWalk.prev,i++) {
						FORowCollectionNode nextNode=reverseWalk;
                        totalHeightOfRowspanningObjects+=nextNode.ptr.area_blockProgressionDimension;
                        if (nextNode.ptr==parent) {
							// no need to include self
							break;
						}
					}
					// Earlier rowspan expansion is removed first, so the cell's own content height
					// is compared against the rows it covers.
					int old=nextCell.getExpansionForRowspan();
					int totalHeightAfterMinusExpansionForRowspan=nextCell.area_blockProgressionDimension-old;
					int amountMissing=totalHeightAfterMinusExpansionForRowspan-totalHeightOfRowspanningObjects;
					// When the cell needs more than the rows give, this row grows by the
					// shortfall, and cells shrunk earlier in this call are grown by the same
					// amount. Example: a cell needing 5000 over rows totalling 4200 adds 800 here.
					if (amountMissing>0) {
						// just alter bpd of owning row
						area_blockProgressionDimension+=amountMissing;
						area_content_blockProgressionDimension+=amountMissing;
						
						foreach (FOTableCell otherCell in expandedChildren) {
							otherCell.area_blockProgressionDimension+=amountMissing;
							otherCell.area_content_blockProgressionDimension+=amountMissing;
						}
						expandedChildren.Clear();
						expandCellsToRowHeight();
					} else if (amountMissing<0) {
						nextCell.setExpansionForRowSpan(-amountMissing);
						
						nextCell.area_blockProgressionDimension-=old;
						nextCell.area_content_blockProgressionDimension-=old;
						
						nextCell.area_blockProgressionDimension-=amountMissing;
						nextCell.area_content_blockProgressionDimension-=amountMissing;
						expandedChildren.push_back(nextCell);
					}
				}
			}
		}
		public override string getBlockDescriptionForErrorMessages() {
			return "row";
		}
		protected override GenericList getChildrenWhichWouldNeedToSplitForThisToSplit() {
			return null;
		}
		public GenericList getHorizontalChildren() {
			GenericList children=new GenericList();
			foreach (FOTableCell cell in _children) {
				children.Add(cell);
			}
			return children;
		}
		
		public int getHighestColumnNumber() {
			// The result is at least the cell count, even when the cells' highest column is lower.
			int total=_children.Count;
			foreach (FOTableCell nextCell in _children) {
				total=Math.Max(total,nextCell.getColumnNumberHighestZeroBased()+1);
			}
			return total;
		}
		public void addCellFinishingInThisRow(FOTableCell cell) {
			if (_cellsFinishingInThisRow==null) {
				_cellsFinishingInThisRow=new GenericList();
			}
			_cellsFinishingInThisRow.Add(cell);
		}
		public void addCellPassingThroughThisRow(FOTableCell cell) {
			if (_cellsPassingThroughThisRow==null) {
				_cellsPassingThroughThisRow=new GenericList();
			}
			_cellsPassingThroughThisRow.Add(cell);
		}
		public override void expandLastRowToMeetTableHeight(RenderingContext rc,int expansion) {
			this.area_blockProgressionDimension+=expansion;
			expandCellsToRowHeight();
		}
		public void createSeparateBorderObjects() {
			if (_children!=null && _children.size()>0) {
				foreach (FOTableCell cell in _children) {
					cell.createSeparateBorderObjects();
				}
			}
		}
		/// <summary>
		/// Attempts to gets a certain number of rows which preceed the receiver in its containing
		/// row collection.
		/// </summary>
		/// <param name="numToFetch">number of preceeding rows required</param>
		/// <returns>an array who's size should match number entered if called on second or subsequent rows
		/// of the containing table body</returns>
		private FOTableRow[] getPrecedingRows(int numToFetch) {
			FOTableBody tb=getContainingTableBody();
			if (tb==null) {
				return null;
			}
			FORowCollection rows=tb.getRows();
			if (rows==null) {
				return null;
			}
			return rows.getPreceedingRows(this,numToFetch);
		}
		/// <summary>
		/// Only safe after FOTable.recalcOwnBPD has been called.
		/// </summary>
		public override void recalcOwnBPDAfterLockCheck(RenderingContext rc) {
			// A row with no width yet has not been positioned, so its height is left alone.
			if (area_inlineProgressionDimension==0) {
				return;
			}
			// Get whether all child cells span > 1 row.
			// if they do then this complicates the calculation
			// because the BPD of this object will not be sufficient
			// on its own and needs to check BPD's of previous objects.
			
			bool cellSpanMoreThanOneRow=true;
			// If any cell spans one row, the row height comes from its cells alone; if every cell
			// spans more, it comes from cells ending here less the heights of the rows before.
			foreach (FOTableCell cell in _children) {
				if (cell.getRowspan()<2) {
					cellSpanMoreThanOneRow=false;
					break;
				}
			}	
			area_blockProgressionDimension=0;
			// now set the blockProgressionDimension
			// need to check whether lesser than parent height
			if (cellSpanMoreThanOneRow) { // special calculation
				if (_cellsFinishingInThisRow!=null && _cellsFinishingInThisRow.size()>0) {
					int maxDimension=0;
					foreach (FOTableCell cell in _cellsFinishingInThisRow) {
						int amountRequiredByCell=cell.area_blockProgressionDimension;
						// Each cell ending here needs its own height less the heights of the
						// rowspan minus 1 rows above it. Example: a 3-row cell of 9000 over
						// earlier rows of 3000 and 2500 needs 3500 here.
						FOTableRow[] preceedingRows=getPrecedingRows(cell.getRowspan()-1);
						if (preceedingRows!=null) {
							for (int i=0;i<preceedingRows.Length;i++) {
								if (preceedingRows[i]!=null) {
									amountRequiredByCell=amountRequiredByCell-preceedingRows[i].area_blockProgressionDimension;
								}
							}
						}
						maxDimension=Math.Max(maxDimension,amountRequiredByCell);
					}
					area_blockProgressionDimension+=maxDimension;
				}
			}
			// A zero result falls back to the largest single-row cell height, measured along the
			// row's block direction (its width if the cell is rotated), with rowspan expansion
			// removed.
			if (area_blockProgressionDimension==0) {
				// this was either because that is not the case, or that in special
				// case, they are all zero, and the old calculation is more accurate
				// because it compares up to contents of html tables and this calculation
				// belives height=0 when it does not allow for arbitrary element heights
				// (e.g. images)
				foreach (FOTableCell cell in _children) {
					int requiredInlineProgressionDimension=0;
					if (!OrientationHelper.isDifferent(this,cell)) {
						requiredInlineProgressionDimension=cell.area_blockProgressionDimension-cell.getExpansionForRowspan();
					} else {
						requiredInlineProgressionDimension=cell.area_inlineProgressionDimension-cell.getExpansionForRowspan();
					}
					if (cell.getRowspan()==1 || cellSpanMoreThanOneRow==true) {
						area_blockProgressionDimension=Math.Max(area_blockProgressionDimension,requiredInlineProgressionDimension);
					}
				}
			}
			// Separate borders add only padding plus the inter-cell gap, which the last row leaves
			// out; collapsed borders add borders and padding.
			bool separate=SeparationHelper.isSeparate(this);
			if (separate) {
				area_blockProgressionDimension+=amountOfBlockPDPadding();
			} else {
				area_blockProgressionDimension+=amountOfBlockPDBordersAndPadding();
			}
			if (_children.Count>0) {
				if (separate) {
					// if last row in table then no additional space
					if (!this.isLastRowInTable()) {
						area_blockProgressionDimension+=SeparationHelper.getBlockProgressionDimension(this);
					}
				}
			}
			// An explicitly specified row height is applied last.
			setBlockProgressionDimensionIfSpecified(rc);
		}
		public override void dumpBorders() {
			foreach (FOTableCell cell in _children) {
				cell.dumpBorders();
			}
		}
		/// <summary>
		/// Interrogates all descendant blocks to determine whether any of them
		/// contain an explicit recommendation to break.
		/// </summary>
		/// <returns>true if a page break occurs between this and the child or any of its descendants.</returns>
		public override bool containsChildrenWithPageBreaks(bool currentlyAtTopOfPage) {
			foreach (FOTableCell cell in _children) {
				// table cells aren't block level areas -- they are allotted a single
				// bpd so currentlyAtTopOfPage is ignored here
				if (cell.containsChildrenWithPageBreaks(currentlyAtTopOfPage)) {
					return true;
				}
			}
			return false;
		}
		public override FOBlock getAreaImpl(GetAreaContext context) {
			bool atLeastOneCellAllowsBreaksRows=true;
			if (context.atTopOfPage) {
				atLeastOneCellAllowsBreaksRows=true;
			} else {
				foreach (FOTableCell cell in _children) {
					if (!cell.canBeSplit(context)) {
						atLeastOneCellAllowsBreaksRows=false;
						break;
					}
				}
			}
			if (!atLeastOneCellAllowsBreaksRows) {
				return null;
			}
			// Cloning is switched off only around this call so the head starts with no cells; the
			// flag is put back on both rows so later clones copy cells again.
			_copyCellsWhenCloning=false;
			FOTableRow head=(FOTableRow)this.Clone();
			_copyCellsWhenCloning=true;
			head._copyCellsWhenCloning=true;
			head.initialiseHead(this);
			
			// Empty rows not possible from getArea() because only blocks with one+ line are able to give valid respopnses to
			// getArea(). When calculating whether any _children blocks will fit in a given space, if there are no _children if will
			// always return -1.
			if (_children.Count==0) {
				return head;
			}
			// Space for the cells is the caller's remaining space less this row's resolved
			// space-before and the context padding.
			int childMPS=context.mps-this.area_resolvedSpaceBefore-context.padding;
			GetAreaContext childContext=new GetAreaContext(context);
			childContext.mps=childMPS;
			// Once any cell has gone into the head, child requests are no longer at the top of the
			// page.
			childContext.atTopOfPage=context.atTopOfPage && head._children.Count==0;
			bool allCellsBroken=true;
			bool atLeastOneCellWasntEmpty=false;
			for (int i=0;i<_children.Count;i++) {
				FOTableCell cell=(FOTableCell)_children[i];
				bool cellAlreadyBeenSplit=cell.hasBeenSplit();
				if (!atLeastOneCellWasntEmpty && !cell.isEmpty()) {
					atLeastOneCellWasntEmpty=true;
				}
				int nextBPD=cell.area_blockProgressionDimension;
				// A cell that fits goes whole into the head and an empty trailing cell with the
				// same borders replaces it in this row, so both parts of the split keep every
				// column.
				if (nextBPD<=childContext.mps) {
					allCellsBroken=false;
					// A fitting cell with an explicit page break inside is still split at that
					// break.
					if (cell.containsChildrenWithPageBreaks(false)) {
						// If the cell contains a child with a page break
						// at the end of it, then split it all up even if
						// it fits comfortably on the page.
						FOTableCell slice=(FOTableCell) cell.getArea(context);
						if (slice!=null) {
							if (cellAlreadyBeenSplit) {
								slice.setPart(eSlice.middle);
							} else {
								slice.setPart(eSlice.leading);
							}
							slice.setFlagsColspanEtcFrom(cell);
							slice.setParent(this);
							slice.appendAttributes(cell);
							slice.setBordersToCloneOf(cell);
							slice.traits=(Traits) cell.traits.Clone();
							slice.suppressBottomBorderOfLeadingPart();
							cell.setPart(eSlice.trailing);
							// observe, we need to tell the trailing cell not to draw its top border
							// ordinarily because that would cause two top borders when the row breaks.
							cell.suppressTopBorderOfTrailingPart();
							head.addNotSettingColumnNumber(slice);
							
						} else {
							// no point splitting something into leading/trailing
							// if it'll end up packing nothing into its lading sections
							head.addNotSettingColumnNumber(cell);
							
							// since there will already be something to put out we still need
							// to tell the context that it is no longer at the top of the
							// page
							context.atTopOfPage=false;
							if (cellAlreadyBeenSplit) {
								cell.setPart(eSlice.middle);
							} else {
								cell.setPart(eSlice.leading);
							}
							FOTableCell trailingCell=new FOTableCell(_r);
							trailingCell.setFlagsColspanEtcFrom(cell);
							trailingCell.setParent(this);
							trailingCell.appendAttributes(cell);
							trailingCell.setAreaFieldsFrom(cell);
							trailingCell.traits=(Traits) cell.traits.Clone();
							trailingCell.setPart(eSlice.trailing);
							trailingCell.setBordersToCloneOf(cell);
							cell.suppressBottomBorderOfLeadingPart();
							trailingCell.suppressTopBorderOfTrailingPart();
							_children[i]=trailingCell;
						}
					} else {
						head.addNotSettingColumnNumber(cell);
						
						// Since there will already be something to put out we still need
						// to tell the context that it is no longer at the top of the
						// page.
						context.atTopOfPage=false;
						if (cellAlreadyBeenSplit) {
							cell.setPart(eSlice.middle);
						} else {
							cell.setPart(eSlice.leading);
						}
						FOTableCell trailingCell=new FOTableCell(_r);
						trailingCell.setFlagsColspanEtcFrom(cell);
						trailingCell.setParent(this);
						trailingCell.appendAttributes(cell);
						trailingCell.setAreaFieldsFrom(cell);
						trailingCell.traits=(Traits) cell.traits.Clone();
						trailingCell.setPart(eSlice.trailing);
						trailingCell.setBordersToCloneOf(cell);
						cell.suppressBottomBorderOfLeadingPart();
						trailingCell.suppressTopBorderOfTrailingPart();
						_children[i]=trailingCell;
					}
				} else {
					// The cell is taller than the space left, so it is asked for a slice that
					// fits; the slice goes into the head row and the original cell stays behind as
					// the trailing part.
					cellAlreadyBeenSplit=cell.hasBeenSplit();
					bool cellWasEmpty=cell.isEmpty();
					// Ask the cell if it can give us an area to 
					FOTableCell slice=(FOTableCell) cell.getArea(childContext);
					// A null slice still yields an empty, bordered leading part in the head, so
					// every column has a cell on both sides of the break and the row can advance.
					if (slice==null) {
						//you didn't give me anything it is very important you give
						//me some thing (otherwise we will end up getting infinite loops)
						//but the problem is!!! the containing cell has no idea what this tells
						//us so we will have to create a bordered version with the same total height
						//and completely blank
						FOTableCell trailingCell=new FOTableCell(_r);
						trailingCell.setFlagsColspanEtcFrom(cell);
						trailingCell.setParent(this);
						trailingCell.appendAttributes(cell);
						trailingCell.setAreaFieldsFrom(cell);
						trailingCell.traits=(Traits) cell.traits.Clone();
						if (cellAlreadyBeenSplit) {
							trailingCell.setPart(eSlice.middle);
						} else {
							trailingCell.setPart(eSlice.leading);
						}
						trailingCell.setBordersToCloneOf(cell);
						head.addNotSettingColumnNumber(trailingCell);
						cell.setPart(eSlice.trailing);
						cell.suppressTopBorderOfTrailingPart();
						trailingCell.suppressBottomBorderOfLeadingPart();
					} else {
						if (!cellWasEmpty) {
							allCellsBroken=false;
						}
						if (cellAlreadyBeenSplit) {
							slice.setPart(eSlice.middle);
						} else {
							slice.setPart(eSlice.leading);
						}
						slice.setFlagsColspanEtcFrom(cell);
						slice.setParent(this);
						slice.appendAttributes(cell);
						slice.setBordersToCloneOf(cell);
						slice.traits=(Traits) cell.traits.Clone();
						slice.suppressBottomBorderOfLeadingPart();
						cell.setPart(eSlice.trailing);
						cell.suppressTopBorderOfTrailingPart();
						head.addNotSettingColumnNumber(slice);
					}
				}
			}
			// A null return, when no non-empty cell could place anything, tells the caller to move
			// the whole row to the next page rather than emit a row of empty slices.
			if (allCellsBroken) {
				if (atLeastOneCellWasntEmpty) {
					return null;
				}
			}
			if (head._children.Count==0) {
				return null;
			}
			splitAnyRowspanCellWhichEndInThisRow(childContext,head);
			return head;
		}
		private void splitAnyRowspanCellWhichEndInThisRow(GetAreaContext childContext,FOTableRow head) {
			if (_cellsFinishingInThisRow==null || _cellsFinishingInThisRow.size()==0) {
				return;
			}
			GenericList toRemove=new GenericList();
			// The list is copied because entries are removed from _cellsFinishingInThisRow once
			// the loop ends.
			GenericList cellsToBreak=new GenericList(_cellsFinishingInThisRow);
			foreach (FOTableCell nextCell in cellsToBreak) {
				bool cellAlreadyBeenSplit=nextCell.hasBeenSplit();
				ObjectWithAttributes dad=head.getParent();
				ObjectWithAttributes cellParent=nextCell.getParent();
				if (cellParent is FOTableRow) {
					FOTableRow parentRow=(FOTableRow)cellParent;
					if (dad is FOTableBody) {
						FOTableBody parentBody=(FOTableBody)dad;
						// we are splitting a row hence the table-body dimensions will change, so recalculate them
						parentBody.recalcOwnBPD(childContext.rc);
						int excessBPDOnRow=nextCell.area_blockProgressionDimension-parentBody.area_blockProgressionDimension;
						childContext.mps+=excessBPDOnRow;
						FOTableCell slice=(FOTableCell)nextCell.getArea(childContext);
						if (slice==null) {
							//you didn't give me anything it is very important you give
							//me some thing (otherwise we will end up getting infinite loops)
							//but the problem is!!! the containing cell has no idea what this tells
							//us so we will have to create a bordered version with the same total height
							//and completely blank
							FOTableCell trailingCell=new FOTableCell(_r);
							trailingCell.setFlagsColspanEtcFrom(nextCell);
							trailingCell.setParent(this);
							trailingCell.appendAttributes(nextCell);
							trailingCell.setAreaFieldsFrom(nextCell);
							trailingCell.traits=(Traits) nextCell.traits.Clone();
							if (cellAlreadyBeenSplit) {
								trailingCell.setPart(eSlice.middle);
							} else {
								trailingCell.setPart(eSlice.leading);
							}
							trailingCell.setBordersToCloneOf(nextCell);
							head.addNotSettingColumnNumber(trailingCell);
							nextCell.setPart(eSlice.trailing);
							nextCell.suppressTopBorderOfTrailingPart();
							trailingCell.suppressBottomBorderOfLeadingPart();
						} else {
							// successfully got the slice, now this might be part way through a rowspan so we would like to finish the
							// cell rowspan in the correct place in the old row, unfortunately, we have already compared the two
							// spans and smashed the current row into a tiny slice, so we need to exchange the applicable cells in 
							// the parent row too.
							parentRow.exchange(nextCell,slice);
							if (cellAlreadyBeenSplit) {
								slice.setPart(eSlice.middle);
							} else {
								slice.setPart(eSlice.leading);
							}
							slice.setFlagsColspanEtcFrom(nextCell);
							slice.setParent(parentRow);
							slice.appendAttributes(nextCell);
							slice.setBordersToCloneOf(nextCell);
							slice.traits=(Traits) nextCell.traits.Clone();
							nextCell.setPart(eSlice.trailing);
							nextCell.suppressTopBorderOfTrailingPart();
							slice.suppressBottomBorderOfLeadingPart();
							addNotSettingColumnNumber(nextCell);
							// The rowspan is cleared because the trailing part now lives only in
							// this row.
							nextCell.clearRowspan();
							toRemove.push_back(nextCell);
							head.addCellFinishingInThisRow(slice);
						}
					}
				}
			}
			foreach (FOTableCell next in toRemove) {
				_cellsFinishingInThisRow.Remove(next);
			}
		}
		/// <summary>
		/// Cells are matched by reference; if the old cell is not present nothing changes.
		/// </summary>
		private void exchange(FOTableCell oldCell,FOTableCell newCell) {
			if (_children!=null) {
				for (int i=0;i<_children.size();i++) {
					if (System.Object.ReferenceEquals(oldCell,_children[i])) {
						_children[i]=newCell;
						return;
					}
				}
			}
		}
		public override void getNestedFootnotes(GenericList here) {
			if (_children!=null) {
				foreach (FOTableCell next in _children) {
					next.getNestedFootnotes(here);
				}
			}
		}
		public override void getNestedFootnoteAnchorIds(GenericList here) {
			if (_children!=null) {
				foreach (FOTableCell next in _children) {
					next.getNestedFootnoteAnchorIds(here);
				}
			}
		}
		public IPDFWriter getWriter() {
			return PDFFOTableRowWriter.instance();
		}
		public override void positionChildBlocks(PositioningContext pc,ObjectWithAttributes controllingReferenceArea,int blockProgressionDimensionLimit,bool discardOverflow,Spacing spacing) {
			FOTable containingTable=TableHelper.getContainingTable(this);
			if (containingTable==null) {
				return;
			}
			int[] colWidths=containingTable.getColWidths();
			if (colWidths==null) {
				colWidths=new int[0];
			}
			if (_children.Count>0) {
				FOTableCell cell=(FOTableCell)_children.first();
				int columnNumberZeroBased=cell.getColumnNumberLowestZeroBased();
				// First and last flags are set only when the cells reach the table's outer
				// columns, because a rowspan from above may take column 0 or the last column.
				if (columnNumberZeroBased==0) {
					cell.setIsFirstCellInRow(true);
				}
				cell=(FOTableCell)_children.last();
				columnNumberZeroBased=cell.getColumnNumberHighestZeroBased();
				if (colWidths!=null && columnNumberZeroBased+1==colWidths.Length) {
					cell.setIsLastCellInRow(true);
				}
			}
			bool isSeparate=SeparationHelper.isSeparate(this);
			int halfInterCellGap=0;
			if (isSeparate) {
				// In separate-borders mode each cell loses half the gap on each inside edge.
				halfInterCellGap=SeparationHelper.getInlineProgressionDimension(this) / 2;
			}
			// colWidthMps holds running starting offsets. Example: widths 100, 200, 300 give 0,
			// 100, 300.
			int[] colWidthMps=new int[colWidths.Length];
			for (int i=1;i<colWidthMps.Length&& i <=colWidths.Length;i++) {
				colWidthMps[i]=colWidthMps[i-1]+colWidths[i-1];
			}
			int cumulativeHorizontalDimension=0;
			FOTableCell lastCell=null;
			foreach (FOTableCell cell in _children) {
				// first thing we are going to do is check the column numbers
				// and decide whether there are any blank columns in between this cell and the lastCell
				int columnNumberZeroBased=cell.getColumnNumberLowestZeroBased();
				// Skipped columns, before the first cell or between cells, are jumped by moving to
				// that column's start offset.
				if (lastCell==null && columnNumberZeroBased>0) {
					// there are structural issues with a cell defining out of order columns
					// this question is dealt with by the PendingRowspan code because it seems
					// structurally more complicated than the simple alignment problem here
					if (columnNumberZeroBased<colWidthMps.Length) {
						cumulativeHorizontalDimension=colWidthMps[columnNumberZeroBased];
					}
				} else if (lastCell!=null &&columnNumberZeroBased>lastCell.getColumnNumberHighestZeroBased()+1) {
					if (columnNumberZeroBased<colWidthMps.Length) {
						cumulativeHorizontalDimension=colWidthMps[columnNumberZeroBased];
					}
				}
				int additionalSubtraction=amountOfBlockPDBordersAndPadding();
				positionCell(pc,cell,cumulativeHorizontalDimension,isSeparate,halfInterCellGap,colWidths,containingTable,controllingReferenceArea,blockProgressionDimensionLimit,discardOverflow,spacing);
				int bpdLimit=int.MaxValue;
				bool discard=false;
				int rowspan=cell.getRowspan();
				if (rowspan==1) {
					// if the length ends up greater than the limit then you have to start discarding
					// from the end on the row the limit is greater (not obvioulsy)
					bpdLimit=cell.blockProgressionDimensionLimit();
					// A cell limit beyond the row's limit is cut back to the row limit less the
					// row's border and padding.
					if (bpdLimit>blockProgressionDimensionLimit) {
						bpdLimit=blockProgressionDimensionLimit-additionalSubtraction;
					}
					discard=discardOverflow | cell.discardOverflow(pc.rc);	
				}
				Spacing childSpacing=spacing.spawnChild(cell);
				cell.positionChildBlocks(pc,cell,bpdLimit,discard,childSpacing);
				spacing.absorbSpaceAfterFromLastChild(pc.rc,childSpacing,cell);
				cumulativeHorizontalDimension+=cell.area_inlineProgressionDimension;
				if (isSeparate && !cell.isFirstCellInRow()) {
					cumulativeHorizontalDimension+=halfInterCellGap;
				}
				if (isSeparate) {
					cumulativeHorizontalDimension+=halfInterCellGap;
				}
				
				if (_children.Count>0 && System.Object.ReferenceEquals(cell,_children.last())) {
					FOTableCell lastCellInRow=(FOTableCell) _children.last();
					if (lastCellInRow!=null) {
						int lastCellMaxX=lastCellInRow.area_x+lastCellInRow.area_inlineProgressionDimension;
						int containingTableMinX=containingTable.area_x+containingTable.area_content_inlineProgressionDimension;
						// When the last cell stops short of the table's content edge, a border
						// inherited from the table is removed so no end border shows inside the
						// table.
						if (lastCellMaxX<containingTableMinX) {
							if (lastCellInRow.traits.borderEnd.source==eBorderSource.table) {
								lastCellInRow.traits.borderEnd.style=eBorderStyle.NONE;
							}
						}
					}
				}
				
				lastCell=cell;
			}
			recalcOwnBPD(pc.rc);
		}
		private void positionCell(PositioningContext pc,FOTableCell cell,int cumulativeInlineDimension,bool isSeparate,int halfInterCellGap,int[] colWidthMps,FOTable table,ObjectWithAttributes controllingReferenceArea,int blockProgressionDimensionLimit,bool discardOverflow,Spacing spacing) {
			if (isSeparate && !cell.isFirstCellInRow()) {
				cumulativeInlineDimension+=halfInterCellGap;
			}
			// calculate the width for this cell and for each column that it covers
			// (unfortunarely, despite the horizontal nature of the exercise we need to work out the height too as it can also be expressed in
			//  cm/um etc.
			int columnNumberLowestZeroBased=cell.getColumnNumberLowestZeroBased();
			int columnNumberHighestZeroBased=cell.getColumnNumberHighestZeroBased();
			int colSpanDeterminedDimension=0;
			// The cell's width is the sum of its column widths, less half the gap for each inside
			// edge, taken once per spanned column.
			for (int i=columnNumberLowestZeroBased;i<=columnNumberHighestZeroBased && i<colWidthMps.Length;i++) {
				colSpanDeterminedDimension+=colWidthMps[i];
				if (isSeparate) {
					if (!cell.isFirstCellInRow()) {
						colSpanDeterminedDimension-=halfInterCellGap;
					}
					if (!cell.isLastCellInRow()) {
						colSpanDeterminedDimension-=halfInterCellGap;
					}
				}
			}
			Property width=cell.get(DICT.Width);
			if (width is ACompoundProperty) {
				width=width.get(DICT.Inline_Progression_Dimension_Minimum);
			}
			bool treatWidthAsImmutable=false;
			if (!width.isAuto()) {
				if (cell.hasProperty(DICT.Columns_Spanned)) {
					treatWidthAsImmutable=!UserAgentDefaults.PreferColumnsSpannedOverWidthOnCells;
				} else {
					treatWidthAsImmutable=true;
				}
			}
			// A rotated cell gets the column width as its height.
			bool cellIsRotated=OrientationHelper.isDifferent(traits_orientation,cell.traits_orientation);
			if (!cellIsRotated) {
				cell.area_inlineProgressionDimension=colSpanDeterminedDimension;
				cell.area_content_inlineProgressionDimension=cell.area_inlineProgressionDimension-cell.amountOfInlinePDBordersAndPadding();
			} else {
				cell.area_blockProgressionDimension=colSpanDeterminedDimension;
				cell.area_content_blockProgressionDimension=cell.area_blockProgressionDimension-cell.amountOfBlockPDBordersAndPadding();
			}
			// if explicity defined though, recalculate and change the width that will be occupied
			// on the surrounding cells
			if (treatWidthAsImmutable) {
				int mps=width.getMps(cell);
				// Both branches assign the explicit width, so a set width always replaces the
				// column-derived width, whether it is larger, smaller or zero.
				if (cell.area_inlineProgressionDimension>mps || cell.area_inlineProgressionDimension==0) {
					cell.area_inlineProgressionDimension=mps;
				} else {
					//the cells own calling determination has more info on how much width is left.
					cell.area_inlineProgressionDimension=mps;
				}
				// Writing the cell's width back into the shared column array changes the widths
				// seen by later cells in this row; inner columns of the span are zeroed so the
				// span's total stays equal to the explicit width.
				if (columnNumberLowestZeroBased>=0 && columnNumberLowestZeroBased<colWidthMps.Length) {
					if (!cellIsRotated) {
						colWidthMps[columnNumberLowestZeroBased]=cell.area_inlineProgressionDimension;
					} else {
						colWidthMps[columnNumberLowestZeroBased]=cell.area_blockProgressionDimension;
					}
					for (int i=columnNumberLowestZeroBased+1;i<colWidthMps.Length&& i<columnNumberHighestZeroBased;i++) {
						colWidthMps[i]=0;
					}
				}
				if (table!=null) {
					GenericList tableColumns=table.getColumns();
					// With no fo:table-column elements, the space left after this cell is shared
					// evenly among the remaining columns. Example: content width 10000, earlier
					// columns summing to 4000, 3 columns left gives 2000 each; integer division
					// drops any remainder.
					if (tableColumns==null || tableColumns.Count==0) {
						int missingColumns=colWidthMps.Length-(columnNumberHighestZeroBased+1);
						if (missingColumns>0) {
							int sumOfDefinedColumns=0;
							for (int jj=0;jj<=columnNumberHighestZeroBased;jj++) {
								sumOfDefinedColumns+=colWidthMps[jj];
							}
							int dimension=0;
							if (cellIsRotated) {
								dimension=(area_content_blockProgressionDimension-sumOfDefinedColumns)/missingColumns ;
							} else {
								dimension=(area_content_inlineProgressionDimension-sumOfDefinedColumns)/missingColumns ;
							}
							for (int j=columnNumberHighestZeroBased+1;j<colWidthMps.Length;j++) {
								colWidthMps[j]=dimension;
							}
						}
					}
				}
			}
			switch(controllingReferenceArea.traits_orientation) {
				case eReferenceOrientation.ninety:
					cell.area_x=area_content_x;
					// Placement follows the reference area's rotation: the running offset moves
					// along x at 0 and 180 degrees and along y at 90 and 270.
					cell.area_y=area_content_y-area_content_inlineProgressionDimension+cell.area_inlineProgressionDimension+cumulativeInlineDimension;
					break;
				case eReferenceOrientation.zero:
					cell.area_x=area_content_x+cumulativeInlineDimension;
					cell.area_y=area_content_y;
					break;
				case eReferenceOrientation.one_eighty:
					cell.area_x=area_content_x+area_content_inlineProgressionDimension-cell.area_inlineProgressionDimension-cumulativeInlineDimension;
					cell.area_y=area_content_y-area_blockProgressionDimension+cell.area_blockProgressionDimension;
					break;
				case eReferenceOrientation.two_seventy:
					cell.area_x=area_content_x;
					cell.area_y=area_content_y-cumulativeInlineDimension;
					break;
			}
			if (cell.hasProperty(DICT.Height)) {
				int height=cell.get(DICT.Height).getMps(cell);
				switch(controllingReferenceArea.traits_orientation) {
					case eReferenceOrientation.ninety:
						cell.area_content_x=cell.area_x+cell.amountOfBorderAndPaddingBefore();
						cell.area_content_y=cell.area_y+height;
						break;
					case eReferenceOrientation.zero:
						cell.area_content_x=cell.area_x+height;
						cell.area_content_y=cell.area_y-cell.amountOfBorderAndPaddingBefore();
						break;
					case eReferenceOrientation.one_eighty:
						cell.area_content_x=cell.area_x+height;
						cell.area_content_y=cell.area_y-cell.amountOfBorderAndPaddingAfter();
						break;
					case eReferenceOrientation.two_seventy:
						cell.area_content_x=cell.area_x+cell.amountOfBorderAndPaddingBefore();
						cell.area_content_y=cell.area_y-height;
						break;
				}
			} else {
				switch(controllingReferenceArea.traits_orientation) {
					case eReferenceOrientation.ninety:
						cell.area_content_x=cell.area_x+cell.amountOfBorderAndPaddingBefore();
						if (!cell.traits_rtl) {
							cell.area_content_y=cell.area_y+cell.amountOfBorderAndPaddingStartEx();
						} else {
							cell.area_content_y=cell.area_y+cell.amountOfBorderAndPaddingEndEx();
						}
						break;
					case eReferenceOrientation.zero:
						if (!cell.traits_rtl) {
							cell.area_content_x=cell.area_x+cell.amountOfBorderAndPaddingStartEx();
						} else {
							cell.area_content_x=cell.area_x+cell.amountOfBorderAndPaddingEndEx();
						}
						cell.area_content_y=cell.area_y-cell.amountOfBorderAndPaddingBefore();
						break;
					case eReferenceOrientation.one_eighty:
						if (!cell.traits_rtl) {
							cell.area_content_x=cell.area_x+cell.amountOfBorderAndPaddingEndEx();
						} else {
							cell.area_content_x=cell.area_x+cell.amountOfBorderAndPaddingStartEx();
						}
						cell.area_content_y=cell.area_y-cell.amountOfBorderAndPaddingAfter();
						break;
					case eReferenceOrientation.two_seventy:
						cell.area_content_x=cell.area_x+cell.amountOfBorderAndPaddingBefore();
						if (!cell.traits_rtl) {
							cell.area_content_y=cell.area_y-cell.amountOfBorderAndPaddingStartEx();
						} else {
							cell.area_content_y=cell.area_y-cell.amountOfBorderAndPaddingEndEx();
						}
						break;
				}
			}
			// The start inset is read from the height property, not from a start indent, and a
			// missing end-indent or height is still read here, so the result depends on what get
			// returns for an absent property.
			if (cell.hasProperty(DICT.Height) || cell.hasProperty(DICT.End_Indent)) {
				int start=cell.get(DICT.Height).getMps(cell);
				int end=cell.get(DICT.End_Indent).getMps(cell);
				cell.area_content_inlineProgressionDimension=cell.area_inlineProgressionDimension-start-end;
			} else {
				cell.area_content_inlineProgressionDimension=cell.area_inlineProgressionDimension-cell.amountOfBordersAndPaddingInline();
			}
			// The row's own start border and padding are taken out of the first cell (the end side
			// when the row is right to left), so the cells together fit inside the row's border.
			if (cell.isFirstCellInRow()) {
				int paddingStart=amountOfBorderAndPaddingStartEx();
				if (traits_rtl) {
					paddingStart=amountOfBorderAndPaddingEndEx();
				}
				cell.area_inlineProgressionDimension-=paddingStart;
				cell.area_content_inlineProgressionDimension-=paddingStart;
			}
			if (cell.isLastCellInRow()) {
				int paddingBarg=amountOfBorderAndPaddingEndEx();
				if (traits_rtl) {
					paddingBarg=amountOfBorderAndPaddingStartEx();
				}
				cell.area_inlineProgressionDimension-=paddingBarg;
				cell.area_content_inlineProgressionDimension-=paddingBarg;
			}
		}
		public override int getImpliedIPDOfChildren() {
			int totalInlineDimension=0;
			if (_children!=null) {
				foreach (FOTableCell cell in _children) {
					totalInlineDimension=Math.Max(totalInlineDimension,cell.getImpliedIPD());
				}
			}
			return totalInlineDimension;
		}
		public override bool prependImpl(ObjectWithAttributes other) {
			FOTableRow cloneRow=((FOTableRow)other);
			if (cloneRow._children==null || cloneRow._children.size()==0) {
				return true;
			}
			
			// An empty row takes all cells from the other row, keeping their order.
			if (_children==null || _children.size()==0) {
				while (cloneRow._children.size()!=0) {
					FOTableCell trailingCell=((FOTableCell)cloneRow._children.RemoveLast());
					trailingCell.setParent(this);
					_children.push_front(trailingCell);
				}
				return true;
			}
			// attempt to merge contents.
			for (int i=0;i<_children.size();i++) {
				if (i >=_children.size() || i>=cloneRow._children.size()) {
					break;
				}
				FOTableCell previous=(FOTableCell)_children.getAt(i);
				FOTableCell attacher=(FOTableCell)cloneRow._children.getAt(i);
				previous.prepend(attacher);
			}
			return true;
		}
		public override void accept(IVisitor visitor) {
			visitor.visit(this);
			if (_children!=null) {
				_children.accept(visitor);
			}
		}
	}
}
