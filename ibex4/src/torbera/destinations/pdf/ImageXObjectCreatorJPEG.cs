using torbera.constants;
using torbera.destinations.pdf.primitives;
using torbera.logging;
using xslfo.renderer;
using xslfo.stylish;

namespace torbera.destinations.pdf
{
    class ImageXObjectCreatorJPEG : ImageXObjectCreator
	{
        public PDFDictionaryWithStream create(torbera.logical.LogicalImageJPEG image)
        {
            ImageXObject ioj = new ImageXObject(0);
            this.addBasicElements(ioj, image);
            

            // add in stuff specifically from jpegs
            Name colorspaceToUse = null;
            // /Colorspace must be /DeviceCMYK to correctly
            // interpret Adobe APP14 info.
            switch (image.getColorSpace())
            {
                case eColorSpace.DEVICEGRAY:
                    colorspaceToUse = Names.DEVICEGRAY;
                    break;
                case eColorSpace.DEVICERGB:
                    colorspaceToUse = Names.DEVICERGB;
                    break;
                case eColorSpace.DEVICECMYK:
                    colorspaceToUse = Names.DEVICECMYK;
                    break;
                default:
                    colorspaceToUse = Names.DEVICERGB;
                    break;
            }
                        
            // CMYK images get an inverted Decode array: each of the four components is mapped from
            // 1 to 0.
            if (image.getColorSpace() == eColorSpace.DEVICECMYK)
            {
                int[] decodeArray = new int[8] { 1, 0, 1, 0, 1, 0, 1, 0 };
                PrimitiveArrayOfInts paoi = new PrimitiveArrayOfInts(decodeArray);
                ioj.addEntry(Names.DECODE, paoi);
            }

            image.getMapSize();
                        
            ImageColorSpace xo_paletteStream = new ImageColorSpace();
            byte[] xo_data = image.getColorData();
            if (xo_data != null)
            {
                xo_paletteStream.append(image.getColorData());
            }
            // Palette images use the colour space picked above and carry the palette stream as an
            // extra object. Otherwise the image uses that colour space if it has colour and gray if it has none.
            if (image.getPaletteUsed())
            {
                ioj.addEntry(Names.COLORSPACE, colorspaceToUse);
                ioj.addAdditionalObject(xo_paletteStream);
            }
            else if (image.getColorUsed())
            {
                ioj.addEntry(Names.COLORSPACE, colorspaceToUse);
            }
            else if (!image.getPaletteUsed() && !image.getColorUsed())
            {
                ioj.addEntry(Names.COLORSPACE, Names.DEVICEGRAY);
            }
            return ioj;
        }
	}
}
