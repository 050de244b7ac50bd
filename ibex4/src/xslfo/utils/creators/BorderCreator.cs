using System;
using torbera.logging;
using torbera;
using torbera.logical;
using xslfo.constants;
using xslfo.color;
using xslfo.renderer;
using xslfo.logical;
using xslfo.formattingobjects;
using xslfo.utils.resolvers;



namespace xslfo.utils.creators
{
	
	/// <summary>
	/// Creates borders for an FoTableCell.
	/// </summary>
	class BorderCreator:DecorationCreator
	{
		public BorderCreator(RenderingContext rc)
		{
			this._rc = rc;
		}
				
		
		/// <summary>
		/// Populate the borders
		/// </summary>
		/// <param name="source">The source object for attributes, such a FOTableCell</param>
		/// <param name="area">The area describes x, y, height and width from Area.</param>
		/// <param name="block">The block to populate</param>
		internal void populate(ObjectWithAttributes source, ObjectWithAttributes area, Traits traits, SegmentListHolder block)
		{
			// A null source leaves the previous border set in place, so createBorders would draw
			// with stale borders.
			this._source = source;
			if (_source != null) {
				this._borders = source.getBorderSet();
			}
			this._traits = traits;
			this._borderBlock = block;
			this._area = area;
		}
		
		
		/// <summary>
		/// Each path is appended to the block as soon as it is created, so paths are painted in the
		/// order the draw methods start them.
		/// </summary>
		private PointPath startNewPath(int prior)
		{
			PointPath borderPath = new PointPath(_rc, prior);
			_borderBlock.add(borderPath);
			return borderPath;
			
		}
		
		public void  createBorders(RenderingContext rc, ObjectWithAttributes prioritySource, bool fillOnly)
		{
			// Just return if we are adding fillers because there are no borders to add.
			if (fillOnly)
				return ;
			
			// Column 0 with both ends true treats the cell as one span that owns all four borders.
			createBorders(rc, prioritySource, fillOnly, 0, true, true);
		}
		
		/// <summary> createBorders based on _borderWidths</summary>
		public void  createBorders(RenderingContext rc, ObjectWithAttributes prioritySource, bool fillOnly, int colNum, bool leftEnd, bool rightEnd)
		{
			// Just return if we are adding fillers because there are no borders to add.
			if (fillOnly)
				return ;
			
			this._colNum = colNum;
			// Calculate the _borderWidths values based on rotation and column numbers.
			// and leftEnd, and rightEnd.
			bool normalArea = this.calculateRotatedBorderWidths();
			if (!normalArea) {
				return ;
			}
			
			// Clear the left width for all but the leftmost end BCPA.
			if (!leftEnd) {
				// Only the leftmost piece of a spanned cell keeps its left border, so inner column
				// pieces show no vertical seam.
				this.leftWidth = 0;
			}
			
			// Clear the right width for all but the rightmost end BCPA.
			if (!rightEnd) {
				this.rightWidth = 0;
			}
			
			int priority = prioritySource.getBorderPriority();
			
			eBorderStyle _borderStyleBefore = this._borders.getStyleBefore(_colNum);
			eBorderStyle _borderStyleAfter = this._borders.getStyleAfter(_colNum);
			eBorderStyle _borderStyleStart = this._borders.getStyleStart(_colNum);
			eBorderStyle _borderStyleEnd = this._borders.getStyleEnd(_colNum);
			
			FOColour _borderColorBefore = this._borders.getColorBefore(_colNum);
			FOColour _borderColorAfter = this._borders.getColorAfter(_colNum);
			FOColour _borderColorStart = this._borders.getColorStart(_colNum);
			FOColour _borderColorEnd = this._borders.getColorEnd(_colNum);
			
			// calculate right-to-left as flipped on a vertical axis
			if (this._source.traits_rtl) {
				eBorderStyle store = _borderStyleStart;
				_borderStyleStart = _borderStyleEnd;
				_borderStyleEnd = store;
				FOColour storec = _borderColorStart;
				_borderColorStart = _borderColorEnd;
				_borderColorEnd = storec;
			}
			
			Corners corners = new Corners();
			int horizOffset = 0;
			int horizRightOffset = 0;
			
			// adjust the corners.outer.left corner for colspans, and the right corner below
			if (!leftEnd && this._source is FOTableCell) {
				FOTableCell cell = (FOTableCell) this._source;
				FOTable t = cell.getContainingTable();
				if (t != null) {
					int[] widths = t.getColWidths();
					int startCol = cell.getColumnNumberLowestZeroBased();
					int deltaCol = colNum - startCol;
					if (deltaCol > 0) {
						for (int i = startCol; i < colNum; i ++) {
							if (widths != null) {
								// Column numbers outside the width array add nothing, so a short
								// or null width list never throws.
								if ((i >= 0) && (i < widths.Length)) {
									horizOffset += widths[i];
								}
							}
						}
					}
				}
			}
			
			// The right edge pulls in by the widths of the spanned columns after colNum, up to the
			// cell's highest column. For example, colNum 1 in a cell ending at column 3 with
			// widths {10, 20, 30, 40} gives 30 + 40 = 70.
			if (!rightEnd && this._source is FOTableCell) {
				FOTableCell cell = (FOTableCell) this._source;
				FOTable t = cell.getContainingTable();
				if (t != null) {
					int[] widths = t.getColWidths();
					int startCol = cell.getColumnNumberHighestZeroBased();
					int deltaCol = startCol - colNum;
					if (deltaCol > 0) {
						for (int i = colNum+1; i <= startCol; i ++) {
							if (widths != null) {
								if ((i >= 0) && (i < widths.Length)) {
									horizRightOffset += widths[i];
								}
							}
						}
					}
				}
			}
			
			corners.outer.left = this._area.area_x + horizOffset;
			corners.outer.top = this._area.area_y;
			
			// to remap init this._colNum to the exterior (left) side border of this cell
			// So recycle the old variables from a system that calculated sides before corners.
			switch (this._source.traits_orientation) {
				
				case eReferenceOrientation.ninety: 
					
					// have old aliases refer to new BorderStyles
					_borderStyleBefore = this._borders.getStyleEnd(_colNum);
					_borderStyleAfter = this._borders.getStyleStart(_colNum);
					_borderStyleStart = this._borders.getStyleBefore(_colNum);
					_borderStyleEnd = this._borders.getStyleAfter(_colNum);
					
					// aliases to new colors
					_borderColorBefore = this._borders.getColorEnd(_colNum);
					_borderColorAfter = this._borders.getColorStart(_colNum);
					_borderColorStart = this._borders.getColorBefore(_colNum);
					_borderColorEnd = this._borders.getColorAfter(_colNum);
					
					break;
				
				
				case eReferenceOrientation.one_eighty: 
					// have old aliases refer to new BorderStyles
					_borderStyleBefore = this._borders.getStyleAfter(_colNum);
					_borderStyleAfter = this._borders.getStyleBefore(_colNum);
					_borderStyleStart = this._borders.getStyleEnd(_colNum);
					_borderStyleEnd = this._borders.getStyleStart(_colNum);
					
					// aliases to new colors
					_borderColorBefore = this._borders.getColorAfter(_colNum);
					_borderColorAfter = this._borders.getColorBefore(_colNum);
					_borderColorStart = this._borders.getColorEnd(_colNum);
					_borderColorEnd = this._borders.getColorStart(_colNum);
					break;
				
				
				case eReferenceOrientation.two_seventy: 
							
					// have old aliases refer to new BorderStyles
					_borderStyleBefore = this._borders.getStyleStart(_colNum);
					_borderStyleAfter = this._borders.getStyleEnd(_colNum);
					_borderStyleStart = this._borders.getStyleAfter(_colNum);
					_borderStyleEnd = this._borders.getStyleBefore(_colNum);
					
					// aliases to new colors
					_borderColorBefore = this._borders.getColorStart(_colNum);
					_borderColorAfter = this._borders.getColorEnd(_colNum);
					_borderColorStart = this._borders.getColorAfter(_colNum);
					_borderColorEnd = this._borders.getColorBefore(_colNum);
					break;
				}
			
			// At 90 and 270 degrees the block and inline dimensions swap, so width comes from
			// block progression and height from inline progression. The horizontal span offsets
			// are only applied in the unrotated branch.
			switch (this._source.traits_orientation) {

				case eReferenceOrientation.ninety: 
				case eReferenceOrientation.two_seventy: 
					// Y grows upward, so the bottom edge is the top minus the height.
					corners.outer.right = this._area.area_x + this._area.area_blockProgressionDimension;
					corners.outer.bottom = corners.outer.top - this._area.area_inlineProgressionDimension;
					break;
				case eReferenceOrientation.zero:
				case eReferenceOrientation.one_eighty:
				default :
					corners.outer.right = this._area.area_x + this._area.area_inlineProgressionDimension - horizRightOffset;
					corners.outer.bottom = corners.outer.top - this._area.area_blockProgressionDimension;
					break;
			}
			
			// Set the remaining values for the inner rectangle
			corners.inner.left = corners.outer.left + this.leftWidth;
			corners.inner.right = corners.outer.right - this.rightWidth;
			corners.inner.top = corners.outer.top - this.topWidth;
			corners.inner.bottom = corners.outer.bottom + this.bottomWidth;
			
			bool allSolid = false;
			if (leftWidth>0 && rightWidth>0 && topWidth>0 && bottomWidth>0 &&
			    (_borderStyleBefore == eBorderStyle.SOLID) && (_borderStyleStart == eBorderStyle.SOLID) &&
			    (_borderStyleEnd == eBorderStyle.SOLID) && (_borderStyleAfter == eBorderStyle.SOLID) &&
			    (_borderColorBefore != null) && _borderColorBefore.Equals(_borderColorStart) && _borderColorBefore.Equals(_borderColorEnd) && _borderColorBefore.Equals(_borderColorAfter)) {
				allSolid = true;
			}
			
			// This should be quicker than the long path but a strip of black instead of a strip of red
			if (allSolid) {
				// The two-rectangle shortcut needs equal widths on all four sides as well as one
				// solid colour.
				if (leftWidth != rightWidth || leftWidth != topWidth || leftWidth != bottomWidth) {
					allSolid = false;
				}
			}
			
			// Don't use this until the colors are sorted
			allSolid = false;
			if (allSolid) {
				drawSolidBordersUsing2RectsAllSameColor(corners, priority, _borderColorBefore);
			}
			else {
				drawBorders(rc, corners, priority, _borderStyleBefore, _borderStyleAfter, _borderStyleEnd, _borderStyleStart, _borderColorBefore, _borderColorAfter, _borderColorEnd, _borderColorStart);
			}
			return ;
		}		// end: createBorders(rc, priorityaSource, fillOnly, colNum, leftEnd, rightEnd)
		
		void  drawSolidBordersUsing2RectsAllSameColor(Corners corners, int prior, xslfo.color.FOColour topColor)
		{
			PointPath borderPath = startNewPath(prior);
			borderPath.setFillColor(topColor);
			// Both rectangles go in one path, and the even-odd fill leaves only the ring between
			// them painted.
			borderPath.rect(corners.outer.left, corners.outer.top, corners.outer.right - corners.outer.left, corners.outer.top - corners.outer.bottom);
			borderPath.rect(corners.inner.left, corners.inner.top, corners.inner.right - corners.inner.left, corners.inner.top - corners.inner.bottom);
			borderPath.fillUsingEvenOddRule();
			return ;
		}
		
		
		/// <summary> Draw Borders using the appropriate swatch for a given style</summary>
		void  drawBorders(RenderingContext rc, Corners corners, int prior, eBorderStyle topStyle, eBorderStyle bottomStyle, eBorderStyle rightStyle, eBorderStyle leftStyle, FOColour topColor, FOColour bottomColor, FOColour rightColor, FOColour leftColor)
		{
			
			DocumentUserAgent ua = rc.getUserAgent();
			// want every presentation to use same scaling so pass re-drawn ones the same priority
			
			// Draw the top border first
			if (this.topWidth > 0) {
				drawBorderTop(rc, corners, prior, topStyle, bottomStyle, rightStyle, leftStyle, topColor, bottomColor, rightColor, leftColor, ua);
			}
			
			// Draw the bottom border
			if (bottomWidth > 0) {
				drawBorderBottom(rc, corners, prior, topStyle, bottomStyle, rightStyle, leftStyle, topColor, bottomColor, rightColor, leftColor, ua);
			}
			
			// Draw the right border
			if (rightWidth > 0) {
				drawBorderRight(rc, corners, prior, topStyle, bottomStyle, rightStyle, leftStyle, topColor, bottomColor, rightColor, leftColor, ua);
			}
			
			// Draw the left border
			if (leftWidth > 0) {
				drawBorderLeft(rc, corners, prior, topStyle, bottomStyle, rightStyle, leftStyle, topColor, bottomColor, rightColor, leftColor, ua);
			}
		}
		
		void  drawBorderTop(RenderingContext rc, Corners corners, int prior, eBorderStyle topStyle, eBorderStyle bottomStyle, eBorderStyle rightStyle, eBorderStyle leftStyle, FOColour topColor, FOColour bottomColor, FOColour rightColor, FOColour leftColor, DocumentUserAgent ua)
		{
			
			// begin with all the potential objects to be filled
			PointPath borderPath = null;
			
			int borderWidthDoubled = 0;
			
			// By default the trapezoid's inner edge ends at the inner corners, giving mitred joins
			// with the neighbouring sides.
			XY bottomRightInner = new XY(corners.inner.right, corners.inner.top);
			XY bottomLeftInner = new XY(corners.inner.left, corners.inner.top);
			
			// check for mitred corners for solid rectangles, which need to be treated specially
			// for scaling because they are too thin when projected parallel to primary axis.
			if (topColor != null)
			{
				// When the adjoining side has the same colour, the inner point is pushed out to
				// the outer corner. That widens the swatch so it overlaps the neighbour and leaves
				// no thin gap at the join.
				if (topColor.Equals(rightColor))
				{
					bottomRightInner.x = corners.outer.right;
				}
				if (topColor.Equals(leftColor))
				{
					bottomLeftInner.x = corners.outer.left;
				}
			}
			
			FOColour borderColorLighter = topColor;
			FOColour borderColorDarker = topColor;
			// have to keep both darker and lighter available
			//   because 3d objects have both darker and lighter edges
			switch (topStyle)
			{
				
				case eBorderStyle.OUTSET:  // outsets look like the are in relief
					// These lighter and darker choices are mirrored on the bottom and right sides,
					// so opposite edges shade oppositely and give the 3D look.
					borderColorDarker = borderColorLighter = topColor.lighter();
					break;
				
				case eBorderStyle.INSET:  // insets are in a receded plane and should be darker
					borderColorDarker = borderColorLighter = topColor.darker();
					break;
				
				case eBorderStyle.GROOVE:
					borderColorLighter = topColor.darker();
					borderColorDarker = topColor.lighter();
					break;
				
				case eBorderStyle.RIDGE:
					borderColorLighter = topColor.lighter();
					borderColorDarker = topColor.darker();
					break;
				}
			
			switch (topStyle)
			{
				
				// when we need an extra inner (darker) rectangle for 3D borders
				case eBorderStyle.INSET:  // insets are in a receded plane and should be darker
				case eBorderStyle.GROOVE: // groove needs three swatches to give gap-in-middle
				case eBorderStyle.OUTSET: // outsets look like the are in relief
				case eBorderStyle.RIDGE:  // ridge is groove with colors reversed
				case eBorderStyle.SOLID: 
					
					borderPath = startNewPath(prior);
					borderPath.setFillColor(borderColorLighter);
					borderPath.moveTo(corners.outer.left, corners.outer.top).lineTo(corners.outer.right, corners.outer.top);
					borderPath.lineTo(bottomRightInner);
					borderPath.lineTo(bottomLeftInner);
					borderPath.closeSubPath().fill();
					if (topStyle == eBorderStyle.RIDGE || topStyle == eBorderStyle.GROOVE)
					{
						// The second band gets priority one higher than the first.
						borderPath = startNewPath(prior + 1); // so scaling doesn't remove it
						borderPath.setFillColor(borderColorDarker);
						XY middleLeft = new XY();
						// The groove or ridge band starts at the middle of the border, so the
						// outer half keeps the first colour and the inner half gets the second.
						middleLeft.x = corners.outer.left + this.leftWidth / 2;
						middleLeft.y = corners.outer.top - this.topWidth / 2;
						XY middleRight = new XY();
						middleRight.x = corners.outer.right - this.rightWidth / 2;
						middleRight.y = corners.outer.top - this.topWidth / 2;
						borderPath.moveTo(middleLeft).lineTo(middleRight);
						borderPath.lineTo(corners.inner.right, corners.inner.top).lineTo(corners.inner.left, corners.inner.top);
						borderPath.closeSubPath().fill();
					}
					break;
				
				case eBorderStyle.DOUBLE:  // that needs only two
					// Each of the two strokes is DoubleBorderProportion times the border width,
					// truncated to an integer. For example, width 9 with a proportion of 0.33
					// gives 2.97, which becomes 2.
					borderWidthDoubled = (int) (this.topWidth * ua.DoubleBorderProportion);
					
					// calculate and paint just top
					borderPath = startNewPath(prior);
					// Offsetting by half the stroke width keeps each line inside the border, one
					// against the outer edge and one against the inner edge.
					borderPath.setStrokingColor(topColor).setWidth(borderWidthDoubled).moveTo(corners.outer.left, corners.outer.top - borderWidthDoubled / 2);
					borderPath.lineTo(corners.outer.right, corners.outer.top - borderWidthDoubled / 2);
					borderPath.stroke().moveTo(corners.inner.left, corners.inner.top + borderWidthDoubled / 2);
					borderPath.lineTo(corners.inner.right, corners.inner.top + borderWidthDoubled / 2);
					borderPath.stroke();
					break;
				
				case eBorderStyle.DOTTED: 
				case eBorderStyle.DASHED:  // single center line (using lots of dashes)
					if (eBorderStyle.DASHED == topStyle)
					{
						borderPath = startNewPath(prior);
						borderPath.setDashed();
					}
					else
					{
						borderPath = startNewPath(prior);
						borderPath.setDotted();
					}
					
					XY startTop = new XY();
					startTop.x = corners.outer.left;
					startTop.y = corners.outer.top - this.topWidth / 2;
					XY endTop = new XY();
					// The dashed line runs from the outer left corner to the outer right corner.
					endTop.x = corners.outer.right;
					endTop.y = startTop.y;
					borderPath.moveTo(startTop).lineTo(endTop).setStrokingColor(topColor).setWidth(this.topWidth).stroke();
					break;
				
				case eBorderStyle.NONE:  // for do-nothing do nothing
				// HIDDEN draws nothing here, and the border width is still taken out of the inner
				// rectangle.
				case eBorderStyle.HIDDEN:  // for do-nothing space is left
				default:
					break;
				}
		}
		
		void  drawBorderBottom(RenderingContext rc, Corners corners, int prior, eBorderStyle topStyle, eBorderStyle bottomStyle, eBorderStyle rightStyle, eBorderStyle leftStyle, FOColour topColor, FOColour bottomColor, FOColour rightColor, FOColour leftColor, DocumentUserAgent ua)
		{
			
			// begin with all the potential objects to be filled
			PointPath borderPath = null;
			
			
			int borderWidthDoubled = 0;
			
			XY bottomRightInner = new XY(corners.inner.right, corners.inner.bottom);
			XY bottomLeftInner = new XY(corners.inner.left, corners.inner.bottom);
			
			// check for mitred corners for solid rectangles, which need to be treated specially
			// for scaling because they are too thin when projected parallel to primary axis.
			if (bottomColor != null)
			{
				if (bottomColor.Equals(rightColor))
				{
					bottomRightInner.x = corners.outer.right;
				}
				if (bottomColor.Equals(leftColor))
				{
					bottomLeftInner.x = corners.outer.left;
				}
			}
			
			FOColour borderColorLighter = bottomColor;
			FOColour borderColorDarker = bottomColor;
			// have to keep both darker and lighter available
			//   because 3d objects have both darker and lighter edges
			switch (bottomStyle)
			{
				
				case eBorderStyle.OUTSET:  // outsets look like the are in relief
					borderColorDarker = borderColorLighter = bottomColor.darker();
					break;
				
				case eBorderStyle.INSET:  // insets are in a receded plane and should be darker
					borderColorDarker = borderColorLighter = bottomColor.lighter();
					break;
				
				case eBorderStyle.GROOVE: 
					borderColorDarker = bottomColor.darker();
					borderColorLighter = bottomColor.lighter();
					break;
				
				case eBorderStyle.RIDGE: 
					borderColorDarker = bottomColor.lighter();
					borderColorLighter = bottomColor.darker();
					break;
				}
			
			switch (bottomStyle)
			{
				
				// when we need an extra inner (darker) rectangle for 3D borders
				case eBorderStyle.INSET:  // insets are in a receded plane and should be darker
				case eBorderStyle.GROOVE: // groove needs three swatches to give gap-in-middle
				case eBorderStyle.OUTSET: // outsets look like the are in relief
				case eBorderStyle.RIDGE:  // ridge is groove with colors reversed
				case eBorderStyle.SOLID: 
					
					borderPath = startNewPath(prior);
					borderPath.setFillColor(borderColorLighter);
					borderPath.moveTo(corners.outer.left, corners.outer.bottom).lineTo(corners.outer.right, corners.outer.bottom);
					borderPath.lineTo(bottomRightInner);
					borderPath.lineTo(bottomLeftInner);
					borderPath.closeSubPath().fill();
					if (bottomStyle == eBorderStyle.RIDGE || bottomStyle == eBorderStyle.GROOVE)
					{
						borderPath = startNewPath(prior + 1); // so scaling doesn't remove it
						borderPath.setFillColor(borderColorDarker);
						XY middleLeft = new XY();
						middleLeft.x = corners.outer.left + this.leftWidth / 2;
						middleLeft.y = corners.outer.bottom + this.bottomWidth / 2;
						XY middleRight = new XY();
						middleRight.x = corners.outer.right - this.rightWidth / 2;
						middleRight.y = corners.outer.bottom + this.bottomWidth / 2;
						borderPath.moveTo(middleLeft).lineTo(middleRight);
						borderPath.lineTo(corners.inner.right, corners.inner.bottom).lineTo(corners.inner.left, corners.inner.bottom);
						borderPath.closeSubPath().fill();
					}
					break;
				
				case eBorderStyle.DOUBLE:  // that needs only two
					borderWidthDoubled = (int) (bottomWidth * ua.DoubleBorderProportion);
					
					// calculate and paint just bottom
					borderPath = startNewPath(prior);
					borderPath.setStrokingColor(bottomColor).setWidth(borderWidthDoubled).moveTo(corners.outer.left, corners.outer.bottom + borderWidthDoubled / 2);
					borderPath.lineTo(corners.outer.right, corners.outer.bottom + borderWidthDoubled / 2);
					borderPath.stroke().moveTo(corners.inner.left, corners.inner.bottom - borderWidthDoubled / 2);
					borderPath.lineTo(corners.inner.right, corners.inner.bottom - borderWidthDoubled / 2);
					borderPath.stroke();
					break;
				
				case eBorderStyle.DOTTED: 
				case eBorderStyle.DASHED:  // single center line (using lots of dashes)
					if (eBorderStyle.DASHED == bottomStyle)
					{
						borderPath = startNewPath(prior);
						borderPath.setDashed();
					}
					else
					{
						borderPath = startNewPath(prior);
						borderPath.setDotted();
					}
					
					XY startBottom = new XY();
					startBottom.x = corners.outer.left;
					startBottom.y = corners.outer.bottom + this.bottomWidth / 2;
					XY endBottom = new XY();
					endBottom.x = corners.outer.right;
					endBottom.y = startBottom.y;
					borderPath.moveTo(startBottom).lineTo(endBottom).setStrokingColor(bottomColor).setWidth(this.bottomWidth).stroke();
					break;
				
				case eBorderStyle.NONE:  // for do-nothing do nothing
				case eBorderStyle.HIDDEN:  // for do-nothing space is left
				default:
					break;
				}
		}
		
		void  drawBorderRight(RenderingContext rc, Corners corners, int prior, eBorderStyle topStyle, eBorderStyle bottomStyle, eBorderStyle rightStyle, eBorderStyle leftStyle, FOColour topColor, FOColour bottomColor, FOColour rightColor, FOColour leftColor, DocumentUserAgent ua)
		{
			
			// begin with all the potential objects to be filled
			PointPath borderPath = null;
			
			int borderWidthDoubled = 0;
			
			// For the vertical sides the two points are the inner top and inner bottom corners,
			// whatever their names say.
			XY bottomLeftInner = new XY(corners.inner.right, corners.inner.top);
			XY bottomRightInner = new XY(corners.inner.right, corners.inner.bottom);
			
			// check for mitred corners for solid rectangles, which need to be treated specially
			// for scaling because they are too thin when projected parallel to primary axis.
			if (rightColor != null)
			{
				if (rightColor.Equals(topColor))
				{
					// Matching colours extend the vertical swatch to the outer top and bottom, the
					// same overlap rule the horizontal sides use along x.
					bottomLeftInner.y = corners.outer.top;
				}
				if (rightColor.Equals(bottomColor))
				{
					bottomRightInner.y = corners.outer.bottom;
				}
			}
			
			FOColour borderColorLighter = rightColor;
			FOColour borderColorDarker = rightColor;
			// have to keep both darker and lighter available
			//   because 3d objects have both darker and lighter edges
			switch (rightStyle)
			{
				
				case eBorderStyle.OUTSET:  // outsets look like the are in relief
					borderColorDarker = borderColorLighter = rightColor.darker();
					break;
				
				case eBorderStyle.INSET:  // insets are in a receded plane and should be darker
					borderColorDarker = borderColorLighter = rightColor.lighter();
					break;
				
				case eBorderStyle.GROOVE: 
					borderColorDarker = rightColor.darker();
					borderColorLighter = rightColor.lighter();
					break;
				
				case eBorderStyle.RIDGE: 
					borderColorDarker = rightColor.lighter();
					borderColorLighter = rightColor.darker();
					break;
				}
			
			switch (rightStyle)
			{
				
				// when we need an extra inner (darker) rectangle for 3D borders
				case eBorderStyle.INSET:  // insets are in a receded plane and should be darker
				case eBorderStyle.GROOVE: // groove needs three swatches to give gap-in-middle
				case eBorderStyle.OUTSET: // outsets look like the are in relief
				case eBorderStyle.RIDGE:  // ridge is groove with colors reversed
				case eBorderStyle.SOLID: 
					
					borderPath = startNewPath(prior);
					borderPath.setFillColor(borderColorLighter);
					borderPath.moveTo(bottomLeftInner).lineTo(corners.outer.right, corners.outer.top);
					borderPath.lineTo(corners.outer.right, corners.outer.bottom);
					borderPath.lineTo(bottomRightInner);
					borderPath.closeSubPath().fill();
					if (rightStyle == eBorderStyle.RIDGE || rightStyle == eBorderStyle.GROOVE)
					{
						borderPath = startNewPath(prior + 1); // so scaling doesn't remove it
						XY middleTop = new XY();
						middleTop.x = corners.outer.right - this.rightWidth / 2;
						middleTop.y = corners.outer.top - this.topWidth / 2;
						XY middleBottom = new XY();
						middleBottom.x = corners.outer.right - this.rightWidth / 2;
						middleBottom.y = corners.outer.bottom + this.bottomWidth / 2;
						borderPath.setFillColor(borderColorDarker);
						borderPath.moveTo(corners.inner.right, corners.inner.top).lineTo(middleTop.x, middleTop.y);
						borderPath.lineTo(middleBottom);
						borderPath.lineTo(corners.inner.right, corners.inner.bottom);
						borderPath.closeSubPath().fill();
					}
					break;
				
				case eBorderStyle.DOUBLE:  // that needs only two
					borderWidthDoubled = (int) (this.rightWidth * ua.DoubleBorderProportion);
					
					// calculate and paint just right
					borderPath = startNewPath(prior);
					borderPath.setStrokingColor(rightColor).setWidth(borderWidthDoubled).moveTo(corners.inner.right + borderWidthDoubled / 2, corners.inner.top);
					borderPath.lineTo(corners.inner.right + borderWidthDoubled / 2, corners.inner.bottom);
					borderPath.stroke().moveTo(corners.outer.right - borderWidthDoubled / 2, corners.outer.top);
					borderPath.lineTo(corners.outer.right - borderWidthDoubled / 2, corners.outer.bottom);
					borderPath.stroke();
					break;
				
				case eBorderStyle.DOTTED: 
				case eBorderStyle.DASHED:  // single center line (using lots of dashes)
					borderPath = startNewPath(prior);
					if (eBorderStyle.DASHED == rightStyle)
					{
						borderPath.setDashed();
					}
					else
					{
						borderPath.setDotted();
					}
					
					XY startRight = new XY();
					// The dash line is centred in the border, half a width in from the outer right
					// edge.
					startRight.x = corners.outer.right - this.rightWidth / 2;
					startRight.y = corners.outer.top;
					XY endRight = new XY();
					endRight.x = startRight.x;
					endRight.y = corners.outer.bottom;
					borderPath.moveTo(startRight).lineTo(endRight).setStrokingColor(rightColor).setWidth(this.rightWidth).stroke();
					break;
				
				case eBorderStyle.NONE:  // for do-nothing do nothing
				case eBorderStyle.HIDDEN:  // for do-nothing space is left
				default:
					break;
				}
		}
		
		void  drawBorderLeft(RenderingContext rc, Corners corners, int prior, eBorderStyle topStyle, eBorderStyle bottomStyle, eBorderStyle rightStyle, eBorderStyle leftStyle, FOColour topColor, FOColour bottomColor, FOColour rightColor, FOColour leftColor, DocumentUserAgent ua)
		{
			
			// begin with all the potential objects to be filled
			PointPath borderPath = null;
			
			int borderWidthDoubled = 0;
			
			XY bottomLeftInner = new XY(corners.inner.left, corners.inner.top);
			XY bottomRightInner = new XY(corners.inner.left, corners.inner.bottom);
			
			// check for mitred corners for solid rectangles, which need to be treated specially
			// for scaling because they are too thin when projected parallel to primary axis.
			if (leftColor != null)
			{
				if (leftColor.Equals(topColor))
				{
					bottomLeftInner.y = corners.outer.top;
				}
				if (leftColor.Equals(bottomColor))
				{
					bottomRightInner.y = corners.outer.bottom;
				}
			}
			
			FOColour borderColorLighter = leftColor;
			FOColour borderColorDarker = leftColor;
			// have to keep both darker and lighter available
			//   because 3d objects have both darker and lighter edges
			switch (leftStyle)
			{
				
				case eBorderStyle.OUTSET:  // outsets look like the are in relief
					borderColorDarker = borderColorLighter = leftColor.lighter();
					break;
				
				case eBorderStyle.INSET:  // insets are in a receded plane and should be darker
					borderColorDarker = borderColorLighter = leftColor.darker();
					break;
				
				case eBorderStyle.GROOVE: 
					borderColorDarker = leftColor.lighter();
					borderColorLighter = leftColor.darker();
					break;
				
				case eBorderStyle.RIDGE: 
					borderColorDarker = leftColor.darker();
					borderColorLighter = leftColor.lighter();
					break;
				}
			
			switch (leftStyle)
			{
				
				// when we need an extra inner (darker) rectangle for 3D borders
				case eBorderStyle.INSET:  // insets are in a receded plane and should be darker
				case eBorderStyle.GROOVE: // groove needs three swatches to give gap-in-middle
				case eBorderStyle.OUTSET: // outsets look like the are in relief
				case eBorderStyle.RIDGE:  // ridge is groove with colors reversed
				case eBorderStyle.SOLID: 
					
					borderPath = startNewPath(prior);
					borderPath.setFillColor(borderColorLighter);
					borderPath.moveTo(bottomLeftInner).lineTo(corners.outer.left, corners.outer.top);
					borderPath.lineTo(corners.outer.left, corners.outer.bottom);
					borderPath.lineTo(bottomRightInner);
					borderPath.closeSubPath().fill();
					if (leftStyle == eBorderStyle.RIDGE || leftStyle == eBorderStyle.GROOVE)
					{
						borderPath = startNewPath(prior + 1); // so scaling doesn't remove it
						borderPath.setFillColor(borderColorDarker);
						XY middleTop = new XY();
						middleTop.x = corners.outer.left + this.leftWidth / 2;
						middleTop.y = corners.outer.top - this.topWidth / 2;
						XY middleBottom = new XY();
						middleBottom.x = corners.outer.left + this.leftWidth / 2;
						middleBottom.y = corners.outer.bottom + this.bottomWidth / 2;
						borderPath.moveTo(corners.inner.left, corners.inner.top).lineTo(middleTop.x, middleTop.y);
						borderPath.lineTo(middleBottom);
						borderPath.lineTo(corners.inner.left, corners.inner.bottom);
						borderPath.closeSubPath().fill();
					}
					break;
				
				case eBorderStyle.DOUBLE:  // that needs only two
					borderWidthDoubled = (int) (this.leftWidth * ua.DoubleBorderProportion);
					
					// calculate and paint just left
					borderPath = startNewPath(prior);
					borderPath.setStrokingColor(leftColor).setWidth(borderWidthDoubled).moveTo(corners.inner.left - borderWidthDoubled / 2, corners.inner.top);
					borderPath.lineTo(corners.inner.left - borderWidthDoubled / 2, corners.inner.bottom);
					borderPath.stroke().moveTo(corners.outer.left + borderWidthDoubled / 2, corners.outer.top);
					borderPath.lineTo(corners.outer.left + borderWidthDoubled / 2, corners.outer.bottom);
					borderPath.stroke();
					break;
				
				case eBorderStyle.DOTTED: 
				case eBorderStyle.DASHED:  // single center line (using lots of dashes)
					borderPath = startNewPath(prior);
					if (eBorderStyle.DASHED == leftStyle)
					{
						borderPath.setDashed();
					}
					else
					{
						borderPath.setDotted();
					}
					
					XY start = new XY();
					start.x = corners.outer.left + this.leftWidth / 2;
					start.y = corners.outer.top;
					XY end = new XY();
					end.x = start.x;
					end.y = corners.outer.bottom;
					borderPath.moveTo(start).lineTo(end).setStrokingColor(leftColor).setWidth(this.leftWidth).stroke();
					break;
				
				case eBorderStyle.NONE:  // for do-nothing do nothing
				case eBorderStyle.HIDDEN:  // for do-nothing space is left
				default:
					break;
				}
		}
	}
}
