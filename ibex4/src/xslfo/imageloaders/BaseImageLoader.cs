/*
 * Holds a loaded image file's raw bytes through BinaryFile and leaves it to each subclass's Load
 * to turn them into a logical image. Subclasses get two helpers: a prefix byte comparison for
 * checking signatures, and a lookup of an installed GDI+ encoder by MIME type.
 */
using System;
using System.Drawing.Imaging;
using torbera.export;
using torbera.logging;
using xslfo.collections;
using xslfo.constants;
using xslfo.renderer;
using xslfo.utils;
using ClipRect = xslfo.logical.ClipRect;

namespace xslfo.imageloaders
{
	internal abstract class BaseImageLoader : BinaryFile
	{
		public BaseImageLoader(byte[] data, string fileName) : base(data, fileName)
		{
		}

		public abstract torbera.logical.LogicalImage Load( xslfo.renderer.RenderingContext rc, bool convertPNGToJPEG );

		/// <summary>
		/// Only the first min(a.Length, b.Length) bytes are compared, so a shorter array that is a
		/// prefix of the other matches, and an empty array matches anything.
		/// </summary>
		protected static bool partialMatch(byte[] a, byte[] b)
		{
			int lim = System.Math.Min(a.Length, b.Length);

			for (int i = 0; i < lim; i++)
			{
				if (a[i] != b[i])
				{
					return false;
				}
			}
			return true;
		}

    protected ImageCodecInfo getEncoderInfo(String type)
    {
      ImageCodecInfo[] encoders;
      encoders = ImageCodecInfo.GetImageEncoders();

      // GetImageEncoders returns a one-dimensional array, so GetLength(0) is just its length.
      int j = encoders.GetLength(0);
      if (j == 0)
      {
        Logger.getLogger().severe("No image codecs found");
        return null;
      }
      
      // Returns null in two cases: when no codecs are installed, which is logged as severe, and
      // when no encoder's MimeType equals type exactly (case-sensitive).
      foreach(ImageCodecInfo enc in encoders)
      {
        if (enc.MimeType == type)
          return enc;
      }
      return null;
    }
	}
}
