using System.IO;
using System.Text;

namespace ibex4.intermediateformat
{
    /// <summary>
    /// Writes the records of the intermediate file. Integers are 7-bit encoded, so the small
    /// marker and id values take one byte. A string is its UTF-8 byte count followed by the bytes,
    /// and a count of -1 stands for null. IntermediateFormatReader reads the same layout back.
    /// </summary>
    class IntermediateFormatWriter
    {
        private ExBinaryWriter _writer;

        /// <summary>
        /// Creates or truncates the file. Readers may open it while it is still being written.
        /// </summary>
        public IntermediateFormatWriter(string temp_file_name)
        {
            FileStream stream = new FileStream(temp_file_name, FileMode.Create, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete);
            _writer = new ExBinaryWriter(stream);
        }

        public void writeInt(int value)
        {
            _writer.xWrite7BitEncodedInt(value);
        }

        public void writeString(string value)
        {
            if (value == null)
            {
                _writer.xWrite7BitEncodedInt(-1);
                return;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            _writer.xWrite7BitEncodedInt(bytes.Length);
            _writer.Write(bytes);
        }

        /// <summary>
        /// The offset the next record will be written at, as recorded in the headers.
        /// </summary>
        public long getCurrentPosition()
        {
            return _writer.getCurrentPosition();
        }

        public void flush()
        {
            if (_writer != null)
            {
                _writer.Flush();
            }
        }

        /// <summary>
        /// Flushes and releases the file. A second call does nothing.
        /// </summary>
        public void close()
        {
            if (_writer != null)
            {
                _writer.Close();
                _writer = null;
            }
        }
    }
}
