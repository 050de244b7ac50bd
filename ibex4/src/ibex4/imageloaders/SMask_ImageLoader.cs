/*
 * Builds a PDF soft-mask image from one alpha byte per pixel. It takes pixel size, dpi and bit
 * depth from the parent image and Flate-compresses the bytes.
 */
using System.Collections.Generic;

using ibex4.constants;
using ibex4.destinations.pdf;
using ibex4.logical;
using ibex4.renderer;


namespace ibex4.imageloaders
{


    class SMask_ImageLoader:BaseImageLoader
    {
        LogicalImageSMask _image;
        LogicalImage _parent_image;
        int _parent_dpi_y_axis;
        int _parent_dpi_x_axis;

        /// <summary>
        /// No source bytes go to the base; the alpha bytes arrive separately, and the name is the
        /// parent's with a suffix added.
        /// </summary>
        public SMask_ImageLoader(LogicalImage parent_image, string fileName, int parent_dps_x, int parent_dps_y, byte[] raw_alpha_bytes)
            : base(null, fileName + "shadow")
        {
            _parent_image = parent_image;
            _parent_dpi_x_axis = parent_dps_x;
            _parent_dpi_y_axis = parent_dps_y;
            _raw_alpha_bytes = raw_alpha_bytes;
        }

        public override List<LogicalImage> Load(RenderingContext rc, ObjectWithAttributes containing_fo, bool convertPNGToJPEG, int selectedPage)
        {
            // Returns null rather than an empty list when there is no alpha data, so callers must
            // check for it.
            if (_raw_alpha_bytes == null)
            {
                return null;
            }
            // dont make a new smask image unless we have to
            _image = new LogicalImageSMask();

            // Matching the parent's pixel size lets the mask line up with it pixel for pixel.
            _image.setHeightPixels(_parent_image.getHeightPixels(), _parent_dpi_y_axis);
            _image.setWidthPixels(_parent_image.getWidthPixels(), _parent_dpi_x_axis);
            _image.setBitsPerSample(_parent_image.getBitsPerComponent());

            _image.setData(Flate.compress(_raw_alpha_bytes));
            // defaults to FLATEDECODE from constructor
            _image.setFilter(eImageFilter.FLATEDECODE);
            _image.setIsColor(false);
            List<LogicalImage> op = new List<LogicalImage>();
            op.Add(_image);
            return op;
        }
    }
}
