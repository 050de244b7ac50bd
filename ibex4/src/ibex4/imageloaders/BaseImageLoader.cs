using ibex4.io;
using ibex4.logging;
using ibex4.logical;
using ibex4.renderer;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;

namespace ibex4.imageloaders
{
    /// <summary>
    /// Base class for creating logical images from a generic resourece.
    /// </summary>
    abstract class BaseImageLoader : BinaryFile
    {
        protected byte[] _raw_alpha_bytes = null;

        public BaseImageLoader(byte[] data, string fileName)
            : base(data, fileName)
        {
        }
        public abstract List<LogicalImage> Load(RenderingContext rc, ibex4.logical.ObjectWithAttributes containing_fo, bool convertPNGToJPEG, int selectedPage);

        /// <summary>
        /// Select two arrays as identical until one of them reaches its end.  Return whether they matched up until
        /// then.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        protected static bool partialMatch(byte[] a, byte[] b) 
        {
	        // Compares only the shorter length, so an empty array matches anything.
	        int g = Math.Min(a.Length,b.Length);
	        for (int m = 0; m < g; m++)
            {
		        if (a[m] != b[m])
                {
			        return false;
		        }
	        }
	        return true;
        }

        /// <summary>
        /// From https://msdn.microsoft.com/en-us/library/3a781575%28v=vs.110%29.aspx
        /// Return an encoder according to type string.  Do not call unless type is supported.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        protected ImageCodecInfo getEncoderInfo(string type)
        {
            // Returns the first encoder whose MIME type matches exactly (for example "image/png"),
            // or null when none matches.
            ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
            int num = encoders.GetLength(0);
            if (num == 0)
            {
                Logger.getLogger().severe("No image codecs found");
                return null;
            }
            foreach (var encoder in encoders)
            {
                if (encoder.MimeType == type)
                {
                    return encoder;
                }
            }
            return null;
        }
    }
}
