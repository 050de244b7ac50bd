namespace ibex4.logical
{
using ibex4.color;
using ibex4.interfaces;
using ibex4.renderer;
using ibex4.destinations.pdf.writers;

/**
	FilledRectangle: A rectangle of any size that can have any color or graphical fill. This is a rendering
	primitive, which the rendering model uses to render things such as backgrounds, boxes, and borders.

	NOTE: This rectangle will have its top left corner drawn at the point.x, point.y that you call it
	with. You need to know both the top left and bottom right corners of the rectangle in order to
	create it properly.

	@see ObjectWithAttributes
	@see GraphicObject
*/

class FilledRectangle : GraphicObjectWithAttributes
{
	/// <summary>
	/// Only the size and colour are set here, with the width from the x difference and the height
	/// from the top y minus the bottom y, in upward coordinates. For example, (0, 100) and (50, 20)
	/// give 50 by 80.
	/// </summary>
	public FilledRectangle(RenderingContext rc, XY top_left, XY bottom_right, FOColour color) : base(rc) 
	{
		allocation_inline_progression_dimension = bottom_right.ax - top_left.ax;
        allocation_block_progression_dimension = top_left.ay - bottom_right.ay;

		background_color = color;
	}

    public override IPDFWriter getWriter()
    {
        return new PDFFilledRectangleWriter();
    }
}
}
