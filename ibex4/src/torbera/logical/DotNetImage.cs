/*
 * Extends the image model for images loaded through System.Drawing. It keeps the bitmap's colour
 * palette, flattens it into an RGB byte table, and reports bits per component from the stored
 * pixel format rather than from the base class field.
 */
namespace torbera.logical
{
    using xslfo.logical;

    /// <summary>
    /// Represents an Image read from the file system by the .Net framework.
    /// </summary>
    internal class DotNetImage : LogicalImage
    {
        private System.Drawing.Imaging.ColorPalette _colorPalette;

        public void setColorPalette( System.Drawing.Imaging.ColorPalette p)
        {
            _colorPalette = p;
        }

        /// <summary>
        /// Returns three bytes per palette entry, red, green then blue, with alpha dropped. With no
        /// palette or no entry array, n stays 0 and the result is an empty array. Example: two
        /// entries give six bytes.
        /// </summary>
        public byte[] getColorData()
        {
            int n = 0;
            if ( _colorPalette != null && _colorPalette.Entries != null)
            {
                n = _colorPalette.Entries.Length;
            }
            byte[] b = new byte[ n * 3];
            int m = 0;
            for ( int i = 0; i < n; i++)
            {
                System.Drawing.Color c = _colorPalette.Entries[ i];
                b[ m++] = c.R;
                b[ m++] = c.G;
                b[ m++] = c.B;
            }
            return b;
        }

        /// <summary>
        /// Number of palette entries, or 0 when no palette has been set.
        /// </summary>
        public int getMapSize()
        {
            if ( _colorPalette == null) return 0;
            return _colorPalette.Entries.Length;
        }

        /// <summary>
        /// Maps the pixel format to bits per colour component. The listed 16, 24 and 32 bit formats
        /// all give 8, the indexed formats give their index width of 8, 4 or 1, and any other
        /// format gives 0.
        /// </summary>
        public override int getBitsPerComponent()
        {
            System.Drawing.Imaging.PixelFormat pixelFormat = getPixelFormat();
            if ( pixelFormat == System.Drawing.Imaging.PixelFormat.Format16bppGrayScale || pixelFormat == System.Drawing.Imaging.PixelFormat.Format16bppRgb555 || pixelFormat == System.Drawing.Imaging.PixelFormat.Format16bppRgb565)
            {
                return 8;
            }
            if ( pixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppArgb || pixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppRgb || pixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppPArgb)
            {
                return 8;
            }
            if ( pixelFormat == System.Drawing.Imaging.PixelFormat.Format24bppRgb)
            {
                return 8;
            }
            if ( pixelFormat == System.Drawing.Imaging.PixelFormat.Format8bppIndexed)
            {
                return 8;
            }
            if ( pixelFormat == System.Drawing.Imaging.PixelFormat.Format4bppIndexed)
            {
                return 4;
            }
            if ( pixelFormat == System.Drawing.Imaging.PixelFormat.Format1bppIndexed)
            {
                return 1;
            }
            return 0;
        }
    }
}
