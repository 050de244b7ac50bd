/*
 * Loads TIFF bytes by re-encoding them with System.Drawing as PNG or JPEG and returning what
 * PNGImageLoader or JPEGImageLoader produces. supports compares the leading bytes with MN through
 * partialMatch. Load reads the user agent's TIFFAsJPEGNotPNG flag, decodes the image, redraws it
 * at a resolution-adjusted size unless it is 1bpp indexed, encodes it at quality 100 and replaces
 * _data with the result. It returns null when the decoded image is not a Bitmap, or after logging
 * a warning when any exception occurs.
 */
using System;
using System.IO;

namespace xslfo.imageloaders {
    using torbera.logging;
    using torbera.logical;
    using xslfo.renderer;

    /**
     *<p>Tif/Tiff formatted images will be re-classified as png or jpeg format</p>.
     *<p>TIF/TIFF format images will be loaded as: </p>
     *<ol>
     *    <li> UserAgent.TIFFAsJPEGNotPNG set to true--> JPEG</li>
     *    <li> UserAgent.TIFFAsJPEGNotPNG set to false-->PNG</li>
     * </ol>
     */

    class TIFImageLoader : BaseImageLoader {
        public TIFImageLoader(byte[] data, String fileName) : base(data, fileName) {
        }
        public static bool supports(byte[] start) {
            return partialMatch(MN, start);
        }

        public override LogicalImage Load(RenderingContext rc, bool convertPNGToJPEG) {
            // convertToJPEG being true leads to PNG encoding and PNGImageLoader. Setting
            // TIFFAsJPEGNotPNG makes it false, which gives JPEG.
            bool convertToJPEG = true;
            //the user can override, using UserAgent.TIFFAsJPEGNotPNG
            if (rc.getUserAgent().TIFFAsJPEGNotPNG) {
                convertToJPEG = false;
            }
            if (!convertToJPEG) {
                Logger.getLogger().info(
                        "Attempting to convert TIF image to "+
                        "JPEG format(UserAgent.TIFFAsJPEGNotPNG=true)");
            } else {
                Logger.getLogger().info(
                        "Attempting to convert TIF image to "+
                        "PNG format(UserAgent.TIFFAsJPEGNotPNG=false)");
            }
            try {
                MemoryStream ms = 
                    new MemoryStream(_data, 0, _data.Length);
                System.Drawing.Image image = System.Drawing.Image.FromStream(ms);

                if (image is System.Drawing.Bitmap) {
                    System.Drawing.Bitmap bitmap = (System.Drawing.Bitmap)image; 
                    System.Drawing.Imaging.EncoderParameters ep = 
                        new System.Drawing.Imaging.EncoderParameters();
                    ep.Param[0] = 
                        new System.Drawing.Imaging.EncoderParameter(
                                System.Drawing.Imaging.Encoder.Quality,
                                100L);
                    System.Drawing.Imaging.ImageCodecInfo iciJE = null;
                    if (!convertToJPEG) {
                        iciJE = getEncoderInfo("image/jpeg");
                    } else {
                        iciJE = getEncoderInfo("image/png");
                    }                       
                    // The original bytes are dropped here and replaced with the re-encoded bytes
                    // once saving completes.
                    _data = null;
                    MemoryStream newImageMemStream = new MemoryStream();
                    // Graphics.FromImage cannot draw onto indexed pixel formats, and the redrawn
                    // bitmap would share the source format, so 1bpp images are saved directly.
                    if (bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Format1bppIndexed) {
                        bitmap.Save(newImageMemStream,iciJE,ep);
                    } else { 
                        //Encode the image with the new parameters
                        float screendpi = (float)image.VerticalResolution;
                        // Rescales to the vertical resolution. For example, width 1000 at 200 dpi
                        // horizontal with 100 dpi vertical gives 500; equal resolutions keep the
                        // size.
                        int fX = (int)((screendpi * bitmap.Width)/bitmap.HorizontalResolution);
                        int fY = (int)((screendpi * bitmap.Height)/bitmap.VerticalResolution);
                        System.Drawing.Bitmap newImage = 
                            new System.Drawing.Bitmap(fX,fY,image.PixelFormat);
                        newImage.SetResolution(screendpi,screendpi);
                        System.Drawing.Graphics gRender = System.Drawing.Graphics.FromImage(newImage);
                        using (gRender) { 
                            gRender.DrawImage(image,
                                              new System.Drawing.Rectangle(0, 0, 
                                              newImage.Width,newImage.Height) ,
                                              0, 0, image.Width, image.Height, 
                                              System.Drawing.GraphicsUnit.Pixel);
                        }
                        newImage.Save(newImageMemStream,iciJE,ep);
                    }
                    _data = newImageMemStream.ToArray();
                    BaseImageLoader subImageLoader = null;
                    if (convertToJPEG) {
                        subImageLoader = new PNGImageLoader(_data,"");
                    } else {
                        subImageLoader = new JPEGImageLoader(_data,"");
                    }
                    // The re-encoded bytes are loaded with convertPNGToJPEG false and no file
                    // name.
                    return subImageLoader.Load(rc,false);
                }
            } catch (Exception e) {
                Logger.getLogger().warning("Failed to convert image", e);
            }
            return null;
        }
        private static readonly byte[] MN = 
        {(byte) 'I', (byte) 'I'};
    }
}
