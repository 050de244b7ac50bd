/*
 * Builds PDF image XObjects from loaded images, with one creator class per source format. Each
 * bitmap creator starts a BitmapImageXObject and lets the inherited addBasicElements fill the
 * common entries from the image. It then adds entries for its format: PNG decode parameters, a
 * colour space chosen from the image's palette and colour flags, or, for the GIF 8bpp and 32-bit
 * PNG paths, a soft mask through writeSMask. The SMask creator builds mask images as grey
 * XObjects. Vector images take a separate path and become a form XObject that carries their
 * drawing data, fonts and resources.
 */
namespace ibex4.destinations.pdf
{
    using ibex4.destinations.pdf.primitives;
    using ibex4.imageloaders;
    using ibex4.renderer;

    internal class ImageXObjectCreatorPNG : ImageXObjectCreator
    {
        public BitmapImageXObject create(RenderingContext rc, LogicalImagePNG image)
        {
            BitmapImageXObject oxo = new BitmapImageXObject(0);

            addBasicElements(rc, oxo, image);

            // DecodeParms
            PrimitiveDictionary decodeParms = new PrimitiveDictionary();
            // Predictor 15 tells the PDF reader that the compressed data uses PNG row filters,
            // where each row starts with its own filter-type byte. Columns and BitsPerComponent
            // must match the stored pixel rows, or the reader cannot undo the filtering.
            decodeParms.addEntry(Names.PREDICTOR, new PrimitiveInteger(15));
            decodeParms.addEntry(Names.COLUMNS, new PrimitiveInteger(image.getWidth()));
            decodeParms.addEntry(Names.NAME_BITSPERCOMPONENT, new PrimitiveInteger(image.getBitsPerComponent()));
            // Colors is the number of samples per pixel that the predictor works on: 3 for RGB
            // true colour, and 1 for palette indices or greyscale.
            if (image.getColorUsed() && !image.getPaletteUsed())
            {
                // true color
                decodeParms.addEntry(Names.COLORS, new PrimitiveInteger(3));
            }
            else
            {
                // palette
                decodeParms.addEntry(Names.COLORS, new PrimitiveInteger(1));
            }
            oxo.addEntry(Names.DECODEPARMS, decodeParms);

            PrimitiveArrayExpandable paletteArray = new PrimitiveArrayExpandable();
            // [ /Indexed /DeviceRGB 223 4 0 R ]
            paletteArray.add(Names.INDEXED);
            paletteArray.add(Names.DEVICERGB);
            // This is the highest palette index. PLTE holds 3 bytes per entry, so a 768-byte
            // segment gives 256 entries and a value of 255.
            paletteArray.add(new PrimitiveInteger(image.getPLTESegmentLength() / 3 - 1));
            ImageColorSpace ic_space = new ImageColorSpace();
            paletteArray.add(new IndirectReference(ic_space));
            // The palette bytes go into a separate stream that the array references indirectly.
            // That stream is attached to the XObject only in the palette branch below.
            byte[] palette = image.getColorData();
            if (palette != null)
            {
                ic_space.append(image.getColorData());
            }

            // The branches are tested in order, so a palette takes precedence over the colour
            // flag. Colour without a palette uses the rendering context's default ICC colour
            // space. An image with neither flag set is written as DeviceGray.
            if (image.getPaletteUsed())
            {
                oxo.addEntry(Names.COLORSPACE, paletteArray);
                oxo.addAdditionalObject(ic_space);
            }
            else if (image.getColorUsed())
            {
                oxo.setColorSpaceToICCDefaultColorSpace(rc);
            }
            else if (!image.getPaletteUsed() && !image.getColorUsed())
            {
                oxo.addEntry(Names.COLORSPACE, Names.DEVICEGRAY);
            }

            return oxo;
        }
    }

    internal class ImageXObjectCreatorGIF : ImageXObjectCreator
    {
        public BitmapImageXObject create(RenderingContext rc, LogicalImageGIF image)
        {
            BitmapImageXObject oxo = new BitmapImageXObject(0);

            addBasicElements(rc, oxo, image);

            PrimitiveArrayExpandable paletteArray = new PrimitiveArrayExpandable();

            paletteArray.add(Names.DEVICERGB);

            int imageMapLength = image.getMapSize();

            ImageColorSpace ic_space = new ImageColorSpace();

            bool usedIndexColorSpace = false;

            if (usedIndexColorSpace)
            {
                //
                // [ /Indexed /DeviceRGB 223 4 0 R ]
                //
                paletteArray.add(Names.INDEXED);
                paletteArray.add(new PrimitiveInteger(imageMapLength - 1));
                paletteArray.add(new IndirectReference(ic_space));
            }

            byte[] palette = image.getColorData();

            if (palette != null)
            {
                ic_space.append(palette);
            }
            // When a palette is used, ColorSpace receives the array as built above, and the colour
            // data stream is attached with the image. Otherwise the colour/grey choice is the same
            // as for PNG.
            if (image.getPaletteUsed())
            {
                oxo.addEntry(Names.COLORSPACE, paletteArray);
                oxo.addAdditionalObject(ic_space);
            }
            else if (image.getColorUsed())
            {
                oxo.setColorSpaceToICCDefaultColorSpace(rc);
            }
            else if (!image.getPaletteUsed() && !image.getColorUsed())
            {
                oxo.addEntry(Names.COLORSPACE, Names.DEVICEGRAY);
            }

            return oxo;
        }
    }


    internal class ImageXObjectCreatorBMP : ImageXObjectCreator
    {
        //
        //          ONLY FOR  1bpp !!!!!!   and  24bpp
        //


        public BitmapImageXObject create(RenderingContext rc, LogicalImageBMP image)
        {
            BitmapImageXObject oxo = new BitmapImageXObject(0);

            addBasicElements(rc, oxo, image);

            PrimitiveArrayExpandable paletteArray = new PrimitiveArrayExpandable();

            // When a palette is used, the ColorSpace array names DeviceGray for 1-bit images and
            // DeviceRGB for every other depth.
            if (image.getBitsPerComponent() == 1)
            {
                paletteArray.add(Names.DEVICEGRAY);
            }
            else
            {
                paletteArray.add(Names.DEVICERGB);
            }

            image.getMapSize();

            ImageColorSpace ic_space = new ImageColorSpace();

            byte[] palette = image.getColorData();

            if (palette != null)
            {
                ic_space.append(image.getColorData());
            }
            if (image.getPaletteUsed())
            {
                oxo.addEntry(Names.COLORSPACE, paletteArray);
                oxo.addAdditionalObject(ic_space);
            }
            else if (image.getColorUsed())
            {
                oxo.setColorSpaceToICCDefaultColorSpace(rc);
            }
            else if (!image.getPaletteUsed() && !image.getColorUsed())
            {
                oxo.addEntry(Names.COLORSPACE, Names.DEVICEGRAY);
            }

            return oxo;
        }
    }


    internal class ImageXObjectCreatorVector : ImageXObjectCreator
    {
        /// <summary>
        /// Returns a form XObject rather than a bitmap. The used fonts are set on the form before
        /// the serialized vector content is appended.
        /// </summary>
        public XObject create(RenderingContext rc, VectorImage image)
        {
            VectorImageFormXObject oxo = new VectorImageFormXObject();
            oxo.setUsedFonts(image.getUsedFonts());

            oxo.append(image.getVectorData());

            // now this is kind of nasty - because we serialized the form before any of the surrounding stuff
            // so that it would know the font usage, resources are wrong by default.
            oxo.setResourceUsage(image.getResources());

            return oxo;
        }
    }


    internal class ImageXObjectCreatorGIF_8bpp_Indexed : ImageXObjectCreator
    {
        public BitmapImageXObject create(RenderingContext rc, LogicalImageGIF image)
        {
            BitmapImageXObject oxo = new BitmapImageXObject(0);

            addBasicElements(rc, oxo, image);

            // The image is marked as not indexed and given the default ICC colour space, so no
            // palette array is built. The inherited writeSMask is called last, with the same image
            // and XObject.
            oxo.setIsIndexed(false);

            oxo.setColorSpaceToICCDefaultColorSpace(rc);
            writeSMask(rc, image, oxo);

            return oxo;
        }
    }

    internal class ImageXObjectCreatorPNG_Format32bppArgb_Creator : ImageXObjectCreator
    {
        public BitmapImageXObject create(RenderingContext rc, LogicalImagePNG_Format32bppArgb image)
        {
            BitmapImageXObject oxo = new BitmapImageXObject(0);

            addBasicElements(rc, oxo, image);

            // DecodeParms
            PrimitiveDictionary decodeParms = new PrimitiveDictionary();
            // These are the same decode parameters as in the plain PNG creator. The colour space
            // is always the default ICC one, and writeSMask is called at the end instead of
            // building a palette array.
            decodeParms.addEntry(Names.PREDICTOR, new PrimitiveInteger(15));
            decodeParms.addEntry(Names.COLUMNS, new PrimitiveInteger(image.getWidth()));
            decodeParms.addEntry(Names.NAME_BITSPERCOMPONENT, new PrimitiveInteger(image.getBitsPerComponent()));
            if (image.getColorUsed() && !image.getPaletteUsed())
            {
                // true color
                decodeParms.addEntry(Names.COLORS, new PrimitiveInteger(3));
            }
            else
            {
                // palette
                decodeParms.addEntry(Names.COLORS, new PrimitiveInteger(1));
            }
            oxo.addEntry(Names.DECODEPARMS, decodeParms);

            oxo.setColorSpaceToICCDefaultColorSpace(rc);
            writeSMask(rc, image, oxo);

            return oxo;
        }
    }

    internal class ImageXObjectCreator_SMask : ImageXObjectCreator
    {
        public BitmapImageXObject create(RenderingContext rc, LogicalImageSMask image)
        {
            BitmapImageXObject oxo = new BitmapImageXObject(0);
            // Interpolation is turned off on the mask image before addBasicElements is called with
            // it. The mask always gets the single-channel DeviceGray colour space.
            image.setInterpolate(false);
            addBasicElements(rc, oxo, image);

            oxo.addEntry(Names.COLORSPACE, Names.DEVICEGRAY);

            return oxo;
        }
    }

}
