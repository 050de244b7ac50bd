/*
 * Holds the state of one image: raw bytes, filter, colour space, mask, clip and pixel format, with
 * sizes kept three ways, as plain width and height, as pixels and as mps. Most members are plain
 * getters and setters. The pixel setters also derive the mps sizes from a resolution, and
 * getInterpolate turns interpolation off whenever a mask is present. getBitsPerComponent,
 * isIndexed and computeDimensions are virtual so that a subclass can derive them.
 */
namespace torbera.logical
{
    using System;
    using xslfo.logical;
    using torbera.constants;
    using torbera.destinations.pdf;
    using xslfo.utils;
    using xslfo.renderer;
    using xslfo.formattingobjects;                                      

    /// <summary>
    /// Represents an Image.
    /// </summary>
    internal class LogicalImage
    {
        private xslfo.utils.ClipRect _clippingArea;
        private System.Drawing.Imaging.PixelFormat _pixelFormat;
        /// <summary>
        /// Interpolation defaults to on, but getInterpolate still reports off whenever a mask is
        /// set.
        /// </summary>
        private bool _interpolate = true;
        private bool _colorUsed = false;
        private string _logicalName = null;
        /// <summary>
        /// Set only through setWidth and setHeight; this class does not tie them to the pixel or
        /// mps sizes.
        /// </summary>
        private int _width = 0;
        private int _height = 0;
        /// <summary>
        /// Sizes in mps. The pixel setters fill these, or setWidthMps and setHeightMps set them
        /// directly.
        /// </summary>
        private int _widthMps = 0;
        private int _heightMps = 0;
        private int _widthPixels = 0;
        private int _heightPixels = 0;
        /// <summary>
        /// Set through setBitsPerSample and returned by the base getBitsPerComponent; an override
        /// may ignore it.
        /// </summary>
        private int _bitsPerComponent = 0;
        private bool _indexed = false;
        private string _name;
        private string _fileName;
        private eColorSpace _colorSpace;
        private bool _isGrayScale = false;
        private bool _isColor = false;
        private byte[] _data = null;
        private ImageMaskRGB _mask = null;
        private eImageFilter filter;

        public LogicalImage()
        {
        }

        public void setColorUsed( bool b)
        {
            _colorUsed = b;
        }

        public bool getColorUsed()
        {
            return _colorUsed;
        }
        
        public void setMask( ImageMaskRGB mask)
        {
            _mask = mask;
        }

        public bool hasMask()
        {
            return !( _mask == null);
        }

        public ImageMaskRGB getMask()
        {
            return _mask;
        }

        /// <summary>
        /// An image with a mask never reports interpolation, whatever setInterpolate was given.
        /// </summary>
        public bool getInterpolate()
        {
            return _interpolate && _mask == null;
        }

        public void setInterpolate( bool b)
        {
            _interpolate = b;
        }

        public void setLogicalName( String s)
        {
            _logicalName = s;
        }

        public String getLogicalName()
        {
            return _logicalName;
        }

        public void setColorSpace( eColorSpace n)
        {
            _colorSpace = n;
        }

        public eColorSpace getColorSpace()
        {
            return _colorSpace;
        }

        public void setData( byte[] d)
        {
            _data = d;
        }

        public void setName( String s)
        {
            _name = s;
        }

        public void setFileName( String s)
        {
            _fileName = s;
        }

        public String getFileName()
        {
            return _fileName;
        }

        public String getName()
        {
            return _name;
        }

        /// <summary>
        /// The base version does nothing; a subclass may size the image for the graphic word.
        /// </summary>
        public virtual void computeDimensions( RenderingContext rc, FOWordGraphic word)
        {
        }

        public int getWidthMps()
        {
            return _widthMps;
        }

        public float getWidthMpsF()
        {
            return _widthMps;
        }

        public int getHeightMps()
        {
            return _heightMps;
        }

        public float getHeightMpsF()
        {
            return _heightMps;
        }

        /// <summary>
        /// Virtual. DotNetImage derives the value from its pixel format instead of from this field.
        /// </summary>
        public virtual int getBitsPerComponent()
        {
            return _bitsPerComponent;
        }

        /// <summary>
        /// Converts pixels to mps at 72 per inch, times 1000. Example: 300 pixels at 150 dpi gives
        /// 1000 * 300 * 72 / 150 = 144000. A dpi of zero gives pixels * 1000, the same as 72 dpi,
        /// so 300 pixels give 300000. The float result is truncated toward zero.
        /// </summary>
        public void setHeightPixels( int pixels, float dpi)
        {
            _heightPixels = pixels;
            if ( dpi == 0) setHeightMps( pixels * 1000);
            else setHeightMps( (int)( 1000 * pixels * 72f / dpi));
        }

        /// <summary>
        /// Same conversion as setHeightPixels, applied to the width.
        /// </summary>
        public void setWidthPixels( int pixels, float dpi)
        {
            _widthPixels = pixels;
            if ( dpi == 0) setWidthMps( pixels * 1000);
            else setWidthMps( (int) ( 1000 * pixels * 72f / dpi));
        }

        public void setHeightMps( int h)
        {
            _heightMps = h;
        }

        public void setWidthMps( int w)
        {
            _widthMps = w;
        }

        public int getHeightPixels()
        {
            return _heightPixels;
        }

        public int getWidthPixels()
        {
            return _widthPixels;
        }

        public byte[] getData()
        {
            return _data;
        }

        public void setFilter( eImageFilter f)
        {
            filter = f;
        }

        public eImageFilter getFilter()
        {
            return filter;
        }

        public void setBitsPerSample( int n)
        {
            _bitsPerComponent = n;
        }

        public void setIsGrayScale( bool b)
        {
            _isGrayScale = b;
        }

        public void setIsColor( bool b)
        {
            _isColor = b;
        }

        public bool isColor()
        {
            return _isColor;
        }

        public bool isGrayScale()
        {
            return _isGrayScale;
        }

        public void setWidth( int a)
        {
            _width = a;
        }

        public void setHeight( int a)
        {
            _height = a;
        }

        public int getWidth()
        {
            return _width;
        }

        public int getHeight()
        {
            return _height;
        }
                
        public void setIsIndexed( bool b)
        {
            _indexed = b;
        }

        /// <summary>
        /// Virtual, so that a subclass can derive indexing instead of using the stored flag.
        /// </summary>
        public virtual bool isIndexed()
        {
            return _indexed;
        }

        public void setPixelFormat( System.Drawing.Imaging.PixelFormat p)
        {
            _pixelFormat = p;
        }

        public System.Drawing.Imaging.PixelFormat getPixelFormat()
        {
            return _pixelFormat;
        }

        /// <summary>
        /// Width over height in pixels, or 0 when no positive pixel height is set. Example: 800 by
        /// 600 pixels gives about 1.333.
        /// </summary>
        public float getAspectRatio()
        {
            float result = 0;

            if ( _heightPixels > 0)
            {
                result = (float)_widthPixels / (float)_heightPixels;
            }

            return result;
        }

        public ClipRect getClippingArea()
        {
            return _clippingArea;
        }

        public void setImageClippingArea( ClipRect prop)
        {
            _clippingArea = prop;
        }
    }
}
