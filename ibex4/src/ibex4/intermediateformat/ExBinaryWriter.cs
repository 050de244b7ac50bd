/*
 * A BinaryWriter using UTF-8 that exposes Write7BitEncodedInt under its own name and reports the
 * stream's current byte position.
 */
using System.IO;
using System.Text;

namespace ibex4.intermediateformat
{
    class ExBinaryWriter : BinaryWriter
    {
        public ExBinaryWriter(Stream stream) : base(stream, new UTF8Encoding()) { }

        public void xWrite7BitEncodedInt(int value)
        {
            Write7BitEncodedInt(value);
        }

        public long getCurrentPosition()
        {
            // Seeking zero bytes from the current position moves nothing and returns where the
            // stream stands.
            return Seek(0, SeekOrigin.Current);
        }
    }
}
