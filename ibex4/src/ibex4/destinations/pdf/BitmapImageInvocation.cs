/*
 * Writes a bitmap image, held inside a transparency group, into PDF content through the text
 * state, with an optional clipping area and the invocation's own transform.
 */
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.destinations.pdf
{
    internal class BitmapImageInvocation : AbstractImageInvocation
    {
	public BitmapImageInvocation(PDFTransparencyGroupXObject group)
	    : base(group)
	{
	}
	public BitmapImageXObject getImageXObject()
	{
	    // The cast assumes the group's dependent object is a BitmapImageXObject.
	    return (BitmapImageXObject)_group.getDependendentObject();
	}
	public override void writeAsPDF(RenderingContext rc, TextState pts)
	{
	    // A zero scaled size counts as unset; it is replaced with the group's own millipoint size.
	    if (_scaledHeight == 0)
	    {
		_scaledHeight = _group.getHeightMps();
	    }

	    if (_scaledWidth == 0)
	    {
		_scaledWidth = _group.getWidthMps();
	    }
	    pts.invokePossiblyClippedImage(rc, _group.getName(), getTransform(), _scaledWidth, _scaledHeight, _clippingArea);
	    return;
	}
    }
}
