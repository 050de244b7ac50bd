using System.IO;
using System.Text;

namespace ibex4.intermediateformat
{
    /// <summary>
    /// Reads the records written by IntermediateFormatWriter. Each IFIterator owns one reader,
    /// so several iterators can read the same file at different offsets.
    /// </summary>
    class IntermediateFormatReader : BinaryReader
    {
        public IntermediateFormatReader(string temp_file_name)
            : base(new FileStream(temp_file_name, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete), new UTF8Encoding())
        {
        }

        public void seekFromBeginning(long offset)
        {
            BaseStream.Seek(offset, SeekOrigin.Begin);
        }

        public long getCurrentPosition()
        {
            return BaseStream.Position;
        }

        public int readInt()
        {
            return Read7BitEncodedInt();
        }

        /// <summary>
        /// A count of -1 gives null. A file that ends inside the string throws EndOfStreamException.
        /// </summary>
        public string readString()
        {
            int length = Read7BitEncodedInt();
            if (length < 0)
            {
                return null;
            }
            byte[] bytes = ReadBytes(length);
            if (bytes.Length != length)
            {
                throw new EndOfStreamException();
            }
            return Encoding.UTF8.GetString(bytes);
        }

        public void close()
        {
            Close();
        }
    }
}
