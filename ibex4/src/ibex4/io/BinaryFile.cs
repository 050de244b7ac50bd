/*
 * Wraps a byte array with a single cursor, _offset, and reads and writes big-endian integers at
 * it. Each sequential read or put works at _offset and then advances it by the width of the value.
 * The overloads that take a position save _offset, work at that position and restore it, so they
 * never move the cursor. Multi-byte reads copy the bytes into a scratch array in reverse before
 * calling BitConverter, which turns the file's high-byte-first order into the right value on a
 * little-endian host. Only setOffset checks bounds; any other access past the end throws from the
 * array itself.
 */
using ibex4.exceptions;
using System;

namespace ibex4.io
{
    /// <summary>
    /// Base class for hanlding binary image files.
    /// </summary>
    abstract class BinaryFile
    {
        private string _fileName = null;
        /// <summary>
        /// raw data from the file
        /// </summary>
        protected byte[] _data = null;
        /// <summary>
        /// for reading binaries off the beginning
        /// </summary>
        public int _offset = 0;

        public string getFileName() { return _fileName; }
        public BinaryFile() 
        { 
        }
        /// <summary>
        /// A null stream leaves _data null, so getCapacity returns 0 but every read, put or
        /// setOffset throws until setCapacity allocates a buffer.
        /// </summary>
        public BinaryFile(byte[] stream, string fileName)
        {
            _fileName = fileName;
            if (stream != null)
            {
                _data = stream;
            }
        }
        /// <summary>
        /// Example: bytes 00 00 01 02 at _offset are copied in reverse as 02 01 00 00, which
        /// BitConverter reads as 258, and _offset then moves on by 4.
        /// </summary>
        public uint readUnsignedLong32()
        {                        
            byte[] a = new byte[4];
            a[0] = _data[_offset + 3];
            a[1] = _data[_offset + 2];
            a[2] = _data[_offset + 1];
            a[3] = _data[_offset];
            uint ret = BitConverter.ToUInt32(a, 0);
            _offset += 4;
            return ret;
        }
        /// <summary>
        /// Uses the same byte reversal as readUnsignedLong32, so bytes FF FF FF FE read as -2.
        /// </summary>
        public int readSignedLong32()
        {
            byte[] a = new byte[4];
            a[0] = _data[_offset + 3];
            a[1] = _data[_offset + 2];
            a[2] = _data[_offset + 1];
            a[3] = _data[_offset];
            int ret = BitConverter.ToInt32(a, 0);
            _offset += 4;
            return ret;
        }
        public void setFileName(string s) { _fileName = s; }
        public byte readUnsignedByte()
        {
            return _data[_offset++];
        }
        public byte readByte() { return _data[_offset++]; }
        /// <summary>
        /// High byte first: bytes 12 34 give 0x1234, which is 4660, and _offset advances by 2.
        /// </summary>
        public UInt16 readUnsignedShort16()
        {                        
            byte[] a = new byte[2];
            a[0] = _data[_offset + 1];
            a[1] = _data[_offset];
            UInt16 ret = BitConverter.ToUInt16(a, 0);
            _offset += 2;
            return ret;
        }
        /// <summary>
        /// Reads at pos and leaves _offset where it is.
        /// </summary>
        public UInt16 readUnsignedShort16(int pos)
        {                        
            byte[] a = new byte[2];
            a[0] = _data[pos + 1];
            a[1] = _data[pos];
            UInt16 ret = BitConverter.ToUInt16(a, 0);
            return ret;
        }        
        /// <summary>
        /// b1 is passed as the low byte and b2 as the high byte, so bytes FF 9C at _offset read as
        /// 0xFF9C, which is -100.
        /// </summary>
        public Int16 readSignedShort16()
        {
            byte b1 = _data[_offset + 1];
            byte b2 = _data[_offset];
            Int16 ret = BitConverter.ToInt16(new byte[] { b1, b2 }, 0);
            _offset += 2;
            return ret;
        }
        public byte[] getData() { return _data; }
        /// <summary>
        /// Copies len bytes starting at _offset into a new array. If fewer than len bytes remain,
        /// Array.Copy throws before _offset is moved.
        /// </summary>
        public byte[] readBytes(int len)
        {
            byte[] ret = new byte[len];
            Array.Copy(_data, _offset, ret, 0, len);
            _offset += len;
            return ret;
        }

        public int getCapacity()
        {
            if (_data == null)
            {
                return 0;
            }
            return _data.Length;
        }
        /// <summary>
        /// A value of exactly _data.Length is accepted and places the cursor just past the last
        /// byte, where any further read or put throws.
        /// </summary>
        public void setOffset(int p)
        {
            if (p < 0 || p > _data.Length)
            {
                throw new IbexException("attempted to set _data position to invalid value");
            }
            _offset = p;
        }
        public int getOffset()
        {
            return _offset;
        }
        /// <summary>
        /// Replaces _data with a new zero-filled buffer of n bytes and discards the old contents.
        /// _offset is not reset, so callers position the cursor themselves.
        /// </summary>
        public void setCapacity(int n)
        {          
            try
            {
                _data = new byte[n];
            }
            catch (OutOfMemoryException e)
            {                
                throw e;
            }
        }
        public void putByte(byte b)
        {
            _data[_offset] = b;
            _offset++;
        }
        public void putByte(int pos, byte value)
        {
            int existing_pos = _offset;
            _offset = pos;
            putByte(value);
            _offset = existing_pos;
        }
        /// <summary>
        /// Writes only the low 16 bits of s, high byte first: 0x1234 becomes 12 34, and any higher
        /// bits of s are dropped.
        /// </summary>
        public void putUShort(int s)
        {
            byte top_byte = (byte)((s >> 8) & 0xFF);
            byte bot_byte = (byte)(s & 0xFF);
            putByte(top_byte);
            putByte(bot_byte);
        }
        public void putUShort(int pos, int s)
        {
            int existing_pos = _offset;
            _offset = pos;
            byte top_byte = (byte)((s >> 8) & 0xFF);
            byte bot_byte = (byte)(s & 0xFF);
            putByte(top_byte);
            putByte(bot_byte);
            _offset = existing_pos;
        }
        /// <summary>
        /// Writes s as four bytes, most significant first, and advances _offset by 4; -2 is written
        /// as FF FF FF FE.
        /// </summary>
        public void putULong(int s)
        {
            byte top_byte = (byte)((s >> 24) & 0xFF);
            byte top_middle_byte = (byte)((s >> 16) & 0xFF);
            byte bottom_middle_byte = (byte)((s >> 8) & 0xFF);
            byte bot_byte = (byte)(s & 0xFF);
            putByte(top_byte);
            putByte(top_middle_byte);
            putByte(bottom_middle_byte);
            putByte(bot_byte);
        }
        public void putULong(int pos, int value)
        {
            int existing_pos = _offset;
            _offset = pos;
            putULong(value);
            _offset = existing_pos;
        }
        /// <summary>
        /// Each char becomes one ASCII byte, so _offset advances by arg.Length. If arg is null or
        /// its bytes do not fit after _offset, the exception is swallowed and _offset is not
        /// advanced.
        /// </summary>
        public void putString(string arg)
        {
            try
            {
                System.Text.Encoding.ASCII.GetBytes(arg, 0, arg.Length, _data, _offset);
                _offset += arg.Length;
            }
            catch (Exception)
            {
            }
        }
        public void putString(int pos, string arg)
        {
            int existing_pos = _offset;
            _offset = pos;
            putString(arg);
            _offset = existing_pos;
        }
        /// <summary>
        /// For PDF binary images, pad the contents to a 4-byte boundary.
        /// </summary>
        public void pad4()
        {
            // Example: at offset 10, rem is (4 - 2) % 4 = 2, so two zero bytes bring the cursor to
            // 12. At offset 12, rem is (4 - 0) % 4 = 0 and nothing is written.
            int rem = (4 - _offset % 4) % 4;
            for (int n = 0; n < rem; n++)
            {
                putByte((byte)0);
            }
        }
    }
}
