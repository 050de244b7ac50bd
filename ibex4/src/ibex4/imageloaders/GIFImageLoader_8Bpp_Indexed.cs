/*
 * Handles GIFs whose decoded pixel format is 8bpp indexed. It expands each pixel to RGB and
 * records each pixel's alpha separately. It then pairs the colour image with a soft-mask image
 * built from those alpha bytes. The returned list holds the colour image first and, when the mask
 * loader yields one, the LogicalImageSMask second; the mask is also attached to the colour image
 * through setSMask.
 */
using ibex4.constants;
using ibex4.destinations.pdf;
using ibex4.logical;
using ibex4.renderer;
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

namespace ibex4.imageloaders
{
    internal class GIFImageLoader_8Bpp_Indexed : BaseImageLoader
    {
        private static readonly byte[] GIF87 = new byte[] { 71, 73, 70, 56, 55 };
        private static readonly byte[] GIF89a = new byte[] { 71, 73, 70, 56, 57, 97 };

        private LogicalImageGIF_8bpp_Indexed _image;

        /// <summary>
        /// Checks the signature first, then decodes the whole supplied buffer to read its
        /// PixelFormat; only Format8bppIndexed qualifies.
        /// </summary>
        public static bool supports(byte[] start)
        {
            if (!(partialMatch(GIF87, start) || partialMatch(GIF89a, start)))
                return false;

            MemoryStream mem = new MemoryStream(start, 0, start.Length);
            Image img = Image.FromStream(mem);
            PixelFormat px = img.PixelFormat;
            if (px == PixelFormat.Format8bppIndexed)
                return true;
            return false;
        }

        private MemoryStream _idat = new MemoryStream();

        public GIFImageLoader_8Bpp_Indexed(byte[] stream, string fileName)
            : base(stream, fileName)
        {
        }

        public override List<LogicalImage> Load(RenderingContext rc, ObjectWithAttributes containing_fo, bool convertPNGToJPEG, int selectedPage)
        {
            // A fresh image is created on each Load call, so repeated loads do not share image
            // state.
            _image = new LogicalImageGIF_8bpp_Indexed();

            MemoryStream mem = new MemoryStream(_data, 0, _data.Length);
            Image i = Image.FromStream(mem);
            Bitmap bmp = null;
            if (i is Bitmap)
                bmp = (Bitmap)i;

            _image.setHeightPixels(i.Height, i.VerticalResolution);
            _image.setWidthPixels(i.Width, i.HorizontalResolution);
            _image.setColorPalette(i.Palette);
            int _height = _image.getHeightPixels();
            int _width = _image.getWidthPixels();

            Color c = default(Color);
            byte[] toWrite = new byte[_height * _width * 3];
            // One alpha byte per pixel at index r*_width+col, in the same pixel order as toWrite;
            // for width 4, the pixel at row 1, column 2 lands at 6.
            _raw_alpha_bytes = new byte[_height * _width];
            int k = 0;
            for (int r = 0; r < _height; r++)
            {
                for (int col = 0; col < _width; col++)
                {
                    c = bmp.GetPixel(col, r);
                    toWrite[k++] = c.R;
                    toWrite[k++] = c.G;
                    toWrite[k++] = c.B;
                    _raw_alpha_bytes[(r * _width) + col] = c.A;
                }
            }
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
            // Marked as colour and non-indexed because the data was expanded to RGB rather than
            // stored as palette indices.
            _image.setIsColor(true);
            _image.setIsIndexed(false);
            List<LogicalImage> _ret = new List<LogicalImage>();
            _ret.Add(_image);

            //SMask_ImageLoader creates the alpha intensities for the image, reusing the same _image
            //for the base image and the returned smask for the alpha.
            SMask_ImageLoader smask_loader = new SMask_ImageLoader(_image, getFileName(), (Int32)i.HorizontalResolution, 
                    (Int32)i.VerticalResolution, _raw_alpha_bytes);
            // The mask loader is called with convertPNGToJPEG false and page 1. A null or empty
            // result leaves the image without a mask and the returned list with one entry.
            List<LogicalImage> alpha_list = smask_loader.Load(rc, containing_fo, false, 1);
            if (alpha_list != null && alpha_list.Count > 0)
            {
                LogicalImageSMask smask = (LogicalImageSMask)alpha_list[0];
                _image.setSMask(smask);
                _ret.Add(smask);
            }

            return _ret;
        }
    }
}
