/*
 * Describes an image as placed in the layout: pixel and millipoint sizes, pixel format, color
 * space, bit depth, data and filter, masks, clipping and the PDF XObject it is written as. The
 * pixel-size setters convert a pixel count at a given resolution to millipoints. Several getters
 * combine fields: interpolation reads as off while a color mask is set, and a transparency group
 * is reported whenever a soft or alpha mask exists. Some flag setters return the instance so that
 * calls can be chained.
 */
using System.Drawing.Imaging;
using System.IO.Compression;

namespace ibex4.logical {
	class LogicalImage {
		private ibex4.collections.GenericList _nested_logical_images;
		private ibex4.destinations.pdf.XObject _image_xobject;
		private ibex4.imageloaders.LogicalImageSMask _smask;
		private ibex4.utils.ClipRect _clippingArea;
		private System.Drawing.Imaging.PixelFormat _pixel_format;
		private bool _colorUsed = false;
		private string _logicalName;
		/// <summary>
		/// Set only through setWidth and setHeight, separately from the pixel counts kept by
		/// setWidthPixels and setHeightPixels.
		/// </summary>
		private int _width, _height; //pixels
		/// <summary>
		/// A millipoint is one thousandth of a point, so there are 72,000 per inch.
		/// </summary>
		private int _width_mps, _height_mps; //millipoints
		private int _widthPixels, _heightPixels; //pixels
		private int _bitsPerComponent;
		private bool _indexed = false;
		private string _name;
		private string _fileName;
		private ibex4.constants.eColorSpace _colorSpace;
		private bool _is_gray_scale;
		private bool _is_color;
		private bool _use_transparency_group;
		private byte[] _data;
		private ImageMask _colorMask;
		private AlphaMask _alphaMask;
		/// <summary>
		/// On by default, but getInterpolate still reports false while a color mask is set.
		/// </summary>
		private bool _interpolate = true;
		private ibex4.constants.eImageFilter filter;
		public void setColorUsed(bool b) {
			_colorUsed = b;
		}
		public bool getColorUsed() {
			return _colorUsed;
		}
		public void setColorMask(ImageMask mask) {
			_colorMask = mask;
		}
		public void setAlphaMask(AlphaMask mask) {
			_alphaMask = mask;
		}
		public bool hasColorMask() {
			return !(_colorMask == null);
		}
		public bool getHasAlphaMask() {
			return !(_alphaMask == null);
		}
		public ImageMask getColorMask() {
			return _colorMask;
		}
		public AlphaMask getAlphaMask() {
			return _alphaMask;
		}
		public bool getInterpolate() {
			return _interpolate && (this._colorMask == null);
		}
		public void setInterpolate(bool b) {
			_interpolate = b;
		}
		public void setLogicalName(string s) {
			_logicalName = s;
		}
		public string getLogicalName() {
			return _logicalName;
		}
		public void setColorSpace(ibex4.constants.eColorSpace n) {
			_colorSpace = n;
		}
		public ibex4.constants.eColorSpace getColorSpace() {
			return _colorSpace;
		}
		public void setData(byte[] d) {
			_data = d;
		}
		public void setName(string s) {
			_name = s;
		}
		public void setFileName(string s) {
			_fileName = s;
		}
		public string getFileName() {
			return _fileName;
		}
		public string getName() {
			return _name;
		}
		/// <summary>
		/// Does nothing here; it is virtual so that a subclass can compute sizes from the rendering
		/// context and the external graphic.
		/// </summary>
		public virtual void computeDimensions(ibex4.renderer.RenderingContext rc, ibex4.formattingobjects.inline.FOExternalGraphic word) {}

		public int getWidthMps() {
			return _width_mps;
		}
		public float getWidthMpsF() {
			return (float)_width_mps;
		}
		public float getHeightMpsF() {
			return (float)_height_mps;
		}
		/// <summary>
		/// Virtual, so a subclass such as DotNetImage can derive the value from the pixel format
		/// instead of the one stored by setBitsPerSample.
		/// </summary>
		public virtual int getBitsPerComponent() {
			return _bitsPerComponent;
		}
		/// <summary>
		/// Converts at 72 points per inch: 300 pixels at 150 dpi give 1000 * 300 * 72 / 150 =
		/// 144000 millipoints. A dpi of 0 treats each pixel as one point, and the result is
		/// truncated to int.
		/// </summary>
		public void setHeightPixels(int pixels, float dpi) {
			this._heightPixels = pixels;
			if (dpi == 0) {
				this.setHeightMps(pixels * 1000);
			} else {
				this.setHeightMps((int)(1000.0f * (float)pixels * 72.0f / dpi));
			}
		}
		/// <summary>
		/// Same conversion as setHeightPixels, applied to the width.
		/// </summary>
		public void setWidthPixels(int pixels, float dpi) {
			this._widthPixels = pixels;
			if (dpi == 0) {
				this.setWidthMps(pixels * 1000);
			} else {
				this.setWidthMps((int)(1000.0f * (float)pixels * 72.0f / dpi));
			}
		}
		public void setHeightMps(int h) {
			_height_mps = h;
		}
		public void setWidthMps(int w) {
			_width_mps = w;
		}
		public int getHeightPixels() {
			return _heightPixels;
		}
		public int getWidthPixels() {
			return _widthPixels;
		}
		public byte[] getData() {
			return _data;
		}
		public void setFilter(ibex4.constants.eImageFilter f) {
			this.filter = f;
		}
		public ibex4.constants.eImageFilter getFilter() {
			return this.filter;
		}
		public void setBitsPerSample(int n) {
			_bitsPerComponent = n;
		}
		/// <summary>
		/// Returns this so that flag setters can be chained.
		/// </summary>
		public LogicalImage setIsGrayScale(bool b) {
			_is_gray_scale = b;
			return this;
		}
		public LogicalImage setIsColor(bool b) {
			_is_color = b;
			return this;
		}
		public bool getIsColor() {
			return _is_color;
		}
		public bool getIsGrayScale() {
			return _is_gray_scale;
		}
		public void setWidth(int a) {
			_width = a;
		}
		public void setHeight(int a) {
			_height = a;
		}
		public int getWidth() {
			return _width;
		}
		public int getHeightMps() {
			return _height_mps;
		}
		public int getHeight() {
			return _height;
		}
		public LogicalImage setIsIndexed(bool b) {
			_indexed = b;
			return this;
		}
		public virtual bool getIsIndexed() {
			return _indexed;
		}
		public LogicalImage setPixelFormat(System.Drawing.Imaging.PixelFormat p) {
			_pixel_format = p;
			return this;
		}
		public System.Drawing.Imaging.PixelFormat getPixelFormat() {
			return _pixel_format;
		}
		/// <summary>
		/// Uses the pixel counts, so 200 by 100 pixels give 2.0; a height of 0 or less returns 0
		/// instead of dividing.
		/// </summary>
		public float getAspectRatio() {
			float ar = 0.0f;
			if (_heightPixels > 0) {
				ar = (float)_widthPixels / (float)_heightPixels;
			}
			return ar;
		}
		public ibex4.utils.ClipRect getClippingArea() {
			return _clippingArea;
		}
		public void setImageClippingArea(ibex4.utils.ClipRect prop) {
			_clippingArea = prop;
		}
		public void setSMask(ibex4.imageloaders.LogicalImageSMask im) {
			_smask = im;
		}
		public ibex4.imageloaders.LogicalImageSMask getSMask() {
			return _smask;
		}
		/// <summary>
		/// True if a soft mask or an alpha mask is attached, or if the flag was set explicitly.
		/// Setting the flag to false cannot turn it off while a mask exists.
		/// </summary>
		public virtual bool getUseTransparencyGroup() {
			if (_smask != null) {
				return true;
			}
			if (getHasAlphaMask()) {
				return true;
			}
			if (_use_transparency_group) {
				return true;
			}
			return false;
		}
		public void setUseTransparencyGroup(bool value) {
			_use_transparency_group = value;
		}
		public ibex4.destinations.pdf.XObject getXObject() {
			return _image_xobject;
		}
		public void setXObject(ibex4.destinations.pdf.XObject xo) {
			_image_xobject = xo;
		}
		/// <summary>
		/// The list is created on first use, so it stays null for images that have no nested
		/// images.
		/// </summary>
		public void addNestedLogicalImage(LogicalImage nested) {
			if (_nested_logical_images == null) {
				_nested_logical_images = new ibex4.collections.GenericList();
			}
			_nested_logical_images.push_back(nested);
		}
	}
}
