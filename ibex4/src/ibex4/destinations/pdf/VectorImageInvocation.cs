/*
 * Writes a vector image invocation whose drawn size comes from raw-to-scaled ratios rather than
 * from the scaled width and height fields.
 */
using ibex4.destinations.pdf;
using ibex4.logical;
using ibex4.imageloaders;
using ibex4.destinations.pdf.primitives;
using ibex4.renderer;

namespace ibex4.destinations.pdf
{
    internal class VectorImageInvocation : AbstractImageInvocation
    {
        /// <summary>
        /// Both ratios start at 1.0, which gives a size of 1000 in each dimension when the image is
        /// written.
        /// </summary>
        private float _raw_to_scaled_ratio_width = 1.0f;
        private float _raw_to_scaled_ratio_height = 1.0f;

        public VectorImageInvocation(VectorImage image, Name image_name_ptr, 
                                     PDFTransparencyGroupXObject group, 
                                     int z_index, bool is_background_image)
            : base(image, image_name_ptr, group, z_index, is_background_image)
        {
        }

        /// <summary>
        /// Sets both ratios at once; the two setters below set one ratio each and return this so
        /// the calls can be chained.
        /// </summary>
        public void setRawToScaledRatios(float w, float h)
        {
            _raw_to_scaled_ratio_width = w;
            _raw_to_scaled_ratio_height = h;
        }

        public VectorImageInvocation setRawToScaledRatioWidth(float ratio_width)
        {
            _raw_to_scaled_ratio_width = ratio_width;
            return this;
        }

        public VectorImageInvocation setRawToScaledRatioHeight(float ratio_height)
        {
            _raw_to_scaled_ratio_height = ratio_height;
            return this;
        }

        public override void writeAsPDF(RenderingContext rc, TextState pts)
        {
            // An unset height is taken from the group's height, or set to 1000 when there is no
            // group.
            if (_scaled_height == 0)
            {
                if (_group == null)
                {
                    _scaled_height = 1000;
                }
                else
                {
                    _scaled_height = _group.getHeightMps();
                }
            }
            // When a group exists, an unset width is taken from the group's width.
            if (_scaled_width == 0)
            {
                if (_group == null)
                {
                    _scaled_height = 1000;
                }
                else
                {
                    _scaled_width = _group.getWidthMps();
                }
            }

            // The size passed is each ratio times 1000, truncated toward zero: a width ratio of
            // 0.5 gives 500 and 0.3333 gives 333.
            pts.invokePossiblyClippedImage(rc, _image_name_pointer,
                                           getTransform(),
                                           (int)(_raw_to_scaled_ratio_width * 1000),
                                           (int)(_raw_to_scaled_ratio_height * 1000), _clippingArea);
        }
    }
}
