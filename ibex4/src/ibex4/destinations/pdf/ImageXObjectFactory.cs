/*
 * Picks a creator for a LogicalImage by its runtime type and returns the XObject that creator
 * builds. A type not listed gives null.
 */
using ibex4.renderer;
using ibex4.logical;
using ibex4.destinations.pdf.primitives;
using ibex4.utils.helpers;
using ibex4.imageloaders;
using ibex4.logging;


namespace ibex4.destinations.pdf {
    internal class ImageXObjectFactory {
        /// <summary>
        /// Private constructor, so the class is used only through its static create.
        /// </summary>
        private ImageXObjectFactory()
        {
        }

        /// <summary>
        /// Tests run top to bottom and the first match wins. If a listed type derives from a type
        /// tested further down, it still reaches its own creator rather than the general one.
        /// </summary>
        public static XObject create(RenderingContext rc, LogicalImage image)
        {
            if (image is LogicalImageJPEG) {
                ImageXObjectCreatorJPEG creator = new ImageXObjectCreatorJPEG();
                return creator.create(rc, (LogicalImageJPEG)image);
            } else if (image is LogicalImagePNG_Format32bppArgb) {
                ImageXObjectCreatorPNG_Format32bppArgb_Creator jic_png32 = new ImageXObjectCreatorPNG_Format32bppArgb_Creator();
                return jic_png32.create(rc, (LogicalImagePNG_Format32bppArgb)image);
            } else if (image is LogicalImagePNG) {
                ImageXObjectCreatorPNG jic_png = new ImageXObjectCreatorPNG();
                return jic_png.create(rc, (LogicalImagePNG)image);
            } else if (image is LogicalImageGIF_8bpp_Indexed) {
                ImageXObjectCreatorGIF_8bpp_Indexed jic_gif8 = new ImageXObjectCreatorGIF_8bpp_Indexed();
                return jic_gif8.create(rc, (LogicalImageGIF)image);
            } else if (image is LogicalImageGIF) {
                ImageXObjectCreatorGIF jic_gif = new ImageXObjectCreatorGIF();
                return jic_gif.create(rc, (LogicalImageGIF)image);
            } else if (image is LogicalImageBMP) {
                ImageXObjectCreatorBMP jic_bmp = new ImageXObjectCreatorBMP();
                return jic_bmp.create(rc, (LogicalImageBMP)image);
            } else if (image is VectorImage) {
                ImageXObjectCreatorVector jic_vect = new ImageXObjectCreatorVector();
                return jic_vect.create(rc, (VectorImage)image);
            }
            // Unrecognised image types give null, so callers must handle a missing XObject.
            return null;
        }
    }
}
