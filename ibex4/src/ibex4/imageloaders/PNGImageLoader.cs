/*
 * Turns PNG bytes into a PDF-ready logical image. It walks the chunks to fill in size, bit depth,
 * palette and the still-compressed IDAT data, then returns that as a FlateDecode image, or
 * re-encodes the picture as JPEG through GDI+ and the JPEG loader. Palette images whose decoded
 * form has alpha get an alpha mask and are not converted. A failed conversion is logged and falls
 * back to the PNG data.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO; // for MemoryStream

using ibex4.constants;
using ibex4.logging;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.imageloaders
{
    class PNGImageLoader : PNGImageLoaderBase
    {

        public PNGImageLoader(byte[] memory, string fileName)
        : base(memory, fileName)
        {
            _image = new LogicalImagePNG();
        }


        /// <summary>loads from raw data that contains a png image </summary>
        public static bool supports(byte[] start)
        {
            // Only the leading signature bytes are compared, so this says nothing about whether
            // the rest of the file is valid.
            return partialMatch(PNG, start);
        }

        public override List<LogicalImage> Load(RenderingContext rc, ObjectWithAttributes containing_fo, bool convertPNGToJPEG, int selectedPage)
        {
            _offset = PNG.Length; // skip over the header signature to given file 
            // The chunk walk must run first, because every getter used below reads values it
            // stored on _image.
            iterateOverSegments();
            // Pixel size is paired with the dpi from pHYs; both dpi fields stay 0 when no pHYs
            // chunk in metres was found.
            _image.setHeightPixels(_image.getHeight(), _dpiYaxis);
            _image.setWidthPixels(_image.getWidth(), _dpiXaxis);
            _image.setBitsPerSample(_image.getBitsPerComponent());

            // The concatenated IDAT payloads are still zlib data, which is why the filter is
            // FlateDecode and nothing is decompressed here.
            _image.setData(_idat_segments_in_stream.ToArray());
            // defaults to FLATEDECODE from constructor
            _image.setFilter(eImageFilter.FLATEDECODE);

            // Decodes the whole file through GDI+ just to learn its pixel format; the answer is
            // used only for palette images.
            bool usePaletteAlphaBits = getPaletteHasAlphaBits();
            if (_image.getPaletteUsed())
            {
                if (usePaletteAlphaBits)
                {
                    AlphaMask mask = new AlphaMask();
                    if (_paletteIndicesWhichAreTransparent != null)
                    {
                        // Only the first zero-alpha palette index becomes the mask, as a one-value
                        // range with min equal to max; with no such index the mask keeps the range
                        // new AlphaMask gives it.
                        int alphaMaskIdx = (int)_paletteIndicesWhichAreTransparent[0];
                        mask.min = alphaMaskIdx;
                        mask.max = alphaMaskIdx;
                    }
                    _image.setAlphaMask(mask);
                    // Overrides the caller's request so the mask's transparency is kept.
                    convertPNGToJPEG = false; // we don't support transparency in jpeg
                }
            }

            if (convertPNGToJPEG)
            {
                LogicalImage convertedPNG=null;
                try
                {
                    convertedPNG = convertPNG_to_JPEG(rc, containing_fo);
                }
                catch (System.Exception ex)
                {
                    // fail to decode is not fatal because we will just use the png we already have
                    Logger.getLogger().warning("Failed to convert image", ex);
                    
                }
               // A null result, from an exception or a non-bitmap image, falls through to the PNG
               // path below.
               if (convertedPNG != null)
               {
                   List<LogicalImage> lst = new List<LogicalImage>();
                   lst.Add(convertedPNG);
                   return lst;
               }
            }

            // The colour type flags choose the colour space: palette means indexed colour, the
            // colour bit alone means RGB, and neither means grayscale.
            if (_image.getPaletteUsed())
            {
                _image.setIsColor(true);
                _image.setIsIndexed(true);
            }
            else if (_image.getColorUsed())
            {
                _image.setIsColor(true);
            }
            else if (!_image.getPaletteUsed() && !_image.getColorUsed())
            {
                _image.setIsGrayScale(true);
            }
             List<LogicalImage> re = new List<LogicalImage>();
             re.Add(_image);
             return re;
        }

        private bool getPaletteHasAlphaBits()
        {
            bool pallette_has_alpha=false;
            // Any decoding failure yields false.
            try{
                MemoryStream mstream = new MemoryStream(_data, 0, _data.Length);
                Image img = System.Drawing.Image.FromStream(mstream, true);
                PixelFormat foundType = img.PixelFormat;
                img.Dispose();
                if (foundType == PixelFormat.Format32bppArgb)
                {
                   pallette_has_alpha = true;
                }
           } 
           catch (System.Exception )
           {
            // ignore any errors
           }
           return pallette_has_alpha;
        }


        /// <summary> converts the png to a jpeg, first making the pixels opaque when alpha bits are to be stripped </summary>
        private LogicalImage convertPNG_to_JPEG(RenderingContext rc, ObjectWithAttributes containing_fo)
        {
            MemoryStream mstream = new MemoryStream(_data, 0, _data.Length);
            Image img = System.Drawing.Image.FromStream(mstream, true);
            // Keeps the first decoded image so the finally block disposes it even after img points
            // at the opaque copy.
            Image decodedImg = img;
            Bitmap bitmapNonAlpha = null;
            try
            {
            PixelFormat foundType = img.PixelFormat;
            // Returning null still runs the finally block, and Load then keeps the PNG.
            if (!(img is System.Drawing.Bitmap)) { return null; }
            Bitmap bitmap = img as Bitmap;

            // we must remove the alpha first by making a copy of the image and setting all
            // pixels to be opaque
            if (foundType == PixelFormat.Format32bppArgb && rc.Settings.PNGStripAlphaBits)
            {
                // The copy has no alpha channel, so only red, green and blue survive the pixel
                // copy.
                bitmapNonAlpha = new Bitmap(bitmap.Width, bitmap.Height, PixelFormat.Format24bppRgb);
                int height = bitmapNonAlpha.Height;
                int width = bitmapNonAlpha.Width;

                for (int h = 0; h < height; h++)
                    for (int w = 0; w < width; w++)
                    {
                        Color oldColor = bitmap.GetPixel(w, h);
                        Color newColor = oldColor;
                        bitmapNonAlpha.SetPixel(w, h, newColor);
                    }
                bitmap = bitmapNonAlpha;
                img = bitmapNonAlpha;
                foundType = img.PixelFormat;
            }
            
            EncoderParameters encoderParameters = new EncoderParameters();
            encoderParameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 75L);
            ImageCodecInfo info = getEncoderInfo("image/jpeg");
            _data = null;
            MemoryStream ms = new MemoryStream();
            bitmap.Save(ms, info, encoderParameters);
            // _data now holds the JPEG bytes in place of the PNG source.
            _data = ms.ToArray(); 
            }
            finally
            {
                if (bitmapNonAlpha != null) bitmapNonAlpha.Dispose();
                decodedImg.Dispose();
            }

            // basically tell the JPEG Loader to load a huge array of bytes
            JPEGImageLoader jloader = new JPEGImageLoader(_data, "");
            LogicalImage image = null;
            // Only the first image from the JPEG loader is returned, or null if it yields none.
            List<LogicalImage> jimages = jloader.Load(rc, containing_fo, rc.Settings.ConvertPNGToJPEG, 0);
            if (jimages != null && jimages.Count>0)
            {
                image = jimages[0];
            }
            return image;
        }

    }
}
