/*
 * Decodes image bytes that partially match the GIF87 or GIF89a signature arrays with
 * System.Drawing and turns them into a LogicalImageGIF ready for output. Load records size,
 * resolution, palette and pixel format, flattens every pixel into RGB bytes, Flate-compresses them
 * when it can, and then sets colour flags from what the LogicalImageGIF reports, returning null
 * when it reports an alpha channel.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Drawing;
using torbera.constants;
using torbera.destinations.pdf;
using torbera.logging;
using torbera.logical;
using xslfo.renderer;
using xslfo.utils;
using xslfo.utils.helpers;

namespace xslfo.imageloaders
{
    class GIFImageLoader : BaseImageLoader
    {
        static private readonly byte[] GIF87 = new byte[]{ 0x47, 0x49, 0x46, 0x38, 0x37};
        static private readonly byte[] GIF89a = new byte[]{ 0x47, 0x49, 0x46, 0x38, 0x39, 0x61};
        private RenderingContext _rc;
        /// <summary>
        /// There is one LogicalImageGIF per loader, so calling Load twice on the same loader fills
        /// and returns the same object.
        /// </summary>
        private LogicalImageGIF _image = new LogicalImageGIF();
        private MemoryStream _idat = new MemoryStream();
        public static bool supports(byte[] start)
		{
			return (BaseImageLoader.partialMatch(GIF87, start) || BaseImageLoader.partialMatch(GIF89a, start));
		}
    
        public GIFImageLoader(byte[] stream, String fileName) : base(stream, fileName)
		{
		
		}
    	public override LogicalImage Load(RenderingContext rc, bool convertPNGToJPEG)
		{
			_rc = rc;
			Bitmap img = null;
			MemoryStream ms = new MemoryStream(this._data, 0, this._data.Length);
			Image im = Image.FromStream(ms);
			if ((im is Bitmap))
            {
                img = (Bitmap)im;
            }
            
            // Height and Width from the original image
            _image.setHeightPixels(im.Height, im.VerticalResolution);
            _image.setWidthPixels(im.Width, im.HorizontalResolution);

            // Palette from the original image
            _image.setColorPalette(im.Palette);

            // Pixel Format from the original image
            _image.setPixelFormat(im.PixelFormat);

            int height = _image.getHeightPixels();
            int width = _image.getWidthPixels();

            // Three bytes per pixel in row-major order, top row first; a 10 by 4 image gives 120
            // bytes, and the alpha component from GetPixel is dropped.
            byte[] dat = new byte[height * width * 3];
            int loc = 0;
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    Color c = img.GetPixel(x, y);
                    dat[loc++] = c.R;
                    dat[loc++] = c.G;
                    dat[loc++] = c.B;
                }
            }
            // If Flate.compress throws IndexOutOfRangeException, the uncompressed bytes are kept
            // and no FLATEDECODE filter is set, so the filter matches the stored data either way.
            bool compressed = false;
            try
            {
                dat = Flate.compress(dat);
                compressed = true;
            }
            catch (IndexOutOfRangeException)
            {
                // Do nothing
            }
            _image.setData(dat);
            if (compressed)
            {
                _image.setFilter(eImageFilter.FLATEDECODE);
            }

            // Now we know the true state of the image we can set some more flags ready for writing

            // If the alpha channel is used, log the error and fail to display
            if (_image.getAlphaChannelUsed() == true)
            {
                Logger.getLogger().severe("270 PNG files which have the Alpha channel used not display properly");
                return null;
            }

            // A palette takes priority and marks the image as indexed colour; without a palette,
            // colour use alone marks it as colour, and otherwise it is treated as grayscale.
            if ( _image.getPaletteUsed())
            {
                _image.setIsColor(true);
                _image.setIsIndexed(true);
            }
            else if (_image.getColorUsed() == true)
            {
                _image.setIsColor(true);
            }
            else if (_image.getPaletteUsed() == false && _image.getColorUsed() == false)
            {
                _image.setIsGrayScale(true);
            }

            return _image;
		}
    }
}
