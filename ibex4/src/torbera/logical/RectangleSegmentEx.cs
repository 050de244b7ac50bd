/*
 * A rectangle graphic that holds a width, a height and a line width, placed by an offset from its
 * area's position.
 */
using System;
using xslfo.logical;
using xslfo.renderer;

namespace torbera.logical
{
	class RectangleSegmentEx : GraphicObjectWithAttributes
	{
		private int lineWidth;

		public RectangleSegmentEx(RenderingContext rc, int x, int y, int widthMps, int heightMps, int lineWidthMps)
			: base(rc)
		{
			area_inlineProgressionDimension = widthMps;
			area_blockProgressionDimension = heightMps;
			lineWidth = lineWidthMps;
			_offsetX = x;
			_offsetY = y;
		}

		public override int recalculateBlockProgressionDimension(){
			// Height becomes the absolute value of the larger of the y offset and the current
			// height; with offset 50 and height 30 it becomes 50.
			area_blockProgressionDimension = Math.Abs(Math.Max(_offsetY, area_blockProgressionDimension));
			return area_blockProgressionDimension;
		}

		public override void positionObjectsOnPage(LogicalPage page)
		{
			area_x += _offsetX;
			area_y -= _offsetY;
		}

		public int getLineWidth()
		{
			return lineWidth;
		}
	}
}
