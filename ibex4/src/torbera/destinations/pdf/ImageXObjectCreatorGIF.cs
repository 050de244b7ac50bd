/*
 * Builds a PDF image XObject for a GIF logical image: the basic image entries go in first, then a
 * ColorSpace entry. With a palette, that entry is an array naming DeviceRGB and the color data is
 * attached as an additional object. Otherwise the DeviceRGB or DeviceGray name is used.
 */
using torbera.destinations.pdf.primitives;
using torbera.logical;

namespace torbera.destinations.pdf {
    internal class ImageXObjectCreatorGIF : ImageXObjectCreator {
        public PDFDictionaryWithStream create(LogicalImageGIF image) {
            ImageXObject imgXObject = new ImageXObject(0);
            addBasicElements(imgXObject, image);

            // ---
            // write out the color-space for this image, utilizing the PrimitiveArray
            // class for easy dictionary construction
            PrimitiveDictionary rgbMap = new PrimitiveDictionary();
            PrimitiveArrayExpandable rgbTag = new PrimitiveArrayExpandable();
            // Unlike the BMP creator, the palette array always names DeviceRGB, whatever the bit
            // depth.
            rgbTag.add(Names.DEVICERGB);
            image.getMapSize(); // object count
            ImageColorSpace imgCS = new ImageColorSpace();

            byte[] colorData = image.getColorData();
            if (colorData != null) {
                // Load color data for images with color
                imgCS.append(image.getColorData());
            }
            // A palette wins over the color flag; the grayscale test always holds when reached, so
            // one ColorSpace entry is always written.
            if (image.getPaletteUsed()) {
                imgXObject.addEntry(Names.COLORSPACE, rgbTag);
                imgXObject.addAdditionalObject(imgCS);
            }
            // RGB
            else if (image.getColorUsed()) {
                imgXObject.addEntry(Names.COLORSPACE, Names.DEVICERGB);
            }
            // Grayscale
            else if (!image.getPaletteUsed() && !image.getColorUsed()) {
                imgXObject.addEntry(Names.COLORSPACE, Names.DEVICEGRAY);
            }

            return imgXObject;
        }
    }

}
