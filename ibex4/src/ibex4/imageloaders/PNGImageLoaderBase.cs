/*
 * Reads PNG chunks in order from _offset until IEND. It stores size, bit depth, colour flags and
 * palette on _image, dpi in the two dpi fields, zero-alpha palette indices in a list and every
 * IDAT payload in one stream. Subclasses must create _image and set _offset just past the
 * signature before calling iterateOverSegments. Each handler reads from the start of its chunk's
 * data, and the walk then jumps to the next header itself, so handlers need not consume their
 * whole chunk and unknown chunks are skipped.
 */
using System.IO; // for MemoryStream
using ibex4.collections;
using ibex4.destinations.pdf.primitives;
using ibex4.exceptions;
using ibex4.logging;
using ibex4.utils.helpers;
namespace ibex4.imageloaders
{
    abstract class PNGImageLoaderBase : BaseImageLoader
    {
        /// <summary>
        /// The fixed file signature, matched against the start of the data and skipped before the
        /// chunk walk.
        /// </summary>
        protected static readonly byte[] PNG = { 137, 80, 78, 71, 13, 10, 26, 10 };
        protected LogicalImagePNG _image;
        protected int _dpiXaxis;
        protected int _dpiYaxis;
        // loader variables
        protected GenericList _paletteIndicesWhichAreTransparent;
        protected int _colorType;
        /// <summary>
        /// IDAT payloads appended in file order form one continuous zlib stream.
        /// </summary>
        protected MemoryStream _idat_segments_in_stream = new MemoryStream();

        public PNGImageLoaderBase(byte[] memory, string fileName)
            : base(memory, fileName)
        {
            
        }

        protected void iterateOverSegments()
        {
            int crcIgnoreLen = 4;
            int typeLen = 4;
            int lengthLen = 4;
            bool foundIEND = false;

            while (!foundIEND)
            {
                int segStart = this._offset;
                int targetLen = this.readSignedLong32();
                if(_offset >= _data.Length-1)
                    return; // bad png or corrupt data
                // A length that cannot fit in the remaining data ends the walk without an error,
                // keeping whatever earlier chunks set.
                if (targetLen < 0 || targetLen > _data.Length - _offset - typeLen)
                    return; // bad png or corrupt data
                // The next chunk starts after the length, type, data and CRC fields: a chunk at 8
                // with 13 data bytes gives 8 + 4 + 4 + 13 + 4 = 33. The CRC is never checked.
                int totalSegmentLen = segStart + lengthLen + typeLen + targetLen + crcIgnoreLen;
                string type = new string(new char[] { (char)_data[_offset++],
				    (char)_data[_offset++],
				    (char)_data[_offset++],
				    (char)_data[_offset++] });
                if ("IHDR".Equals(type))
                {
                    grabIHDR();
                }
                else if ("IEND".Equals(type))
                {
                    foundIEND = true;
                }
                else if ("IDAT".Equals(type))
                {
                    grabIDAT(targetLen);
                }
                else if ("PLTE".Equals(type))
                {
                    grabPLTE(targetLen);
                }
                else if ("pHYs".Equals(type))
                {
                    grabPHYS(targetLen);
                }
                else if ("tRNS".Equals(type))
                {
                    grabTRNS(targetLen);
                }

                // Jumping by the header's length, not by what the handler read, keeps the walk
                // aligned for every chunk type.
                _offset = totalSegmentLen;
            }
        }

        private void grabPLTE(int segLen)
        {
            _image.setPLTESegmentLength(segLen);
            byte[] b = new byte[segLen];
            // Raw palette entries are copied unchanged as the image's colour data.
            System.Array.Copy(_data, _offset, b, 0, segLen);
            _image.setColorData(b);
        }

        private void grabPHYS(int segLen)
        {
            double xAxis = (int)this.readUnsignedLong32();
            double yAxis = (int)this.readUnsignedLong32();
            int unitType = this.readByte();
            // Unit 1 means pixels per metre; any other unit leaves both dpi fields untouched.
            if (unitType == 1)
            {
                // Pixels per metre times 0.0254 gives dots per inch: 2835 becomes 72.009, rounded
                // to 72.
                _dpiXaxis = (int)System.Math.Round(xAxis * 0.0254, 0);
                _dpiYaxis = (int)System.Math.Round(yAxis * 0.0254, 0);
            }
            else
            {
                Logger.getLogger().info("png file '" + this.getFileName() + "' does not contain a dpi value");
            }
        }

        private void grabTRNS(int segLen)
        {
            // Only colour type 3, a palette image, is handled; tRNS data for other types is
            // ignored.
            if (this._colorType != 3)
            {
                return; // don't recognise
            }
            for (int i = 0; i < segLen; i++)
            {
                // Byte i is the alpha of palette entry i, and only fully transparent entries are
                // recorded.
                int alpha = this.readByte();
                if (alpha == 0)
                {
                    if (_paletteIndicesWhichAreTransparent == null)
                    {
                        _paletteIndicesWhichAreTransparent = new GenericList();
                    }
                    _paletteIndicesWhichAreTransparent.push_back(i);
                }
            }
        }

        private void grabIDAT(int segLen)
        {
            _idat_segments_in_stream.Write(_data, _offset, segLen);
        }

        private void grabIHDR()
        {
            int width = this.readSignedLong32();
            _image.setWidth(width);
            if (_image.getWidth() == 0)
            {
                throw new PNGFormatException(this.getFileName(), "PNG file cannot have zero width in IHDR section");
            }
            int height = this.readSignedLong32();
            _image.setHeight(height);
            if (_image.getHeight() == 0)
            {
                throw new PNGFormatException(this.getFileName(), "PNG file cannot have zero height in IHDR section");
            }
            _image.setBitsPerSample(this.readByte());
            int bitDepth = _image.getBitsPerComponent();

            // must be 1, 2, 4, 8, or 16
            if (bitDepth != 1 && bitDepth != 2 && bitDepth != 4 && bitDepth != 8 && bitDepth != 16)
            {
                throw new PNGFormatException(this.getFileName(), "PNG file cannot have bit depth not one of( 1,2,4,8,16) in IHDR section");
            }
            this._colorType = this.readByte();

            // Colour type bits are 1 for palette, 2 for colour and 4 for an alpha channel; type 6,
            // for example, sets colour and alpha but not palette.
            this._image.setPaletteUsed((this._colorType & 1) != 0);
            this._image.setColorUsed((this._colorType & 2) != 0);
            this._image.setAlphaChannelUsed((this._colorType & 4) != 0);

            int compMethod = this.readByte();
            if (compMethod != 0)
            {
                throw new PNGFormatException(this.getFileName(), "PNG file cannot compression method which is not 0");
            }
            int filterMethod = this.readByte();
            if (filterMethod != 0)
            {
                throw new PNGFormatException(this.getFileName(), "PNG file cannot filter method which is not 0");
            }
            int interlacingMethod = this.readByte();
            if (interlacingMethod != 0)
            {
                throw new PNGFormatException(this.getFileName(), "PNG files which are interlaced are not supported");
            }
        }

    }

}
