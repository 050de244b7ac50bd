/*
 * Restores the graphics state saved by an earlier clipping push, which ends that clip.
 */
namespace ibex4.destinations.pdf
{
using ibex4.logical;
using ibex4.renderer;

class PDFClippingRectPop : GraphicObject
{
	public override void writeAsPDF(RenderingContext rc, TextState pts)
    {
        pts.popGraphicsState(rc);        
    }
}
}
