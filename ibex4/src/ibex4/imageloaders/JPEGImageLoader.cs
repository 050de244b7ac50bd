/*
 * Parses a JPEG byte array's marker segments to find the component count in the first
 * start-of-frame segment. It then decodes the data with System.Drawing and fills a
 * LogicalImageJPEG with size, resolution, palette, pixel format, DCT filter and color space. Load
 * drives everything through postLoad, which calls iterateOverSegments before decoding.
 * iterateOverSegments hands the read position to readAPP0 and readStartOfFrame0, and
 * readStartOfFrame0 records the color space in _flags for postLoad to read. When getDPI() returns
 * anything but -1, the bitmap is resampled to that resolution and _data is replaced by the
 * re-encoded JPEG before it is stored on the image.
 */
using System;
using System.Text;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using System.Collections.Generic;

using ibex4.constants;
using ibex4.logging;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.imageloaders
{
    ///<summary>
    ///Loads jpeg images from a byte array, inspects metadata and encodes.
    ///
    ///  1.1
    ///</summary>
    internal class JPEGImageLoader : VariableQualityImageLoader
    {
        public const int JPEG_COLORSPACE_GRAYSCALE = 1;
        public const int JPEG_COLORSPACE_RBG = 3;
        public const int JPEG_COLORSPACE_CMYK = 4;

        private const int FLAGS_GRAYSCALE = 1;
        private const int FLAGS_CYMK = 2;
        private const int FLAGS_RGB = 4;
        /// <summary>
        /// Bit set of FLAGS_ values: bits are only ORed in by readStartOfFrame0, and the grayscale
        /// bit may be cleared in postLoad after an RGB conversion.
        /// </summary>
        private int _flags;         //information from the header;


        /// <summary>
        /// Leading bytes matched by supports() and skipped by iterateOverSegments before it reads
        /// the first segment.
        /// </summary>
        private static readonly byte[] MN = new byte[] { 0xff, 0xd8 };

        //all jpeg segments start with this byte
        private static readonly byte SEGMENT_START = 0xff;

        //the image-dependent segment types we are interested in
        private static readonly byte SEGMENT_APP0 = 0xe0;
        private static readonly byte SEGMENT_SOF0 = 0xc0;
        private static readonly byte SEGMENT_SOF1 = 0xc1;
        private static readonly byte SEGMENT_SOF2 = 0xc2;

        //segment type for end of image
        private static readonly byte END_OF_INFO = 0xd9;


        /// <summary>
        /// Marker types flagged non-zero here carry no length field, so the segment loop moves
        /// straight on to the next marker after them.
        /// </summary>
        private static int[] _emptyTypes = new int[256];

        static JPEGImageLoader()
        {
            _emptyTypes[0x01] = 1;
            _emptyTypes[0xd0] = 1;
            _emptyTypes[0xd1] = 1;
            _emptyTypes[0xd2] = 1;
            _emptyTypes[0xd3] = 1;
            _emptyTypes[0xd4] = 1;
            _emptyTypes[0xd5] = 1;
            _emptyTypes[0xd6] = 1;
            _emptyTypes[0xd7] = 1;
        }

        protected LogicalImageJPEG _image = new LogicalImageJPEG();

        public JPEGImageLoader(byte[] data, String fileName)
        : base(data, fileName)
        {
        }

        /// <summary>
        /// True when the start of the stream matches MN; no further validation is done here.
        /// </summary>
        public static bool supports(byte[] stream)
        {
            return partialMatch(MN, stream);
        }

        private void iterateOverSegments()
        {

            setOffset(MN.Length);
            bool stop = false;
            while (!stop)
            {
                byte c = readByte();
                if (c != SEGMENT_START)
                {
                    break;
                }
                byte mark = readByte();

                // Extra 0xFF bytes before a marker are skipped until a real marker type appears.
                if (mark == 0xFF)
                {
                    while (mark == 0xFF)
                    {
                        mark = readByte();
                    }
                }

                if (mark == END_OF_INFO)
                {
                    //if we can't find enough information, we use what we have and carry on
                    break;
                }

                if (mark >= 0 && mark <= (byte)0xff)
                {
                    if (_emptyTypes[mark] != 0)
                    {
                        continue;
                    }
                }

                // The stored length counts its own two bytes, so the segment ends length - 2 bytes
                // after the current offset; for example, offset 20 and length 16 give a segmentEnd
                // of 34.
                int length = readUnsignedShort16();
                int segmentEnd = getOffset() + length - 2;

                // Whatever readAPP0 or readStartOfFrame0 consume, the offset is reset to
                // segmentEnd afterwards, so the next iteration starts at the following marker.
                if (mark == SEGMENT_APP0)
                {
                    readAPP0();
                }
                else if ((mark == SEGMENT_SOF0) || (mark == SEGMENT_SOF1) || (mark == SEGMENT_SOF2))
                {
                    readStartOfFrame0();
                    // Only the first SOF0, SOF1 or SOF2 segment is read; stopping here leaves stop
                    // true and suppresses the log below.
                    stop = true;
                }
                setOffset(segmentEnd);
            }

            // Reaching here with stop false means no frame header was found before the data
            // stopped yielding 0xFF-prefixed segments or hit end of image. This is only logged;
            // loading continues with no color flags set, which postLoad treats as RGB.
            if (!stop)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("261 Non-Fatal error parsing jpeg file ").Append(getFileName()).Append(" at offset ").Append(getOffset() - 1);
                Logger.getLogger().info(sb.ToString());
            }

        }
        private void readAPP0()
        {
            // APP0 fields are read only to advance the offset; none of the values are kept.
            this._offset += 5;    //identifier

            this._offset += 1;    //major
            this._offset += 1;    //minor

            readUnsignedByte();    //densityUnits

            readUnsignedShort16(); //xDensity
            readUnsignedShort16(); //yDensity
        }
        private void readStartOfFrame0()
        {
            readUnsignedByte();    //samplePrecision
            readUnsignedShort16(); //lineCount
            readUnsignedShort16(); //samplesPerLine

            // Only the component count is used: 4 sets the CMYK flag, 1 sets grayscale and 3 sets
            // RGB. Any other count leaves _flags unchanged and logs a warning.
            int componentCount = readUnsignedByte();//numberOfImageComponents
            switch (componentCount)
            {
                case (4):
                    _flags |= FLAGS_CYMK;
                    break;
                case (1):
                    _flags |= FLAGS_GRAYSCALE;
                    break;
                case (3):
                    _flags |= FLAGS_RGB;
                    break;
                default:
                    Logger.getLogger().warning("Unrecognised color space in JPEG file");
                    break;
            }
            //we don't care about the rest
        }


        protected virtual void postLoad()
        {
            Bitmap bitmap = null;

            iterateOverSegments();

            MemoryStream inStream = new MemoryStream(_data, 0, _data.Length);

            // The second argument asks GDI+ to apply embedded color management when decoding.
            Image img = Image.FromStream(inStream, true);

            // If the decoded image is not a Bitmap, _image receives none of its properties or
            // data.
            if (img is Bitmap)
            {
                bitmap = (Bitmap)img;
                int dpi = getDPI();
                if (dpi != -1)
                {
                    // Pixel size is scaled by the ratio of target DPI to stored resolution,
                    // keeping the physical size: 600 px at 300 dpi with a dpi of 150 gives 300 px.
                    int newWidth = (int)((dpi * bitmap.Width) / bitmap.HorizontalResolution);
                    int newHeight = (int)((dpi * bitmap.Height) / bitmap.VerticalResolution);
                    Bitmap scaledBitmap = new Bitmap(newWidth, newHeight, img.PixelFormat);
                    Graphics g = null;

                    try
                    {
                        g = Graphics.FromImage(scaledBitmap);

                    }
                    catch (Exception ex)
                    {
                        String msg = ex.Message;
                        // When creating the Graphics fails and the exception has a message, the
                        // target is recreated as 24-bit RGB and drawn into instead; a null message
                        // rethrows the original exception.
                        bool rethrow = false;
                        if (msg != null)
                        {
                            if (msg.Equals("A Graphics object cannot be created from an image that has an indexed pixel format."))
                            {
                                rethrow = true;
                            }
                            else
                            {
                                rethrow = true;
                            }
                        }

                        if (rethrow)
                        {
                            scaledBitmap = new Bitmap(newWidth, newHeight, PixelFormat.Format24bppRgb);
                            g = Graphics.FromImage(scaledBitmap);
                            // The RGB bitmap is no longer grayscale; the grayscale flag is the
                            // lowest bit and is known to be set here, so decrementing clears just
                            // that bit.
                            if ((_flags & FLAGS_GRAYSCALE) != 0)
                            {
                                _flags--;
                            }
                        }
                        else
                        {
                            throw;
                        }
                    }

                    scaledBitmap.SetResolution(dpi, dpi);
                    // Disposes the Graphics once the source has been drawn, scaled, into the full
                    // target rectangle.
                    using (g)
                    {
                        g.DrawImage(
                            img,
                            new Rectangle(0, 0, scaledBitmap.Width, scaledBitmap.Height),
                            0,
                            0,
                            img.Width,
                            img.Height,
                            GraphicsUnit.Pixel);
                    }

                    MemoryStream outStream = new MemoryStream();
                    EncoderParameters ep = new EncoderParameters();
                    // The resampled bitmap is re-encoded as JPEG and becomes both the image whose
                    // properties are read below and the data stored in _image.
                    scaledBitmap.Save(outStream, ImageFormat.Jpeg);
                    bitmap = scaledBitmap;
                    img = scaledBitmap;
                    _data = outStream.ToArray();
                }

                PixelFormat pixelFormat = img.PixelFormat;

                // Dimensions are stored with their resolution, which after resampling is the
                // requested DPI.
                _image.setHeightPixels(bitmap.Height, bitmap.VerticalResolution);
                _image.setWidthPixels(bitmap.Width, bitmap.HorizontalResolution);

                ColorPalette colorPalette = img.Palette;
                _image.setColorPalette(colorPalette);

                _image.setPixelFormat(img.PixelFormat);
                _image.setFilter(eImageFilter.DCTDECODE);

                // Grayscale is tested before CMYK, and RGB is the fallback when neither flag is
                // set.
                if ((_flags & FLAGS_GRAYSCALE) != 0)
                {
                    _image.setIsColor(false);
                    _image.setIsGrayScale(true);
                    _image.setColorSpace(eColorSpace.DEVICEGRAY);
                }
                else if ((_flags & FLAGS_CYMK) != 0)
                {
                    _image.setIsColor(true);
                    _image.setIsGrayScale(false);
                    _image.setColorSpace(eColorSpace.DEVICECMYK);
                }
                else
                {
                    _image.setIsColor(true);
                    _image.setColorSpace(eColorSpace.DEVICERGB);
                }

                _image.setData(_data);
            }
        }

        override
            public List<LogicalImage> Load(RenderingContext rc, ObjectWithAttributes containing_fo, bool convertPNGToJPEG, int selectedPage)
        {

            // The arguments are not used: each call parses and decodes _data again and returns a
            // list holding the single shared _image.
            postLoad();
            List<LogicalImage> images = new List<LogicalImage>();
            images.Add(_image);
            return images;
        }
    }
}
