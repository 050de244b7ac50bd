using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO; // for MemoryStream

using ibex4.constants;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.imageloaders
{
    /// <summary>
    /// Loader for PNGs that GDI+ decodes as 32bpp ARGB. It produces an RGB image plus a soft mask
    /// built from the alpha values.
    /// </summary>
    class PNGImageLoader_Format32bppArgbLoader:PNGImageLoaderBase
    {
        
           
        /// <summary>loads from raw data that contains a png image that has an alpha bit channel</summary>
        public static bool supports(byte[] start)
        {
            if (!partialMatch(PNG, start)) 
                return false;

            // Decodes the given bytes, so "start" must hold the whole file rather than just the
            // header.
            MemoryStream mstream = new MemoryStream(start, 0, start.Length);
            Image img = System.Drawing.Image.FromStream(mstream, true);
            if (img == null) 
                return false;  // corrupt png?

            PixelFormat foundType = img.PixelFormat;
            img.Dispose();
            if (foundType == PixelFormat.Format32bppArgb)
            {
              return true;
            }
            return false;
        }


        public PNGImageLoader_Format32bppArgbLoader(byte[] memory, string fileName)
            : base(memory, fileName)
        {
            _image = new LogicalImagePNG_Format32bppArgb();
        }

        
        
        public override List<LogicalImage> Load(RenderingContext rc, ibex4.logical.ObjectWithAttributes containing_fo, bool convertPNGToJPEG, int selectedPage)
        {

            if (_data == null) // something really wrong but we should continue
            {
                return null;
            }
            // first already knows we have alpha channel - check this
            makeNonAlphaImageAndGetAlphaBytes(rc);

            _image.setHeightPixels(_image.getHeight(), _dpiYaxis);
            _image.setWidthPixels(_image.getWidth(), _dpiXaxis);

            _image.setBitsPerSample(_image.getBitsPerComponent());

            _image.setData(_idat_segments_in_stream.ToArray());
            // defaults to FLATEDECODE from constructor
            _image.setFilter(eImageFilter.FLATEDECODE);
            _image.setIsColor(true);
            List<LogicalImage> lst = new List<LogicalImage>();
            lst.Add(_image);
            
            // now create a new image from the raw alpha bits found above
            SMask_ImageLoader sLoader = new SMask_ImageLoader(_image, this.getFileName(), _dpiXaxis, _dpiYaxis, _raw_alpha_bytes);
            
            // The mask is added to the list after the main image, and only when alpha bytes exist.
            List<LogicalImage> smaskImages = sLoader.Load(rc, containing_fo, false, 1);
            if (smaskImages != null && smaskImages.Count>0)
            {
               LogicalImageSMask sMask = (LogicalImageSMask)smaskImages[0];
               _image.setSMask(sMask);
               lst.Add(sMask);
            }

            return lst;
        }

        private void makeNonAlphaImageAndGetAlphaBytes(RenderingContext rc)
        {
            MemoryStream mstream = new MemoryStream(_data, 0, _data.Length);
            // GDI+ reads the stream while the image lives, so it is disposed after the image.
            Image img = System.Drawing.Image.FromStream(mstream, true);
            if (! (img is Bitmap)) { return; } 
            Bitmap bitmap = img as Bitmap;
            // One byte per pixel, row-major. For example, a 3x2 image gives 6 bytes, and pixel
            // (w=1, h=1) is at index 1*3 + 1 = 4.
            _raw_alpha_bytes = new byte[bitmap.Width * bitmap.Height];

            // convert to RGB format for pdf and create a png from that
            Bitmap nonAlphaBitmap = new Bitmap(bitmap.Width, bitmap.Height,
            System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            nonAlphaBitmap.SetResolution(bitmap.HorizontalResolution, bitmap.VerticalResolution); // prevent x,y axis swap - prevent squashing the graphic

            int height = nonAlphaBitmap.Height;
            int width = nonAlphaBitmap.Width;
            for (int h = 0; h < height; h++)
                for (int w = 0; w < width; w++)
                {
                    Color oldColor = bitmap.GetPixel(w, h);
                    Color newColor = oldColor;
                    nonAlphaBitmap.SetPixel(w, h, newColor);
                    _raw_alpha_bytes[h*bitmap.Width + w] = oldColor.A;
                }


            ImageCodecInfo info = getEncoderInfo("image/png");

            MemoryStream ms = new MemoryStream();
            nonAlphaBitmap.Save(ms, info, null);
            _data = ms.ToArray();
            nonAlphaBitmap.Dispose();
            img.Dispose();
            mstream.Dispose();
            // Re-parses the newly encoded PNG from just past its signature.
            _offset = PNG.Length;
            iterateOverSegments();
        }


        public byte[] getRawAlphaBytes()
        {
            return _raw_alpha_bytes;
        }


    }
}
