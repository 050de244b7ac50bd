using ibex4.renderer;
using ibex4.logical;
using ibex4.destinations.pdf.primitives;
using ibex4.constants;
using ibex4.exceptions;
using ibex4.logging;
using ibex4.imageloaders;
using ibex4.destinations.pdf;

namespace ibex4.destinations.pdf {
    /// <summary>
    /// Builds a PDF image object from JPEG data, which is passed through with the DCT filter.
    /// </summary>
    internal class ImageXObjectCreatorJPEG : ImageXObjectCreator {
        public BitmapImageXObject create(RenderingContext rc, LogicalImageJPEG image) {
            BitmapImageXObject xo = new BitmapImageXObject(0);

            this.addBasicElements(rc, xo, image);

            Name cspace = null;
            switch (image.getColorSpace()) {
                case eColorSpace.DEVICEGRAY:
                    cspace = Names.DEVICEGRAY;
                    break;
                case eColorSpace.DEVICERGB:
                    cspace = Names.DEVICERGB;
                    break;
                case eColorSpace.DEVICECMYK:
                    cspace = Names.DEVICECMYK;
                    break;
                // Colour spaces other than gray, RGB and CMYK fall back to RGB.
                default:
                    cspace = Names.DEVICERGB;
                    break;
            }

            if (image.getColorSpace() == eColorSpace.DEVICECMYK) {
                // CMYK JPEG data is stored with inverted values, so each component is decoded from
                // 1 to 0.
                int[] decodeValues = new int[8] { 1, 0, 1, 0, 1, 0, 1, 0 };
                PrimitiveArrayOfInts pao = new PrimitiveArrayOfInts(decodeValues);
                xo.addEntry(Names.DECODE, pao);
            }

            int map_size = image.getMapSize();

            // ICC Profile ColorSpace if it has one
            ImageColorSpace imageColorSpace = new ImageColorSpace();
            // An embedded ICC profile, when present, is appended to a separate colour space
            // object.
            byte[] colorData = image.getColorData();
            if (colorData != null)
                imageColorSpace.append(image.getColorData());

            // When a palette is used the device colour space is named and the ICC object is
            // attached; with colour but no palette the document's default ICC colour space is
            // used, except for CMYK data, which names the device colour space; otherwise the
            // image is gray.
            if (image.getPaletteUsed()) {
                xo.addEntry(Names.COLORSPACE, cspace);
                xo.addAdditionalObject(imageColorSpace);
            } else if (image.getColorUsed()) {
                if (image.getColorSpace() == eColorSpace.DEVICECMYK)
                    xo.addEntry(Names.COLORSPACE, cspace);
                else
                    xo.setColorSpaceToICCDefaultColorSpace(rc);
            } else if (!image.getPaletteUsed() && !image.getColorUsed()) {
                xo.addEntry(Names.COLORSPACE, Names.DEVICEGRAY);
            }

            return xo;
        }
    }
}
