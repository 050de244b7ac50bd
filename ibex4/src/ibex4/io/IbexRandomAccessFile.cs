/*
 * Wraps a FileStream with a UTF-8 BinaryWriter and BinaryReader that share the stream and its
 * position. open must run before any other method, and it creates only the writer or reader that
 * the flags ask for. writeString uses BinaryWriter's length-prefixed format, and readString reads
 * it back by decoding the 7-bit length and then the UTF-8 bytes. close releases everything and
 * clears the fields so the object can be opened again.
 */
namespace ibex4.io {
    
    using System;
    using System.IO;
    using System.Text;
    using ibex4.utils.helpers;
    
    internal class IbexRandomAccessFile {
        private System.IO.FileStream _impl;
        private BinaryWriter _writer;
        private BinaryReader _reader;
        private char[] _readStringBuffer = new char[128];
      
        public void open(String name, bool create, bool read, bool write) {
            // create uses FileMode.Create, which truncates an existing file; otherwise
            // FileMode.Open, which throws if the file does not exist.
            FileMode mode = FileMode.Create;
            if (create==true) {
                mode=FileMode.Create;
            }
            else {
                mode=FileMode.Open;
            }
            FileAccess access = FileAccess.Read;
            // Read plus write gives ReadWrite and read alone gives Read; every other combination,
            // including neither flag, gives Write.
            if (read==true && (write!=false)) {
                access = FileAccess.ReadWrite;
            }
            else if (read==true) {
                access = FileAccess.Read;
            }
            else {
                access = FileAccess.Write;
            }
            _impl = new FileStream(name, mode, access);
            // Writer and reader wrap the same stream, so writes and reads move one shared
            // position.
            if (write) {
                _writer = new BinaryWriter(_impl, Encoding.UTF8);
            }
            if (read) {
                _reader = new BinaryReader(_impl, Encoding.UTF8);
            }
        }
        
        public void write(int value) {
            _writer.Write(value);
        }
        
        public void writeString(String value) {
            // BinaryWriter writes the UTF-8 byte length as a 7-bit encoded integer before the
            // bytes, which is the layout readString expects.
            _writer.Write(value);
        }
        
        public void flush() {
            if (_writer != null) {
                _writer.Flush();
            }
        }
        
        public void close() {
            // Closing the writer also closes the underlying stream; the later Close calls on an
            // already closed stream are allowed.
            if (_writer != null) {
                _writer.Close();
            }
            if (_reader != null) {
                _reader.Close();
            }
            if (_impl != null) {
                _impl.Close();
            }
            _writer = null;
            _reader = null;
            _impl = null;
        }
        
        public long getCurrentPosition() {
            return _impl.Seek(0, SeekOrigin.Current);
        }
        
        public void seekFromBeginning(long offset) {
            _impl.Seek(offset, SeekOrigin.Begin);
        }
        
        public byte readByte() {
            return _reader.ReadByte();
        }
        
        public int readInt() {
            return _reader.ReadInt32();
        }
        
        /// <summary>
        /// For bytes 0x96 0x01: 0x96 has the high bit set and gives 22, then 0x01 gives 1 shifted
        /// by 7, which is 128, and the result is 150.
        /// </summary>
        private int read7BitEncodedInt() {
            // Read out an Int32 7 bits at a time.  The high bit 
            // of the byte when on means to continue reading more bytes. 
            int count = 0;
            int shift = 0;
            byte b;
            do {
                // read a byte
                b = this.readByte();
                // strip the top bit
                count |= (b & 127) << shift;
                shift += 7;
            }
            while ((b & 128) != 0);
            return count;
        }
        
        public String readString() {
            int len = read7BitEncodedInt();
            if (_readStringBuffer.Length < len) {
                _readStringBuffer = new char[len];
            }
            // len counts bytes, not characters, so the whole byte run is read before decoding it
            // as UTF-8.
            byte []buff = new byte[len];
            for (int loop = 0; loop < len; loop++) {
                buff[loop] = this.readByte();
            }
            String s = ByteHelper.getUTF8String(buff);
            return s;
        }
    }
}
