/*
 * Wraps a vector image as a PDF form XObject, copying its used fonts, raw vector data and resource
 * usage onto the new object.
 */
using torbera.logical;
using xslfo.renderer;

namespace torbera.destinations.pdf {
    internal class ImageXObjectCreatorVector : ImageXObjectCreator {
        public PDFDictionaryWithStream create(RenderingContext rc, VectorImage image) {
            VectorImageFormXObject imgXObject = new VectorImageFormXObject();
            imgXObject.setUsedFonts(image.getUsedFonts());
            imgXObject.append(image.getVectorData());
            imgXObject.setResourceUsage(image.getResources());
            return imgXObject;
        }
    }

}
