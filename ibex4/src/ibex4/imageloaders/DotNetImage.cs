/*
 * Adds System.Drawing details to LogicalImage. It turns a color palette into a packed RGB lookup
 * table. It also derives bits per component from the stored pixel format instead of using the
 * value set with setBitsPerSample.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO.Compression;

namespace ibex4.imageloaders {
	class DotNetImage : ibex4.logical.LogicalImage {
		private ColorPalette _colorPalette;
		public static int PixelFormat32bppCMYK = 0x2007;
		public void setColorPalette(ColorPalette p) {
			_colorPalette = p;
		}
		/// <summary>
		/// Emits three bytes per palette entry with alpha dropped, so 4 entries give 12 bytes; with
		/// no palette the result is an empty array.
		/// </summary>
		public byte[] getColorData() {
			int colors = 0;
			if ((_colorPalette != null) && (_colorPalette.Entries != null)) {
				colors = _colorPalette.Entries.Length;
			}
			byte[] arr = new byte[colors * 3];
			int k = 0;
			for (int i = 0; i < colors; i++) {
				Color c = _colorPalette.Entries[i]; //order is R,G,B,A
				arr[k++] = c.R;
				arr[k++] = c.G;
				arr[k++] = c.B;
			}
			return arr;
		}
		public int getMapSize() {
			if (_colorPalette == null) {
				return 0;
			}
			return _colorPalette.Entries.Length;
		}
		/// <summary>
		/// Indexed formats return their index width of 8, 4 or 1, the listed direct-color formats
		/// return 8, and any format not matched below returns 0.
		/// </summary>
		public override int getBitsPerComponent() {
			PixelFormat pf = getPixelFormat();
			if (
				PixelFormat.Format16bppGrayScale == pf ||
				PixelFormat.Format16bppRgb555 == pf ||
				PixelFormat.Format16bppRgb565 == pf
			) {
				return 8;
			}
			if (
				PixelFormat.Format32bppArgb == pf ||
				PixelFormat.Format32bppRgb == pf ||
				PixelFormat.Format32bppPArgb == pf
			) {
				return 8;
			}
			if (PixelFormat.Format24bppRgb == pf) {
				return 8;
			}
			if (PixelFormat.Format8bppIndexed == pf) {
				return 8;
			}
			if (PixelFormat.Format4bppIndexed == pf) {
				return 4;
			}
			if (PixelFormat.Format1bppIndexed == pf) {
				return 1;
			}
			if ((int)pf == PixelFormat32bppCMYK) {
				return 8;
			}
			return 0;
		}
	}
}
