using System.IO;
using System.Text;
using ibex4.destinations.pdf;

namespace ibex4.io
{
    /// <summary>
    /// Writes cached layout values. Strings may be null: a flag comes first and the string only
    /// follows when it is set. IbexBinaryReader reads the same layout back.
    /// </summary>
    class IbexBinaryWriter : BinaryWriter
    {
        public IbexBinaryWriter(Stream stream) : base(stream, new UTF8Encoding()) { }

        public void WriteInt32(int value)
        {
            Write(value);
        }

        public void WriteSingle(float value)
        {
            Write(value);
        }

        public void WriteBool(bool value)
        {
            Write(value);
        }

        public void WriteString(string value)
        {
            Write(value != null);
            if (value != null)
            {
                Write(value);
            }
        }

        /// <summary>
        /// The six matrix values, in the order m11, m12, m21, m22, dx, dy.
        /// </summary>
        public void writeTransform(Transform transform)
        {
            Write(transform.m11);
            Write(transform.m12);
            Write(transform.m21);
            Write(transform.m22);
            Write(transform.dx);
            Write(transform.dy);
        }
    }
}
