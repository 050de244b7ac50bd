/*
 * Writes a raster image invocation, first filling any unset scaled dimension from the transparency
 * group's size.
 */
using ibex4.destinations.pdf;
using ibex4.logical;
using ibex4.destinations.pdf.primitives;
using ibex4.renderer;

namespace ibex4.destinations.pdf
{
    internal class BitmapInvocation : AbstractImageInvocation
    {
        public BitmapInvocation(LogicalImage image, Name image_name_pointer, PDFTransparencyGroupXObject group, int z_index, bool is_background_image)
            : base(image, image_name_pointer, group, z_index, is_background_image)
        {
        }

        public override void writeAsPDF(RenderingContext rc, TextState pts)
        {
            // A zero dimension means none was set, so the group's size is used and stored in the
            // field, and later calls keep that value.
            if (_scaled_height == 0)
            {
                _scaled_height = _group.getHeightMps();
            }
            if (_scaled_width == 0)
            {
                _scaled_width = _group.getWidthMps();
            }
            pts.invokePossiblyClippedImage(rc, _image_name_pointer, getTransform(), _scaled_width, _scaled_height, _clippingArea);
        }
    }
}
