/*
 * Decodes TIFF bytes with System.Drawing, re-encodes the chosen page as PNG or JPEG, and passes
 * the new bytes to the matching PNG or JPEG loader, returning that loader's result. The static
 * supports method checks the first bytes of a stream before a loader is created. Load replaces the
 * stored image bytes with the re-encoded ones. On any exception it logs a warning and returns
 * null.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;

using ibex4.collections;
using ibex4.destinations.pdf;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.logging;
using ibex4.logical;
using ibex4.renderer;


namespace ibex4.imageloaders {
  /// Converts TIFF images to PNG or JPEG streams.
  internal class TIFImageLoader: BaseImageLoader {
    /// <summary>
    /// These are the two byte prefixes that supports accepts at the start of a stream.
    /// </summary>
    private static readonly byte[] II = new byte[] { 0x49, 0x49 };
    private static readonly byte[] MM = new byte[] { 0x4D, 0x4D };

    public const int FIRST_PAGE_INDEX = 0;

    /// <summary>
    /// Pass a stream of TIF data, this class knows how to convert this to a LogicalImage
    /// using GDI+.
    /// </summary>
    /// <param name="data">The TIF image data stream.</param>
    /// <param name="fileName">the original file path for this image</param>
    public TIFImageLoader(byte[] data, string fileName): base(data, fileName) {
    }

    /// <summary>
    /// Checks if the given start of an LogicalImage.FormatType.TIF stream.
    /// </summary>
    /// <param name="start">Start of an LogicalImage.FormatType.TIF stream.</param>
    /// <returns><c>true</c> if the given array is LogicalImage.FormatType.TIF header.</returns>
    public static bool supports(byte[] start) {
      return (partialMatch(MM, start) || partialMatch(II, start));
    }

    /// <summary>
    /// Loads the image.
    /// </summary>
    public override List<LogicalImage> Load(RenderingContext rc, ObjectWithAttributes containing_fo, bool convertPNGToJPEG, int selectedPage) {
      // JPEG is used only when the settings ask for it and the decoded image is not 32bpp ARGB.
      // ARGB images are always written as PNG.
      bool png = !rc.Settings.TIFFAsJPEGNotPNG;
      try {
        MemoryStream tifStream = new MemoryStream(_data, 0, _data.Length);
        Image image = Image.FromStream(tifStream);
        if (image != null && (image.PixelFormat == PixelFormat.Format32bppArgb)) {
          png = true;
        }

        // If the decoded image is not a Bitmap, no conversion happens and the method returns null.
        if (image is Bitmap) {
          Bitmap bitmap = (Bitmap)image;

          if (selectedPage > FIRST_PAGE_INDEX) { //default is the first page, which should be FIRST_PAGE_INDEX
            int frameCount = image.GetFrameCount(System.Drawing.Imaging.FrameDimension.Page);
            // Pages are counted from one, while frames are counted from zero. With 3 frames,
            // selectedPage 3 selects frame index 2. A selectedPage of 4 only logs a warning and
            // leaves the active frame unchanged.
            if (frameCount < selectedPage) {
              Logger.getLogger().warning("cannot access page " + selectedPage + " in image, image only has " + frameCount + " pages");
            } else {
              try {
                //index is zero-based, page is one-relative.
                image.SelectActiveFrame(FrameDimension.Page, selectedPage - 1);
              } catch (Exception ex) {
                Logger.getLogger().warning("Exception " + ex.Message + " trying to select page " + selectedPage
                  + " in image");
              }
            }
          }

          // Both encoder parameters are passed whichever encoder is chosen.
          EncoderParameters encParams = new EncoderParameters(2);
          encParams.Param[0] = new EncoderParameter(Encoder.Quality, 80L);
          encParams.Param[1] = new EncoderParameter(Encoder.ColorDepth, (byte)1);

          ImageCodecInfo pngEncoder = null;
          if (!png) {
            pngEncoder = getEncoderInfo("image/jpeg");
          } else {
            pngEncoder = getEncoderInfo("image/png");
          }

          // _data is cleared before re-encoding, so if encoding throws, _data stays null after the
          // exception is caught.
          _data = null;
          MemoryStream pngStream = new MemoryStream();

          // 1bpp images are saved as they are. All other formats are redrawn onto a new bitmap
          // first.
          if (bitmap.PixelFormat == PixelFormat.Format1bppIndexed) {
            bitmap.Save(pngStream, pngEncoder, encParams);
          } else {
            float resolution = image.VerticalResolution;
            // Since bitmap and image are the same object, the height stays the same and only the
            // width is rescaled. For example, vertical resolution 300, horizontal resolution 150
            // and width 600 give 300*600/150 = 1200 pixels.
            int convertedBitmapWidth = (int)(resolution * bitmap.Width / bitmap.HorizontalResolution);
            int convertedBitmapHeight = (int)(resolution * bitmap.Height / bitmap.VerticalResolution);
            Bitmap convertedBitmap = null;
            // Indexed and 32bpp CMYK sources are drawn onto 24bpp RGB bitmaps. Every other source
            // keeps its own pixel format.
            bool convertToRGB = (image.PixelFormat & PixelFormat.Indexed) != 0;
            if (convertToRGB) {
              convertedBitmap = new Bitmap(convertedBitmapWidth, convertedBitmapHeight, PixelFormat.Format24bppRgb);
            } else if ((int)image.PixelFormat == DotNetImage.PixelFormat32bppCMYK) {
              convertedBitmap = new Bitmap(convertedBitmapWidth, convertedBitmapHeight, PixelFormat.Format24bppRgb);
            } else {
              convertedBitmap = new Bitmap(convertedBitmapWidth, convertedBitmapHeight, image.PixelFormat);
            }


            convertedBitmap.SetResolution(resolution, resolution);
            Graphics g = Graphics.FromImage(convertedBitmap);
            using (g) {
              g.DrawImage(image, new Rectangle(0, 0, convertedBitmap.Width, convertedBitmap.Height),
                        0, 0, image.Width, image.Height, GraphicsUnit.Pixel);
            }

            convertedBitmap.Save(pngStream, pngEncoder, encParams);
          }

          // The loader is chosen from the png flag and the bitmap's original pixel format. It gets
          // an empty file name, and its Load runs with PNG-to-JPEG conversion off and page 0.
          _data = pngStream.ToArray();
          BaseImageLoader imgLoader = null;
          if (png) {
            if (bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppArgb) {
              imgLoader = new PNGImageLoader_Format32bppArgbLoader(_data, "");
            } else {
              imgLoader = new PNGImageLoader(_data, "");
            }
          } else {
            imgLoader = new JPEGImageLoader(_data, "");
          }

          return imgLoader.Load(rc, containing_fo, false, 0);
        }
      } catch (Exception e) {
        Logger.getLogger().warning("Failed to convert image", e);
      }

      return null;
    }
  }
}
