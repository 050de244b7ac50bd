/*
 * Turns a BMP byte buffer into a LogicalImageBMP. Load decodes it with GDI+, passes the bitmap to
 * postLoad and returns a one-item list holding the _image field. postLoad records size,
 * resolution, palette and pixel format, then copies each pixel's RGB and Flate-compresses the
 * result as the image data.
 */
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using ibex4.constants;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.imageloaders {
	internal class BMPImageLoader : BaseImageLoader {
		/// <summary>
		/// The ASCII bytes "BM" that supports compares against the start of the data.
		/// </summary>
		private static readonly byte[] BM = new byte[] { (byte)'B', (byte)'M'};

		/// <summary>
		/// Filled in by postLoad and returned by Load; an override of postLoad writes into this
		/// same object.
		/// </summary>
		protected LogicalImageBMP _image = new LogicalImageBMP();
		public BMPImageLoader(byte[] stream, string fileName) : base(stream, fileName) {}
		
		public static bool supports(byte[] start) {
			return BaseImageLoader.partialMatch(BM, start);
		}
		
		public override List<LogicalImage> Load(RenderingContext rc, ObjectWithAttributes containing_fo, bool convertPNGToJPEG, int selectedPage) {
			Bitmap bitmap = null;
			MemoryStream stream = new MemoryStream(_data, 0, _data.Length);
			// postLoad must run inside this block, since bitmap is the same object as image and is
			// disposed when the block ends.
			using (Image image = Image.FromStream(stream)) {
				if (image is Bitmap) {
					bitmap = (Bitmap) image;
				}
				postLoad(bitmap);
				List<LogicalImage> images = new List<LogicalImage>();
				images.Add(_image);
				return images;
			}
		}

		protected virtual void postLoad(Bitmap bitmap) {
			_image.setHeightPixels(bitmap.Height, bitmap.VerticalResolution);
			_image.setWidthPixels(bitmap.Width, bitmap.HorizontalResolution);
			_image.setColorPalette(bitmap.Palette);

			System.Drawing.Imaging.PixelFormat format = bitmap.PixelFormat;
			_image.setPixelFormat(bitmap.PixelFormat);
			// 1-bit and 4-bit indexed formats are recorded as 8-bit indexed.
			if (System.Drawing.Imaging.PixelFormat.Format1bppIndexed == format || System.Drawing.Imaging.PixelFormat.Format4bppIndexed == format) {
				_image.setPixelFormat(System.Drawing.Imaging.PixelFormat.Format8bppIndexed);
			}

			// done this way to make sure we have no extraneous padding at all, because gdi+ likes to pad lines with extra pixels
			int height = _image.getHeightPixels();
			int width  = _image.getWidthPixels();
			int channels = 8;

			byte[] imgData = new byte[height*width*channels];
			int gd = 0;
			for (int i=0; i<height; i++) {
				for (int j=0; j<width; j++) {
					// GetPixel takes the column, then the row, so pixels are written row by row,
					// left to right, as R, G, B. A 2x1 image starts the buffer with R0 G0 B0 R1 G1
					// B1.
					Color c = bitmap.GetPixel(j, i);
					imgData[gd++] = c.R;
					imgData[gd++] = c.G;
					imgData[gd++] = c.B;
				}
			}
			imgData = ibex4.destinations.pdf.Flate.compress(imgData);	// may actually make it bigger!
			_image.setData(imgData);
			_image.setFilter(eImageFilter.FLATEDECODE);
			_image.setIsColor(true);
			_image.setIsGrayScale(false);
		}
	}
}
