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
			xslfo.zip.DeflaterOutputStream d = new DeflaterOutputStream(btos);
			d.Write(data,0,data.Length);
			d.Flush();
			d.Close();
			d = null;
			return btos.ToArray();

		}


	}

}
