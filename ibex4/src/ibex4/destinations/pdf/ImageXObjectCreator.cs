/*
 * Base for the per-format image creators. addBasicElements copies from a LogicalImage into a
 * BitmapImageXObject: Type, Subtype, size, bit depth, filter, masks, data and colour flags.
 * writeSMask builds a separate soft-mask object, links it by indirect reference and attaches it so
 * it is rendered with the image. Colour-key and alpha masks both write the Mask key. Both are
 * applied only when the image has 8 bits per component.
 */
using System;
using ibex4.renderer;
using ibex4.logical;
using ibex4.destinations.pdf.primitives;
using ibex4.constants;
using ibex4.exceptions;
using ibex4.logging;
using ibex4.imageloaders;
using ibex4.destinations.pdf;


namespace ibex4.destinations.pdf {
    internal abstract class ImageXObjectCreator {
        /// <summary>
        /// Positions of each channel's bounds in the six-value RGB colour-key array, paired min
        /// then max per channel, as a PDF Mask array lists them.
        /// </summary>
        private const int RED_MIN = 0;
        private const int RED_MAX = 1;
        private const int GREEN_MIN = 2;
        private const int GREEN_MAX = 3;
        private const int BLUE_MIN = 4;
        private const int BLUE_MAX = 5;

        /// <summary>
        /// Positions in the eight-value CMYK colour-key array, using the same min-then-max pairing.
        /// </summary>
        private const int C_MIN = 0;
        private const int C_MAX = 1;
        private const int M_MIN = 2;
        private const int M_MAX = 3;
        private const int Y_MIN = 4;
        private const int Y_MAX = 5;
        private const int K_MIN = 6;
        private const int K_MAX = 7;

        #region  COMPONENT MASKS
        /// <summary>
        /// Adds nothing unless the image has a colour mask. At any depth other than 8 it logs a
        /// warning and returns. A max below its min is raised to the min on the mask object before
        /// copying: redMin 200 and redMax 150 give the pair 200, 200.
        /// </summary>
        private void addColorMask(BitmapImageXObject xo, LogicalImage image, int bitsPer) {
            if (image.hasColorMask()) {
                ImageMask mask = image.getColorMask();
                if (bitsPer != 8) {
                    Logger.getLogger().warning("image does not have 8 bits per pixel, cannot use mask");
                    return;
                }
                // A mask that is neither RGB nor CMYK adds no entry.
                if (mask is ImageMaskRGB) {
                    #region RGB COMPONENT MASK
                    ImageMaskRGB rgb_a = (ImageMaskRGB)mask;
                    int[] maskIntsRGB = new int[6];
                    if (rgb_a.redMax < rgb_a.redMin)
                        rgb_a.redMax = rgb_a.redMin;
                    maskIntsRGB[RED_MIN] = rgb_a.redMin;
                    maskIntsRGB[RED_MAX] = rgb_a.redMax;

                    if (rgb_a.greenMax < rgb_a.greenMin)
                        rgb_a.greenMax = rgb_a.greenMin;
                    maskIntsRGB[GREEN_MIN] = rgb_a.greenMin;
                    maskIntsRGB[GREEN_MAX] = rgb_a.greenMax;


                    if (rgb_a.blueMax < rgb_a.blueMin)
                        rgb_a.blueMax = rgb_a.blueMin;
                    maskIntsRGB[BLUE_MIN] = rgb_a.blueMin;
                    maskIntsRGB[BLUE_MAX] = rgb_a.blueMax;


                    PrimitiveArrayOfInts paoMaskRGB = new PrimitiveArrayOfInts(maskIntsRGB);
                    xo.addEntry(Names.MASK, paoMaskRGB);
                    #endregion
                } else if (mask is ImageMaskCMYK) {
                    #region CMYK COMPONENT MASK
                    ImageMaskCMYK cmyk_a = (ImageMaskCMYK)mask;
                    int[] maskIntsCmyk = new int[8];

                    // Math.Max applies the same clamp as the RGB branch: c_min 10 and c_max 5 give
                    // 10, 10.
                    cmyk_a.c_max = Math.Max(cmyk_a.c_max, cmyk_a.c_min);
                    cmyk_a.m_max = Math.Max(cmyk_a.m_max, cmyk_a.m_min);
                    cmyk_a.y_max = Math.Max(cmyk_a.y_max, cmyk_a.y_min);
                    cmyk_a.k_max = Math.Max(cmyk_a.k_max, cmyk_a.k_min);
                    maskIntsCmyk[C_MIN] = cmyk_a.c_min;
                    maskIntsCmyk[C_MAX] = cmyk_a.c_max;
                    maskIntsCmyk[M_MIN] = cmyk_a.m_min;
                    maskIntsCmyk[M_MAX] = cmyk_a.m_max;
                    maskIntsCmyk[Y_MIN] = cmyk_a.y_min;
                    maskIntsCmyk[Y_MAX] = cmyk_a.y_max;
                    maskIntsCmyk[K_MIN] = cmyk_a.k_min;	
                    maskIntsCmyk[K_MAX] = cmyk_a.k_max;
                    PrimitiveArrayOfInts paoMaskCMYK = new PrimitiveArrayOfInts(maskIntsCmyk);
                    xo.addEntry(Names.MASK, paoMaskCMYK);
                    #endregion
                }
            }
        }
        #endregion

        /// <summary>
        /// Writes a two-value Mask array of min then max, such as 0, 10. The bit depth rule is the
        /// same as for colour masks. This runs after addColorMask and uses the same Mask key.
        /// </summary>
        private void addAlphaMask(BitmapImageXObject xo, LogicalImage image, int bitsPer) {
            if (image.getHasAlphaMask()) {
                AlphaMask mask = image.getAlphaMask();
                if (bitsPer != 8) {
                    Logger.getLogger().warning("image does not have 8 bits per pixel, cannot use mask");
                    return;
                }
                int[] maskInts = new int[2];
                maskInts[0] = mask.min;
                maskInts[1] = mask.max;
                PrimitiveArrayOfInts paoMask = new PrimitiveArrayOfInts(maskInts);
                xo.addEntry(Names.MASK, paoMask);
            }
        }

        protected void addBasicElements(RenderingContext rc, BitmapImageXObject xo, LogicalImage image) {
            xo.addEntry(Names.TYPE, Names.NAME_XOBJECT);
            xo.addEntry(Names.SUBTYPE, Names.NAME_IMAGE);

            // Interpolate is requested only when the image asks for it and the output is neither
            // PDF/A nor PDF/X.
            if (image.getInterpolate() && !rc.getCreatingPDFAFile() && !rc.getCreatingPDFXFile()) {
                xo.addEntry(Names.INTERPOLATE, PrimitiveBoolean.True);
            }
            // Read once and passed to both mask methods, which skip the mask unless this value is
            // 8.
            int bitsPer = image.getBitsPerComponent();

            addColorMask(xo, image, bitsPer);
            addAlphaMask(xo, image, bitsPer);			

            xo.addEntry(Names.NAME_WIDTH, new PrimitiveInteger(image.getWidthPixels()));
            xo.addEntry(Names.NAME_HEIGHT, new PrimitiveInteger(image.getHeightPixels()));
            xo.addEntry(Names.NAME_BITSPERCOMPONENT, new PrimitiveInteger(bitsPer));

            // DCTDecode marks JPEG-compressed bytes and FlateDecode marks zlib-compressed bytes.
            // NONE, or any unlisted value, leaves out the Filter entry, so the bytes are read as
            // raw samples.
            eImageFilter imageFilter = image.getFilter();
            switch (imageFilter) {
                case eImageFilter.DCTDECODE:
                    xo.addEntry(Names.FILTER, Names.DCTDECODE);
                    break;
                case eImageFilter.FLATEDECODE:
                    xo.addEntry(Names.FILTER, Names.FLATEDECODE);
                    break;
                case eImageFilter.NONE:
                    break;
            }
            // The image's byte array is handed over. BitmapImageXObject clears its reference after
            // writing.
            xo.setData(image.getData());

            xo.setIsColor(image.getIsColor());
            xo.setIsGrayScale(image.getIsGrayScale());
            xo.setIsIndexed(image.getIsIndexed());
        }

        /// <summary>
        /// No SMask entry is added when the image has no soft mask or the creator returns null. The
        /// mask object is numbered here so the IndirectReference carries a real number. Attaching
        /// it makes getRenderedObjects output it ahead of the image.
        /// </summary>
        protected void writeSMask(RenderingContext rc, LogicalImage image, BitmapImageXObject xo) {
            LogicalImageSMask sMask = image.getSMask();

            if (sMask != null) {
                ImageXObjectCreator_SMask creator2 = new ImageXObjectCreator_SMask();
                PDFDictionaryWithStream smask = creator2.create(rc, sMask);
                if (smask != null) {
                    smask.setNumberIfZero(rc.getObjectNumberer());
                    xo.addEntry(Names.SMASK, new IndirectReference(smask));
                    xo.addAdditionalObject(smask);
                }
            }
        }
    }
}
