/*
 * Builds a PNG image XObject. On top of the shared entries it adds decode parameters for PNG row
 * prediction. It also adds a colour space: an indexed RGB palette, DeviceRGB, or DeviceGray. When
 * a palette is used, its bytes go into a separate stream object. That stream is attached to the
 * image, so it is numbered and written alongside it.
 */
using torbera.constants;
using torbera.destinations.pdf.primitives;
using torbera.logging;
using xslfo.renderer;
using xslfo.stylish;

namespace torbera.destinations.pdf
{
    class ImageXObjectCreatorPNG : ImageXObjectCreator
	{
		public PDFDictionaryWithStream create(torbera.logical.LogicalImagePNG image) 
		{
            ImageXObject ioj = new ImageXObject(0);
            this.addBasicElements(ioj, image);

            PrimitiveDictionary decodeDictionary = new PrimitiveDictionary();
            // Predictor values of 10 and above select PNG per-row predictors, and 15 lets each row
            // carry its own predictor type.
            decodeDictionary.addEntry(Names.PREDICTOR, new PrimitiveInteger(15));
            decodeDictionary.addEntry(Names.COLUMNS, new PrimitiveInteger(image.getWidth()));
            decodeDictionary.addEntry(Names.NAME_BITSPERCOMPONENT, new PrimitiveInteger(image.getBitsPerComponent()));
            // Three components are used for palette-free colour; palette indices and gray both use
            // one component.
            if (image.getColorUsed() && !image.getPaletteUsed())
            {
                decodeDictionary.addEntry(Names.COLORS, new PrimitiveInteger(3));
            }            
            else            
            {
                decodeDictionary.addEntry(Names.COLORS, new PrimitiveInteger(1));
            }
            ioj.addEntry(Names.DECODEPARMS, decodeDictionary);

            PrimitiveArrayExpandable futureColorSpacePrim = new PrimitiveArrayExpandable();
            futureColorSpacePrim.add(Names.INDEXED);
            futureColorSpacePrim.add(Names.DEVICERGB);
            // The upper index is the palette entry count minus one, so a 768-byte PLTE gives 256
            // entries and 255.
            futureColorSpacePrim.add(new PrimitiveInteger((image.getPLTESegmentLength() / 3) - 1));

            ImageColorSpace xo_paletteStream = new ImageColorSpace();
            futureColorSpacePrim.add(new IndirectReference(xo_paletteStream));            

            byte[] xo_data = image.getColorData();
            if (xo_data != null)
            {
                xo_paletteStream.append(image.getColorData());
            }

            // The indexed array is always built, but it is attached only here, together with the
            // palette stream that its reference points to.
            if (image.getPaletteUsed())
            {
                ioj.addEntry(Names.COLORSPACE, futureColorSpacePrim);
                ioj.addAdditionalObject(xo_paletteStream);
            }
            else if (image.getColorUsed())
            {
                ioj.addEntry(Names.COLORSPACE, Names.DEVICERGB);
            }
            else if (!image.getPaletteUsed() && !image.getColorUsed())
            {
                ioj.addEntry(Names.COLORSPACE, Names.DEVICEGRAY);
            }
            return ioj;
		}
	}
}
