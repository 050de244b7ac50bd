/*
 * Zlib-style compression helpers for PDF stream data: compress produces the deflated bytes, and
 * uncompress turns them back into the original bytes.
 */
using System.IO;
using xslfo.zip;


namespace torbera.destinations.pdf
{
	internal class Flate
	{
		
		public static byte[] compress( byte[] data )
		{
			
			
			MemoryStream btos = new MemoryStream();
			xslfo.zip.DeflaterOutputStream d = new DeflaterOutputStream(btos);
			d.Write(data,0,data.Length);
			d.Close();
			d = null;

			return btos.ToArray();
		}


		public static byte[] uncompress( byte[] data )
		{
			MemoryStream btos = new MemoryStream();
			// The two-byte zlib header that compress writes is skipped; DeflateStream reads the
			// deflate data after it.
			System.IO.Compression.DeflateStream d = new System.IO.Compression.DeflateStream(
				new MemoryStream(data, 2, data.Length - 2), System.IO.Compression.CompressionMode.Decompress);
			// The input must be at least two bytes long; the rest is inflated in 4096-byte chunks
			// into a growing memory buffer.
			byte[] buf = new byte[4096];
			int n;
			while ((n = d.Read(buf,0,buf.Length)) > 0)
			{
				btos.Write(buf,0,n);
			}
			d.Close();
			d = null;
			return btos.ToArray();

		}


	}

}
