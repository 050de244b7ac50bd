/*
 * Wraps a byte array with one cursor, _offset, which every sequential read and write both uses and
 * moves forward. Reads decode big-endian integers by reversing the bytes before BitConverter, and
 * writes emit the high byte first. The overloads that take a position either read at that index
 * without touching the cursor, or move the cursor there, write, and restore it. Indexing past the
 * array throws and is not checked beforehand.
 */
using System;
using System.Text;
using torbera.exceptions;

namespace xslfo.utils 
{
	/// <summary>
	///	contains some conveniences for reading binary files.
	/// For little-endian and big-endian
	/// </summary>
	internal abstract class BinaryFile
	{
		public string getFileName()
		{
			return _fileName;
		}

		private string _fileName;
		// numOfBytesInFile
		protected byte[] _data;
		public int _offset;

		public BinaryFile() {}
		/// <summary>
		/// With a null stream, _data stays unset, so getCapacity returns 0 and reads fail until
		/// setCapacity allocates a buffer.
		/// </summary>
		public BinaryFile(byte[] stream, string fileName) 
		{ 
			_fileName = fileName; 
			if (stream != null) 
			{
				_data = stream;
			}
		}

		public uint readUnsignedLong32()
		{			
			// Reversing the bytes gives big-endian decoding on little-endian hosts; for example,
			// bytes 00 00 01 02 yield 258.
			byte[] bytes = new byte[4] { _data[_offset + 3], _data[_offset + 2], _data[_offset + 1], _data[_offset] };
			uint num = System.BitConverter.ToUInt32(bytes, 0);
			_offset += 4;
			return num;
		}

		public int readSignedLong32()
		{			
			byte[] bytes = new byte[4] { _data[_offset + 3], _data[_offset + 2], _data[_offset + 1], _data[_offset] };
 			int num = System.BitConverter.ToInt32(bytes, 0);
			_offset += 4;
			return num;
		}

		public void setFileName( string s ) 
		{
			_fileName = s;
		}

		/// <summary>
		/// Identical to readByte; both return the byte at the cursor and advance the cursor by one.
		/// </summary>
		public byte readUnsignedByte()
		{
			return _data[ _offset ++ ];
		}

		public byte readByte()
		{
			return _data[ _offset ++ ];
		}

		
    /// <summary>
		/// big-endian format
    /// </summary>
    /// <returns></returns>
		public ushort readUnsignedShort16()
        {
			// For example, bytes 12 34 give 0x1234 = 4660, and the cursor advances by 2.
			byte[] bytes = new byte[2] { _data[_offset + 1], _data[_offset] };
			ushort num = System.BitConverter.ToUInt16(bytes, 0);
			_offset += 2;
			return num;
        }

		/// <summary>
		/// big-endian format
		/// </summary>
		/// <returns></returns>
		public ushort readUnsignedShort16(int pos)
		{
			// Reads at pos and leaves _offset unchanged.
			byte[] bytes = new byte[2] { _data[pos + 1], _data[pos] };
			ushort num = System.BitConverter.ToUInt16(bytes, 0);
			return num;
		}

    /// <summary>
		/// big-endian format
    /// </summary>
    /// <returns></returns>
		public short readSignedShort16()
        {
			byte high = _data[_offset + 1];
			byte low = _data[_offset];
			// Here high holds the second byte, so the reversed pair decodes big-endian; for
			// example, FF FE gives -2.
			short num = System.BitConverter.ToInt16(new byte[2] { high, low }, 0);
			_offset += 2;
			return num;
        }

		/// <summary>
		/// big-endian import format
		/// </summary>
		/// <returns></returns>
		public short readSignedShort16( int pos )
		{
			byte[] bytes = new byte[2] { _data[pos + 1], _data[pos] };
			short num = System.BitConverter.ToInt16(bytes, 0);
			return num;
		}

		public byte[] getData() 
		{
			return _data;
		}

		public byte[] readBytes( int len )
		{	
			byte[] retVal = new byte[len];
			// Array.Copy throws if fewer than len bytes remain, and then the cursor does not
			// advance.
			Array.Copy(_data, _offset, retVal, 0, len);
			_offset += len;
			return retVal;
		}

        public System.Int32 getCapacity() //const
        {
            return _data != null ? _data.Length : 0;
        }

		public void setOffset( int p )
		{ 
			// p equal to _data.Length is allowed and marks the end position; if _data is null,
			// reading its Length throws first.
			if( p < 0 || p > _data.Length )
			{
				throw new TORBERAException("attempted to set _data position to invalid value");
			}
			_offset = p;
		}

        public int getOffset()
        {
            return _offset;
        }

		public void setCapacity( int n ) 
		{
			try 
			{
				// Replaces the buffer with a zero-filled array and drops the old contents; _offset
				// is not reset.
				_data = new byte[n];
			}
			catch(OutOfMemoryException oom)
			{
				Console.WriteLine("OutOfMemory allocating " + n + " bytes");
				throw oom;
			}
			    
		}
		
		public void putByte( byte b ) 
		{
			// Writes in place without growing the buffer, so a write at capacity throws.
			_data[ _offset ] = b;
	      _offset ++;
		}

		public void putByte( int pos, byte value ) 
		{
			// save off original pos
			int saved = _offset;

			// set new pos
			_offset = pos;

			// If the write throws, the cursor is left at pos instead of being restored.
			putByte(value);

			// reset to saved pos
			_offset = saved;
		}
		public void putUShort( int s )
		{
			// Only the low 16 bits of s are written, high byte first; for example, 0x1234 writes
			// 12 then 34.
			byte b1 = (byte)(s >> 8 & 255);
			byte b2 = (byte)(s & 255);
			putByte( b1 );
			putByte( b2 );
		}

		public void putUShort( int pos, int s )
		{
			// save off original pos
			int saved = _offset;

			// set new pos
			_offset = pos;

			byte b1 = (byte)(s >> 8 & 255);
			byte b2 = (byte)(s & 255);
			putByte( b1 );
			putByte( b2 );

			// reset to saved pos
			_offset = saved;
		}
		
		public void putULong( int s ) 
		{
			// Big-endian, so 0x01020304 writes 01 02 03 04; a negative value writes its
			// two's-complement bytes.
			byte b1 = (byte)(s >> 24 & 255);
			byte b2 = (byte)(s >> 16 & 255);
			byte b3 = (byte)(s >> 8 & 255);
			byte b4 = (byte)(s & 255);

			putByte( b1 );
			putByte( b2 );
			putByte( b3 );
			putByte( b4 );
		}

		public void putULong( int pos, int value ) 
		{
			// save off original pos
			int saved = _offset;

			// set new pos
			_offset = pos;

			putULong(value);

			// reset to saved pos
			_offset = saved;
		}
		public void putString( string arg ) 
		{	
			try 
			{
				// Characters outside ASCII are encoded as '?'. If the call throws, for a null
				// string or too little room, the exception is swallowed and the cursor is not
				// advanced.
				System.Text.ASCIIEncoding.ASCII.GetBytes(arg, 0, arg.Length, _data, _offset);
				_offset += arg.Length;
			}
			catch (System.Exception) {}
		}

		public void putString( int pos, string arg ) 
		{
			// save off original pos
			int saved = _offset;

			// set new pos
			_offset = pos;

			putString( arg );

			// reset to saved pos
			_offset = saved;
		}

		public void pad4() 
		{
			// Zero bytes are written up to the next multiple of 4; for example, offset 5 gives
			// (4-1)%4 = 3 bytes, ending at 8, and offset 8 gives 0.
			int padding = (4 - _offset % 4) % 4;	
			for(int i=0; i < padding; i++) 
			{
				putByte((byte)0);
			}	
		}
	}
}
