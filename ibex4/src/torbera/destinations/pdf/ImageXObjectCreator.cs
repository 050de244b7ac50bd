/*
 * Provides the shared first step for every image creator. It writes the XObject type, subtype,
 * optional interpolation, an optional colour-key mask, the pixel size, the bits per component and
 * the compression filter into an ImageXObject. It then copies the image bytes and the colour flags
 * onto it. Format-specific subclasses add their colour space and decode entries afterwards.
 */
using torbera.constants;
using torbera.destinations.pdf.primitives;
using torbera.logging;
using xslfo.renderer;
using xslfo.stylish;

namespace torbera.destinations.pdf
{
	abstract class ImageXObjectCreator
	{
        /// <summary>
        /// These are indexes into the six-int mask array, which is ordered as red min and max, then
        /// green, then blue.
        /// </summary>
        private const int RED_MIN = 0;
        private const int RED_MAX = 1;
        private const int GREEN_MIN = 2;
        private const int GREEN_MAX = 3;
        private const int BLUE_MIN = 4;
        private const int BLUE_MAX = 5;
        protected void addBasicElements(ImageXObject xo, torbera.logical.LogicalImage image)
        {
            xo.addEntry(Names.TYPE, Names.NAME_XOBJECT);
            xo.addEntry(Names.SUBTYPE, Names.NAME_IMAGE);
            if (image.getInterpolate())
            {
                xo.addEntry(Names.INTERPOLATE, PrimitiveBoolean.True);
            }
            int bitsPerComponent = image.getBitsPerComponent();

            torbera.logical.ImageMaskRGB m;

            // The mask is written only for 8-bit components; any other depth logs a warning and
            // writes no Mask entry.
            if (image.hasMask())
            {
                m = image.getMask();
                if (bitsPerComponent != 8)
                {
                    Logger.getLogger().warning("image does not have 8 bits per pixel, cannot use mask");
                }
                else
                {
                    int[] actualMask = new int[6];
                    // A maximum below its minimum is raised to the minimum, so red 200..100
                    // becomes 200..200.
                    if (m.redMax < m.redMin)
                    {
                        m.redMax = m.redMin;
                    }
                    actualMask[ImageXObjectCreator.RED_MIN] = m.redMin;
                    actualMask[ImageXObjectCreator.RED_MAX] = m.redMax;

                    if (m.greenMax < m.greenMin)
                    {
                        m.greenMax = m.greenMin;
                    }
                    actualMask[ImageXObjectCreator.GREEN_MIN] = m.greenMin;
                    actualMask[ImageXObjectCreator.GREEN_MAX] = m.greenMax;

                    if (m.blueMax < m.blueMin)
                    {
                        m.blueMax = m.blueMin;
                    }
                    actualMask[ImageXObjectCreator.BLUE_MIN] = m.blueMin;
                    actualMask[ImageXObjectCreator.BLUE_MAX] = m.blueMax;
                    PrimitiveArrayOfInts p = new PrimitiveArrayOfInts(actualMask);
                    xo.addEntry(Names.MASK,p );
                }
            }
            xo.addEntry(Names.NAME_WIDTH, new PrimitiveInteger(image.getWidthPixels()));
            xo.addEntry(Names.NAME_HEIGHT, new PrimitiveInteger(image.getHeightPixels()));

            xo.addEntry(Names.NAME_BITSPERCOMPONENT, new PrimitiveInteger(bitsPerComponent));

            torbera.constants.eImageFilter filter = image.getFilter();
            // NONE, like any value not listed here, adds no Filter entry, so the stream is written
            // as given.
            switch (filter)
            {
                case torbera.constants.eImageFilter.DCTDECODE:
                    xo.addEntry(Names.FILTER, Names.DCTDECODE);
                    break;
                case torbera.constants.eImageFilter.FLATEDECODE:
                    xo.addEntry(Names.FILTER, Names.FLATEDECODE);
                    break;
                case torbera.constants.eImageFilter.NONE:
                    // use no applicable filter
                    break;
            }


            // The pixel bytes are copied here and the dictionary entries are written later by
            // writeAsPDF.
            xo.setData(image.getData());
            xo.setIsColor(image.isColor());
            xo.setIsGrayScale(image.isGrayScale());
            xo.setIsIndexed(image.isIndexed());
        }
	}
}
