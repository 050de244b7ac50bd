using System;
using xslfo.constants;
using xslfo.utils.creators;
using xslfo.renderer;
using xslfo.utils;
using xslfo.collections;
using xslfo.layout;
using torbera.logging;
using torbera.constants;
using xslfo.destinations.pdf.writers;
using xslfo.visitors;
using xslfo.access;
using xslfo.interfaces;
using xslfo.logical;
using xslfo.xml;
using xslfo.utils.helpers;
namespace xslfo.formattingobjects
{
	/// <summary>
	/// Tracks a cell whose row span reaches into rows that have not been laid out yet.
	/// </summary>
	internal class PendingRowspan:ICloneable
	{
		public FOTableCell cell;
		public short startColumn;
		public short endColumn;
		public short rowsPending;
		public object Clone()
		{
			return MemberwiseClone();
		}
	}
	/// <summary><c>fo:table-cell</c> formatter</summary>
    internal class FOTableCell : FOBlockContainer, ICloneable, AReferenceArea, IPDFWritable
    {
        private const short NUMBER_COLUMNS_SPANNED = 207;
        private const short NUMBER_ROWS_SPANNED = 209;

        /// <summary>
        /// Boolean flags packed in a byte; to save space; as there are expected
        /// to be *many* instances of a cell
        /// </summary>
        private byte _flags = 0x0;
        /// <summary>
        /// Zero means not yet read; getColspan and getRowspan load the property value lazily and
        /// clamp it to at least 1.
        /// </summary>
        private short _colspan;
        private short _rowspan;
        private short _columnNumber;


        private int _expansionForRowspan = 0; // must be >= 0
        private int _expansionToRowSize = 0;   // must be >= 0

        public FOTableCell(RenderingContext rc)
            : base(rc)
        {
        }


        public override object Clone()
        {
            FOTableCell dst = (FOTableCell)base.Clone();

            return dst;
        }

		/// <summary>
        /// Used by the Table
		/// </summary>
		public void setFlagsColspanEtcFrom(FOTableCell other)
		{
			if (other == null)
			{
				return ;
			}

            _flags = other._flags;
            _colspan = other._colspan;
			_rowspan = other._rowspan;
			_columnNumber = other._columnNumber;
		}

		/// <summary>
		/// Is this the last cell in the row according to
		/// the XSL flag
		/// </summary>
		public bool isLastCellInRow()
		{
			return (((_flags & (1 << 2)) != 0));
		}

		/// <summary>
		/// Is this the first cell in the row according to
		/// the XSL flags
		/// </summary>
		public bool isFirstCellInRow()
		{
			return (((_flags & (1 << 1)) != 0));
		}
		
		/// <summary>
		/// Set the indicated flag to the given value
		/// </summary>
		private void setBitFlag(byte flag, bool value)
		{
			if (value)
			{
				_flags |= (byte) flag;
			}
			else
			{
				// XOR only runs when the bit is set, so a clear bit stays clear.
				if ((_flags & flag) != 0) {
					_flags ^= (byte) flag;
                }
			}
		}
		
		/// <summary>
		/// Based on the XSL flags, does this cell terminate the row?
		/// (i.e. end a row dimension rather than guessing from the
		/// previous cells diminsions that follow it)
		/// </summary>
		/// <returns>True if the ROW is finalised by this cell</returns>
		public bool endedRow()
		{
			bool val = ((_flags & (1 << 0)) != 0);
			return val;
		}

		/// <summary>
		/// Called by the Table
		/// </summary>
		public void setIsFirstCellInRow(bool value)
		{
			setBitFlag((byte)(1 << 1), value);
		}

		/// <summary>
		/// Called by the Table
		/// </summary>
		public void setIsLastCellInRow(bool value)
		{
			setBitFlag((byte)(1 << 2), value);
		}
		/// <summary>
		/// Called by the Table
		/// </summary>
		public void setCellEndedRow(bool value)
		{
			setBitFlag((byte)(1 << 0), value);
		}

		/// <summary>
		/// Called by the Table
		/// </summary>
		public void setIsFirstRowInTable(bool value)
		{
			setBitFlag((byte)(1 << 3), value);
		}

		/// <summary>
		/// Called by the Table
		/// </summary>
		public void setIsLastRowInTable(bool value)
		{
			setBitFlag((byte) (1 << 4), value);
		}

		/// <param name="rowOrientation">The shared table row in the cell is
		/// layed out with</param>
		/// <param name="minHeight_Mps">The new row bpd to pad to (having found a "taller"
		/// cell</param>
		public void expandInRowBPDTo(eReferenceOrientation rowOrientation, int minHeight_Mps)
		{
			// A cell with an explicit height, after rotation is taken into account, keeps that
			// height.
			if (hasHeightPropertyConsideringRotation()){
				return ;
			}

            // The row's block direction matches this cell's block direction only when their
            // orientations agree; otherwise the cell grows along its inline dimension.
            if (OrientationHelper.isDifferent(rowOrientation, traits_orientation) == false)
            {
                //Expand this cell to match
                int diff = minHeight_Mps - area_blockProgressionDimension;

                // The cell only grows, never shrinks. The expansion is stored so
                // recalcOwnBPDAfterLockCheck can apply it again after recalculating; for example,
                // a 30000 cell in a 50000 row stores 20000.
                if (diff > 0)
                {
                    _expansionToRowSize += diff;
                    area_blockProgressionDimension += diff;
                    area_content_blockProgressionDimension += diff;
                }
            }
            else
            {
                //different orientation;
                int diff = minHeight_Mps - area_inlineProgressionDimension;

                if (diff > 0)
                {
                    _expansionToRowSize += diff;
                    area_inlineProgressionDimension += diff;
                    area_content_inlineProgressionDimension += diff;
                }
            }
		}

		protected int horizontalAdjustment()
		{
			eHorizontal align = HorizontalAlignment.translate(this, getTextAlignConsideringWritingMode());

			if (align == default(eHorizontal) || align == eHorizontal.left)
			{
				return 0;
			}

			int spaceUsedByContent = area_inlineProgressionDimension - traits.padding_start - traits.padding_end;
			int spaceAvailable = area_inlineProgressionDimension;

			// Content width is the area width minus the start and end padding, so it exceeds the
			// area only when the padding is negative; otherwise no offset is applied.
			if (spaceUsedByContent <= spaceAvailable)
			{
				return 0;
			}

			int extraSpaceAvailable = (spaceUsedByContent - spaceAvailable);

			switch (align)
			{
			    case eHorizontal.right:
				    return extraSpaceAvailable;
			    case eHorizontal.center:
				    // Centring uses half the surplus, with integer division; for example, 7 gives
				    // 3.
				    return (int) (extraSpaceAvailable / 2);
			}
			return 0;
		}

		public short getColspan()
		{
			if (_colspan == 0)
			{
				_colspan = get(NUMBER_COLUMNS_SPANNED).getShort();
				_colspan = ShortHelper.Max(1, _colspan);
			}
			return (short) _colspan;
		}

		protected override void initialiseHead(ObjectWithAttributes source)
		{
			base.initialiseHead(source);

			if (source is FOTableCell == false){
				return ;
			}

			FOTableCell other = (FOTableCell) source;
            // Rowspan expansion is copied but row-size expansion is not, so the copy starts
            // unpadded until expandInRowBPDTo runs again.
            this._expansionForRowspan = other._expansionForRowspan;
            this._flags = other._flags;
            this._colspan = other._colspan;
			this._columnNumber = other._columnNumber;
			this._rowspan = other._rowspan;

            // The border set is cloned so the two cells never share one mutable object.
            if (other._borders != null)
                this._borders = (BorderSet)other._borders.Clone();
		}

		public short getRowspan()
		{
			if (_rowspan == 0)
			{
				_rowspan = get(NUMBER_ROWS_SPANNED).getShort();
				_rowspan = ShortHelper.Max(1, _rowspan);
			}
			return (short) _rowspan;
		}

		public void clearRowspan()
		{
			_rowspan = 1;
		}
		
		public override bool isReferenceArea()
		{
			return true;
		}

		public short getColumnNumberLowestZeroBased()
		{
			return _columnNumber;
		}

		public void setColumnNumberZeroBased(short colno)
		{
			_columnNumber = colno;
		}

		public override void recalcOwnBPDAfterLockCheck(RenderingContext rc)
		{
			bool resetNeeded = true;

			ObjectWithAttributes parent = getParent();
			if (parent != null)
			{
				if (OrientationHelper.isDifferent(parent.traits_orientation, this.traits_orientation))
				{
					// if the cell has a different orientation to the fo:table-row, then since the FOTableCell
					// has already rotated itself during it's own layout routine, its dimensions should already
					// be set.  Therefore we can skip this method and avoid messing detailing the results of the layout
					// routine.
					resetNeeded = false;
				}
			}
			// The expansions are added after the base recalculation, which would otherwise discard
			// them; order matters.
			if (resetNeeded)
			{
				base.recalcOwnBPDAfterLockCheck(rc);
				area_blockProgressionDimension += _expansionForRowspan;
				area_content_blockProgressionDimension += _expansionForRowspan;

				area_blockProgressionDimension += _expansionToRowSize;
				area_content_blockProgressionDimension += _expansionToRowSize;
			}
			// An explicitly specified block-progression dimension is applied last and takes
			// precedence over the expansions.
			setBlockProgressionDimensionIfSpecified(rc);
		}

		public override string getBlockDescriptionForErrorMessages()
		{
			return "table-cell";
		}

		public short getColumnNumberHighestZeroBased()
		{
			// This is inclusive; for example, column 2 with colspan 3 has a highest column of 4.
			return (short) (_columnNumber + getColspan() - 1);
		}

		public bool isInColumn(int colno)
		{
			int low = _columnNumber;
			int high = getColumnNumberHighestZeroBased();

			return (colno >= low) && (colno <= high);
		}

		/// <param name="exp">The amount that will want to be extended
		/// by when the bpd is finialised</param>
		public void setExpansionForRowSpan(int exp)
		{
			_expansionForRowspan = exp;
		}

		public int getExpansionForRowspan()
		{
			return _expansionForRowspan;
		}

		/// <summary>
		/// Create a border set for holding cell borders
		/// </summary>
		public override void initialiseBorderSet()
		{
			_borders = new BorderSetForCell();
		}

		public override void getBorders(RenderingContext rc, SegmentListHolder append, GenericList putBackgroundImagesHere, bool backgroundOnly)
		{
			BorderCreator bc = rc.getBorderCreator(this, (AReferenceArea) this, traits, append);
			BackgroundCreator bkgr = rc.getBackgroundCreator(this, (AReferenceArea) this, traits, append, putBackgroundImagesHere);

			if (_borders.hasAny())
			{
				if (_borders.areVariable() == false)
				{
					bc.createBorders(rc, this, backgroundOnly);
				}
				else
				{
					int columnLow = getColumnNumberLowestZeroBased();
					int columnHigh = getColumnNumberHighestZeroBased();

					for (int i = columnLow; i <= columnHigh; i++)
					{
						bool startRegion = (i == columnLow);
						bool endRegion = (i == columnHigh);

						bc.createBorders(rc, this, backgroundOnly, i, startRegion, endRegion);
					}
				}
			}

			bkgr.createBackground(rc, this, backgroundOnly);
		}

		public void createSeparateBorderObjects()
		{
			// This switches the cell to fixed borders, so getBorders takes the single-call path.
			_borders.setBordersAreVariable(false);
			setFixedBorders();
		}

		public override IPDFWriter getWriter()
		{
			return PDFFOTableCellWriter.getInstance();
		}

		/// <summary>
		/// Resetting to zero prevents an old row height from being added again in the next
		/// recalculation.
		/// </summary>
		public void clearExpansionToRowSize()
		{
			_expansionToRowSize = 0;
		}
	}

}
