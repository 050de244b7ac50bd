using System.IO;
using ibex4.zip;
using ICSharpCode.SharpZipLib.Zip.Compression;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;

namespace ibex4.destinations.pdf;

/// <summary>
/// Flate compression for stream data in the output files.
/// </summary>
internal class Flate
{
    /** Compresses an array of bytes with flate.
     * The files are written in PDF
     * 'flatedecode' format.
     * 
     * @param data		the data to be compressed
     * @return			the compressed data
     */

    public static byte[] compress(byte[] data)
    {
        MemoryStream stream = new MemoryStream();
        DeflaterOutputStream zip = new DeflaterOutputStream(stream);
        zip.Write(data, 0, data.Length);
        zip.Close();
        zip = null;
        return stream.ToArray();
    }

    public static byte[] compress(Deflater deflater, byte[] data)
    {
        // The deflater is reset first so that no state from an earlier call is carried into this
        // stream.
        deflater.Reset();
        MemoryStream stream = new MemoryStream();
        DeflaterOutputStream zip = new DeflaterOutputStream(stream, deflater);
        zip.Write(data, 0, data.Length);
        // Closing the zip stream writes the rest of the compressed data before the buffer is read.
        zip.Close();
        zip = null;
        return stream.ToArray();
    }

    public static byte[] uncompress(byte[] data)
    {
        MemoryStream stream = new MemoryStream();
        InflaterInputStream zip = new InflaterInputStream(new MemoryStream(data));
        zip.CopyTo(stream);
        zip.Close();
        zip = null;
        return stream.ToArray();
    }
}
