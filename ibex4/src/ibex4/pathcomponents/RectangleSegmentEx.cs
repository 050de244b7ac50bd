/*
 * A rectangle graphic whose size, line width and offsets are fixed when it is constructed. During
 * layout its block_p_d is recalculated, and its position is shifted by the stored offsets.
 */
using System;
using ibex4.constants;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils;
using ibex4.interfaces;
using ibex4.visitors;
using System.Xml.XPath;
using ibex4.exceptions;
using ibex4.collections;
namespace ibex4.pathcomponents
{
	//--------------------------------------------------------------------
	// Class RectangleSegmentEx
	//--------------------------------------------------------------------
	class RectangleSegmentEx : GraphicObjectWithAttributes
	{
		private int lineWidth;

		//--------------------------------------------------------------------

		public RectangleSegmentEx(RenderingContext rc,
											int ax,
											int ay,
											int widthMps,
											int heightMps,
											int lineWidthMps)
											:base(rc)
		{
			this.inline_progression_dimension = widthMps;
			this.block_p_d = heightMps;
			this.lineWidth = lineWidthMps;
			this._offsetX = ax;
			this._offsetY = ay;
		}

		//--------------------------------------------------------------------

		public override void recalcOwnBPDAfterLockCheck(RenderingContext rc)
		{
			// Height becomes the larger of the y offset and the current height, made non-negative.
			// For example, offsetY 500 with block_p_d 200 gives 500, and offsetY -300 gives 200.
			this.block_p_d = System.Math.Abs(System.Math.Max(this._offsetY, this.block_p_d));
			
		}

		//--------------------------------------------------------------------

		public override void positionObjectsOnPage(LogicalPage page)
		{
			// Each call moves the rectangle again, right by _offsetX and down by _offsetY (y
			// decreases), so calling it twice doubles the shift.
			this.x += _offsetX;
			this.y -= _offsetY;
		}

		//--------------------------------------------------------------------

		public int getLineWidth()
		{
			return this.lineWidth;
		}

	}
}
