/*
 * Holds what is needed to place one image on a PDF page: the logical image, the resource name it
 * is invoked under, an optional transparency-group wrapper, stacking order, transform, clip
 * rectangle and scaled size. Callers set the transform, clip and size through the setters, and
 * each subclass's writeAsPDF then sends the invocation to the page's text state.
 */
using ibex4.destinations.pdf.primitives;
using ibex4.logical;
using ibex4.utils;
using ibex4.renderer;
using ibex4.imageloaders;
using ibex4.interfaces;
using ibex4.logging;
using ibex4.destinations.pdf.writers;

namespace ibex4.destinations.pdf
{
    /// <summary>
    /// This class is needed to avoid having circular dependencies like this with Page
    /// 
    /// PDFPage -> FORegion -> FOExternalGraphic -> Page
    /// 
    /// where the page is the logical backing when rendering onto print pages.
    /// </summary>
    internal abstract class AbstractImageInvocation : IWriteable_NeedsPageState
    {
        private bool _is_background_image;
        private int _z_index;
        
        private Transform _transform;
        protected PDFTransparencyGroupXObject _group;
        /// <summary>
        /// Resource name passed to the text state's invocation call; separate from getUniqueName,
        /// which is taken from the group.
        /// </summary>
        protected Name _image_name_pointer;
        protected LogicalImage _logical_image;
        protected ClipRect _clippingArea;
     
        /// <summary>
        /// Zero means no size has been set yet, and subclasses treat it that way when writing.
        /// </summary>
        protected int _scaled_width;
        protected int _scaled_height;
     
        public AbstractImageInvocation(LogicalImage image, Name image_name_pointer, PDFTransparencyGroupXObject group, int z_index, bool is_background_image)
        {
            _logical_image = image;
            _image_name_pointer = image_name_pointer;
            _group = group;
            _z_index = z_index;
            _is_background_image = is_background_image;
        }

        public bool getIsBackgroundImage()
        {
            return _is_background_image;
        }

        public int getZIndex()
        {
            return _z_index;
        }

        public void setScaledWidthAndHeight(int w, int h)
        {
            _scaled_width = w;
            _scaled_height = h;
        }

        /// <summary>
        /// Same as setScaledWidthAndHeight but for one dimension, and it returns this so the calls
        /// can be chained.
        /// </summary>
        public AbstractImageInvocation setScaledWidth(int width)
        {
            _scaled_width = width;
            return this;
        }

        public AbstractImageInvocation setScaledHeight(int height)
        {
            _scaled_height = height;
            return this;
        }

        public int getScaledHeight()
        {
            return _scaled_height;
        }

        public void setTransform(Transform transform)
        {
            _transform = transform;
        }

        public Transform getTransform()
        {
            return _transform;
        }

        public void setClippingArea(ClipRect p)
        {
            _clippingArea = p;
        }

        public PDFTransparencyGroupXObject getTransparencyGroupWrapper()
        {
            return _group;
        }

        /// <summary>
        /// Returns null when no transparency group wraps the image; it does not fall back to the
        /// image name pointer.
        /// </summary>
        public Name getUniqueName()
        {
            if (_group != null)
            {
                return _group.getName();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns null when no logical image was supplied, otherwise the XObject the logical image
        /// holds.
        /// </summary>
        public XObject getImageXObject()
        {
            if (_logical_image != null)
            {
                return _logical_image.getXObject();
            }
            else
            {
                return null;
            }
        }

        public LogicalImage getLogicalImage()
        {
            return _logical_image;
        }

        abstract public void writeAsPDF(RenderingContext rc, TextState pts);
    }
}
