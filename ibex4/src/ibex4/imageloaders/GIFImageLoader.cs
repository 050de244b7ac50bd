/*
 * Decodes a GIF through System.Drawing and flattens its pixels into an RGB byte buffer, which is
 * Flate-compressed when possible. It returns a single LogicalImageGIF carrying size, resolution,
 * palette, pixel format and a colour mode chosen from the image's flags.
 */
using ibex4.constants;
using ibex4.destinations.pdf;
using ibex4.logging;
using ibex4.logical;
using ibex4.renderer;
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

namespace ibex4.imageloaders
{
    internal class GIFImageLoader : BaseImageLoader
    {
        /// <summary>
        /// Signature byte prefixes used by supports; if either one matches the start of the data,
        /// this loader is chosen.
        /// </summary>
        private static readonly byte[] GIF87 = new byte[] { 71, 73, 70, 56, 55 };
        private static readonly byte[] GIF89a = new byte[] { 71, 73, 70, 56, 57, 97 };

        /// <summary>
        /// Returns true when partialMatch finds either signature at the start of the supplied
        /// bytes.
        /// </summary>
        public static bool supports(byte[] start)
        {
            return partialMatch(GIF87, start)
                || partialMatch(GIF89a, start);
        }

        private LogicalImageGIF _image = new LogicalImageGIF();
        private MemoryStream _idat = new MemoryStream();

        public GIFImageLoader(byte[] stream, string fileName)
            : base(stream, fileName)
        {
        }

        public override List<LogicalImage> Load(RenderingContext rc, ObjectWithAttributes containing_fo, bool convertPNGToJPEG, int selectedPage)
        {
            System.Drawing.Bitmap bmp = null;
            MemoryStream mem = new MemoryStream(_data, 0, _data.Length);
            Image i = Image.FromStream(mem);
            if (i is System.Drawing.Bitmap)
                bmp = (System.Drawing.Bitmap)i;
            _image.setHeightPixels(i.Height, i.VerticalResolution);
            _image.setWidthPixels(i.Width, i.HorizontalResolution);
            _image.setColorPalette(i.Palette);
            _image.setPixelFormat(i.PixelFormat);
            int _height = _image.getHeightPixels();
            int _width = _image.getWidthPixels();
            Color c = default(Color);
            // Three bytes per pixel in row-major order: a 4x2 image needs 24 bytes, and the pixel
            // at column 1, row 1 starts at (1*4+1)*3 = 15.
            byte[] toWrite = new byte[_height * _width * 3];
            int k = 0;
            for (int r = 0; r < _height; r++)
            {
                for (int col = 0; col < _width; col++)
                {
                    c = bmp.GetPixel(col, r);
                    toWrite[k++] = c.R;
                    toWrite[k++] = c.G;
                    toWrite[k++] = c.B;
                }
            }
            // If compression throws IndexOutOfRangeException, the raw RGB bytes are kept and no
            // FLATEDECODE filter is set, so the filter always matches the stored data.
            bool flateIt = false;
            try
            {
                toWrite = Flate.compress(toWrite);
                flateIt = true;
            }
            catch (IndexOutOfRangeException)
            {
            }
            _image.setData(toWrite);
            if (flateIt)
                _image.setFilter(eImageFilter.FLATEDECODE);
            // Checked after the data is stored; when true the loader logs a severe message and
            // returns null instead of a list, so callers must handle a null result.
            if (_image.getAlphaChannelUsed())
            {
                Logger.getLogger().severe("PNG files which have the Alpha channel used not display properly");
                return(null);
            }
            // Colour mode precedence: a palette gives indexed colour, otherwise the colour flag
            // gives plain colour, otherwise the image is marked grayscale.
            if (_image.getPaletteUsed())
            {
                _image.setIsColor(true);
                _image.setIsIndexed(true);
            }
            else if (_image.getColorUsed())
            {
                _image.setIsColor(true);
            }
            else if (!(_image.getPaletteUsed() || _image.getColorUsed()))
            {
                _image.setIsGrayScale(true);
            }
            List<LogicalImage> _ret = new List<LogicalImage>();
            _ret.Add(_image);
            return _ret;
        }
    }
}
