/*
 * Encodes a bitmap to JPEG bytes at a set quality and keeps a DPI value for subclasses to read.
 * resample gets the level from getQuality and passes it to the JPEG codec that getEncoderInfo
 * finds. It then logs the byte count with the file name.
 */
using System.Drawing.Imaging;
using System.Drawing;
using System.Text;
using ibex4.renderer;
using ibex4.logging;

namespace ibex4.imageloaders
{
	abstract class VariableQualityImageLoader : BaseImageLoader
	{
		public const float HIGHEST_QUALITY =  100L;
		public const float MIDDLE_QUALITY  =  60L;
		public const float LOWEST_QUALITY  =  1L;
		public const float DEFAULT_QUALITY =  HIGHEST_QUALITY;
		/// <summary>
		/// Stays -1 until setDPI is called; getDPI returns whatever was stored, with no range
		/// check.
		/// </summary>
		private int _userSpecifiedDPI	   =  -1;

		public VariableQualityImageLoader(byte[] data, string fileName): base(data, fileName)
		{			
		}
		protected long getQuality(RenderingContext rc)
		{
			// The settings have no image quality; every caller of ImageLoader asks for 100.
			return (long)DEFAULT_QUALITY;
		}

		public void setDPI(int dpi) 
		{
			_userSpecifiedDPI = dpi;
		}
		protected int getDPI() 
		{
			return _userSpecifiedDPI;
		}
		protected byte[] resample(RenderingContext rc, Bitmap bitmap)
		{
			EncoderParameters ep = new EncoderParameters();
			// The quality parameter is a long, and getQuality is called again for the log line, so
			// both report the same value, 100.
			ep.Param[0]           = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, getQuality(rc));
			ImageCodecInfo jIcInfo = getEncoderInfo("image/jpeg");
			
			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			bitmap.Save(ms, jIcInfo, ep);
			byte[] result = ms.ToArray();
			if  (result != null) 
			{
				StringBuilder tempBuf = new StringBuilder();							
				tempBuf.AppendFormat("size of image {0} at quality {1} is {2} bytes", getFileName(), getQuality(rc), result.Length);
				Logger.getLogger().info(tempBuf.ToString());
			}							
			return result;								
		}
	}
}
