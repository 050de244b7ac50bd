/*
 * Chooses a format-specific creator for a logical image by checking its runtime type in a fixed
 * order, and returns the XObject it builds. Only the vector creator also receives the rendering
 * context. Any other image type yields null, so callers must handle a missing result.
 */
using torbera.destinations.pdf.primitives;
using torbera.tokens;
using xslfo.renderer;
using xslfo.stylish.values;
using torbera.destinations.pdf.functions;
using torbera.constants;
using xslfo.datatypes;
using torbera.destinations.pdf.fonts.special;
using torbera.logging;
using xslfo.stylish;
using torbera.antlr;

namespace torbera.destinations.pdf
{
    class ImageXObjectFactory
    {
        /// <summary>
        /// The private constructor leaves the static create as the only entry point.
        /// </summary>
        private ImageXObjectFactory()
		{
		}

		public static PDFDictionaryWithStream create(RenderingContext rc, torbera.logical.LogicalImage image)
		{
            if (image is torbera.logical.LogicalImageJPEG)
            {
                return new ImageXObjectCreatorJPEG().create((torbera.logical.LogicalImageJPEG)image);
            }
            else if (image is torbera.logical.LogicalImagePNG)
            {
                return new ImageXObjectCreatorPNG().create((torbera.logical.LogicalImagePNG)image);
            }
            else if (image is torbera.logical.LogicalImageGIF)
            {
                return new ImageXObjectCreatorGIF().create((torbera.logical.LogicalImageGIF)image);
            }
            else if (image is torbera.logical.LogicalImageBMP)
            {
                return new ImageXObjectCreatorBMP().create((torbera.logical.LogicalImageBMP)image);
            }
            else if (image is torbera.logical.VectorImage)
            {
                return new ImageXObjectCreatorVector().create(rc, (torbera.logical.VectorImage)image);
            }
            return null;
        }
    }
}
