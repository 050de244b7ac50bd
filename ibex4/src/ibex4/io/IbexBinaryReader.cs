using System.IO;
using System.Text;
using ibex4.destinations.pdf;

namespace ibex4.io
{
    /// <summary>
    /// Reads the values written by IbexBinaryWriter, in the same order and widths.
    /// </summary>
    class IbexBinaryReader : BinaryReader
    {
        public IbexBinaryReader(Stream stream) : base(stream, new UTF8Encoding()) { }

        /// <summary>
        /// Returns null when the flag written before the string is false.
        /// </summary>
        public override string ReadString()
        {
            if (!ReadBoolean())
            {
                return null;
            }
            return base.ReadString();
        }

        /// <summary>
        /// Fills the given transform in place.
        /// </summary>
        public void readTransform(Transform transform)
        {
            transform.m11 = ReadSingle();
            transform.m12 = ReadSingle();
            transform.m21 = ReadSingle();
            transform.m22 = ReadSingle();
            transform.dx = ReadSingle();
            transform.dy = ReadSingle();
        }
    }
}
