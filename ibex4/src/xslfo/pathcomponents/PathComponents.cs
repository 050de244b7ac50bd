/*
 * Small command objects, each of which performs one path or graphics-state step on the rendering
 * context when execute is called, mostly by delegating to TextState. A sequence of them can push
 * state, set colour, width or dash, build a path from moves, lines and rectangles, then stroke,
 * fill or clip it. RectangleSegmentEx is separate: a graphic object that records a rectangle's
 * size and offset and shifts itself by that offset when positioned on a page.
 */
using System;
using xslfo.color;
using xslfo.datatypes;
using torbera.datatypes;
using torbera.destinations.pdf;
using xslfo.renderer;

namespace xslfo.pathcomponents
{
	abstract class PathComponent
	{
		public abstract void execute(RenderingContext rc, TextState ts);
	}

	class SetStrokingColor : PathComponent
	{
		FOColour _color;
		public SetStrokingColor(FOColour color)
		{
			_color = color;
		}

		public override void execute(RenderingContext rc, TextState ts)
		{
			ts.setStrokingColor(rc, _color);
		}
	}

	class SetFillColor : PathComponent
	{
		private FOColour _color;
		public SetFillColor(FOColour color)
		{
			_color = color;
		}
		public FOColour getColor()
		{
			return _color;
		}
		public override void execute(RenderingContext rc, TextState ts)
		{
			ts.setNonStrokingColor(rc, _color);
		}
	}

	class SetWidth : PathComponent
	{
		private int _width;

		public SetWidth(int width)
		{
			_width = width;
		}
		public override void execute(RenderingContext rc, TextState ts)
		{
			ts.setStrokeWidth(rc, _width);
		}
	}

	class Dashed : PathComponent
	{
		public override void execute(RenderingContext rc, TextState ts)
		{
			// Writes the PDF dash operator directly: the single-element array [3] with phase 0
			// gives dashes and gaps that are both 3 units long, starting with a dash.
			rc.write("[3] 0 d");
		}
	}

	class Dotted : PathComponent
	{
		public override void execute(RenderingContext rc, TextState ts)
		{
			// The array [1] with phase 1 gives 1-unit dashes and gaps, starting one unit into the
			// pattern, so the line begins on a gap.
			rc.write("[1] 1 d");
		}
	}

	class Rect : PathComponent
	{ 
		public int _top;
		public int _left;
		public int _width;
		public int _height;
		public Rect(int top, int left, int width, int height)
		{
			_top = top;
			_left = left;
			_width = width;
			_height = height;
		}

		public override void execute(RenderingContext rc, TextState ts)
		{
			// The arguments are passed as left then top, the reverse of the constructor's order,
			// and the height is negated so the rectangle extends downward from _top.
			ts.rect(rc, _left, _top, _width, -_height);
		}
	}
	class MoveTo : PathComponent
	{
		private int _x;
		private int _y;
		public MoveTo(int x, int y)
		{
			_x = x; _y = y;
		}

		public override void execute(RenderingContext rc, TextState ts)
		{
			ts.moveTo(rc, _x, _y);
		}
	}

	class Clip : PathComponent
	{
		public override void execute(RenderingContext rc, TextState ts)
		{
			// This also leaves the stroke width at zero in the text state for any component that
			// runs afterwards.
			ts.setStrokeWidth(rc, 0);
			ts.clip(rc);
		}
	}
	class Push : PathComponent
	{
		public override void execute(RenderingContext rc, TextState ts)
		{
			ts.pushGraphicsState(rc);
		}
	}
	class LineTo : PathComponent
	{
		private int _x;
		private int _y;
		public LineTo(int x, int y)
		{
			_x = x; _y = y;
		}
		public int getX()
		{
			return _x;
		}
		public int getY()
		{
			return _y;
		}
		public override void execute(RenderingContext rc, TextState ts)
		{
			ts.lineTo(rc, _x, _y);
		}
	}
	class CloseSubPath : PathComponent
	{
		public override void execute(RenderingContext rc, TextState ts)
		{
			ts.closePath(rc);
		}
	}
	class Stroke : PathComponent
	{
		public override void execute(RenderingContext rc, TextState ts)
		{
			ts.stroke(rc);
		}
	}
	class Fill : PathComponent
	{
		public override void execute(RenderingContext rc, TextState ts)
		{
			ts.fill(rc);
		}
	}
	class FillUsingEvenOddRule : PathComponent
	{
		public override void execute(RenderingContext rc, TextState ts)
		{
			ts.fillUsingEvenOddRule(rc);
		}
	}
	/// <summary>
	/// Its execute does nothing, so it can fill a slot in a sequence where no graphics-state push
	/// is wanted.
	/// </summary>
	class NoPush : PathComponent
	{
		public override void execute(RenderingContext rc, TextState ts)
		{
		}
	}

	class RectangleSegmentEx : xslfo.logical.GraphicObjectWithAttributes
	{
		private int lineWidth;

		/// <summary>
		/// x and y are not applied to the area here; they are kept as offsets for
		/// positionObjectsOnPage.
		/// </summary>
		public RectangleSegmentEx(RenderingContext rc, int x, int y, int widthMps, int heightMps, int lineWidthMps) : base(rc)
		{
			area_inlineProgressionDimension = widthMps;
			area_blockProgressionDimension = heightMps;
			lineWidth = lineWidthMps;
			_offsetX = x;
			_offsetY = y;
		}

		public override void recalcOwnBPDAfterLockCheck(RenderingContext rc)
		{
			// The block dimension becomes the larger of the y offset and the height, made
			// non-negative: offset 200 with height 150 gives 200, and offset -300 with height 100
			// gives 100.
			area_blockProgressionDimension = Math.Abs(Math.Max(_offsetY, area_blockProgressionDimension));
		}

		public override void positionObjectsOnPage(xslfo.logical.LogicalPage page)
		{
			// The x offset is added and the y offset subtracted, so x 1000, y 5000 with offsets
			// 200 and 300 gives 1200 and 4700. Each call shifts the area again, so the offsets add
			// up if this runs more than once.
			area_x += _offsetX;
			area_y -= _offsetY;
		}

		public int getLineWidth()
		{
			return lineWidth;
		}
	}
}
