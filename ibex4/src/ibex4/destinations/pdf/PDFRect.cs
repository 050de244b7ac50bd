namespace ibex4.destinations.pdf
{
using ibex4.color;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils;

/**
	A PDF object for rendering a rectangular solid block.

	The rectangle is rendered (thusly filled in) by writeAsPDF.
	Since this is a GraphicObject, it actually has all those extra
	properties which suggest that it could be clipped, drawn half-way
	transparent, etc. -- apart from the transform, those attributes are
	ignored for this particular graphic object.

	@see GraphicObject
*/
class PDFRect : GraphicObject, IWriteable_NeedsPageState, IHasSubPriority
{
	/// <summary>
	/// A solid rectangle: the top-left corner plus a size in millipoints, filled with one colour.
	/// </summary>
	private int _x;							// left edge
	private int _y;							// top edge
	private int _width_mps;					// milipoints
	private int _height_mps;				// milipoints
	private FOColour _fill_color = null;

	public override void writeAsPDF(RenderingContext rc, TextState pts)
	{
		// The transform is bracketed by a push and a pop of the graphics state, so it does not
		// leak to later drawing.
		if (_transform != null)
		{
			pts.pushGraphicsState(rc);
			pts.translate(rc, _transform);
		}

		pts.graphicsFilledRectangle(rc, _x, _y, _width_mps, _height_mps, _fill_color);

		if (_transform != null)
		{
			pts.popGraphicsState(rc);
		}

		// The text state is reset whether or not a transform was applied.
		pts.reset(rc);
	}

	/**
		@return x coordinate of top-left corner
	*/
	public int getX()
	{
		return _x;
	}

	/**
		@return y coordinate of top-left corner
	*/
	public int getY()
	{
		return _y;
	}

	/**
		@return width (milipoints)
	*/
	public int getWidthMps()
	{
		return _width_mps;
	}

	/**
		@return height (milipoints)
	*/
	public int getHeightMps()
	{
		return _height_mps;
	}

	/**
		@return color to fill the rectangle with
	*/
	public FOColour getFillColor()
	{
		return _fill_color;
	}

	/**
		Constructor
		@param x left edge (assumes advancement rightwards)
		@param y top edge (assumes advancement downwards)
		@param width of the rectangle in milipoints
		@param height of the rectangle in milipoints
		@param fillColor rectangle's color
	*/
	public PDFRect(int x, int y, int width, int height, FOColour fillColor)
	{
		_x = x;
		_y = y;
		_width_mps = width;
		_height_mps = height;
		_fill_color = fillColor;
	}

	/// <summary>
	/// Sorts by y, negated so that larger y comes first when sorting ascending; getSubSubPriority
	/// breaks ties by x.
	/// </summary>
	public int getSubPriority()
	{
		return -_y;
	}

	public int getSubSubPriority()
	{
		return _x;
	}
}
}
