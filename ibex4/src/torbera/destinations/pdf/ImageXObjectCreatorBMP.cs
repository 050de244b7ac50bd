/*
 * Builds a PDF image XObject for a BMP logical image: the basic image entries go in first, then
 * one ColorSpace entry chosen from the palette and color flags. With a palette, ColorSpace gets an
 * array naming DeviceGray or DeviceRGB, and the color data rides along as an additional object.
 * Without one, the plain DeviceRGB or DeviceGray name is written.
 */
using torbera.destinations.pdf.primitives;
using torbera.logical;

namespace torbera.destinations.pdf {
    internal class ImageXObjectCreatorBMP : ImageXObjectCreator {
        public PDFDictionaryWithStream create(LogicalImageBMP image) {
            ImageXObject imgXObject = new ImageXObject(0);
            addBasicElements(imgXObject, image);

            // ---
            // write out the color-space for this image, utilizing the PrimitiveArray
            // class for easy dictionary construction
            PrimitiveArrayExpandable rgbTag = new PrimitiveArrayExpandable();
            // This array reaches the dictionary only in the palette branch; 1 bit per component
            // selects DeviceGray, any other depth DeviceRGB.
            if (image.getBitsPerComponent() == 1) {
                rgbTag.add(Names.DEVICEGRAY);
            }
            else {
                rgbTag.add(Names.DEVICERGB);
            }

            image.getMapSize(); // object count
            ImageColorSpace imgCS = new ImageColorSpace();

            byte[] colorData = image.getColorData();
            // Color data is appended only when present; imgCS is created either way.
            if (colorData != null) {
                // Load color data for images with color
                imgCS.append(image.getColorData());
            }
            // A palette takes priority over the color flag, and the last condition always holds
            // when reached, so exactly one ColorSpace entry is added.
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
