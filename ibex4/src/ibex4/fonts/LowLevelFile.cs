using System;
using System.Text;
using ibex4.renderer;

namespace ibex4.fonts
{
	/// <summary>
	/// A font file held in memory as bytes, with a current offset that the read and put methods
	/// move on. TrueType values are big-endian; the Type 1 (PFM) values are little-endian.
	/// </summary>
	internal class LowLevelFile
	{
		protected byte[] _data;
		protected int _offset;

		protected void loadData(RenderingContext rc, string fileName)
		{
			// With a font callback set, the name is the identifier the callback turns into bytes.
			IFontCallback callback = rc == null ? null : rc.getFontCallback();
			_data = callback != null ? callback.getFont(fileName) : System.IO.File.ReadAllBytes(fileName);
			_offset = 0;
		}

		public byte[] getData()
		{
			return _data;
		}

		public int getOffset()
		{
			return _offset;
		}

		public void setOffset(int offset)
		{
			_offset = offset;
		}

		public byte readByte()
		{
			return _data[_offset++];
		}

		public int readUnsignedByte()
		{
			return _data[_offset++] & 0xFF;
		}

		public int readUnsignedShort()
		{
			return (readUnsignedByte() << 8) | readUnsignedByte();
		}

		public short readShort()
		{
			return (short) readUnsignedShort();
		}

		/// <summary>
		/// Reads at the given position without moving the current offset.
		/// </summary>
		public int readUnsignedShort(int pos)
		{
			return ((_data[pos] & 0xFF) << 8) | (_data[pos + 1] & 0xFF);
		}

		public short readShort(int pos)
		{
			return (short) readUnsignedShort(pos);
		}

		public int readUnsignedFWord()
		{
			return readUnsignedShort();
		}

		public long readUnsignedLong()
		{
			return ((long) readUnsignedShort() << 16) | (long) readUnsignedShort();
		}

		public long readLong()
		{
			return (int) readUnsignedLong();
		}

		/// <summary>
		/// A 16.16 fixed point number: signed integer part, then the fraction in 1/65536.
		/// </summary>
		public double readFixed1616()
		{
			int mantissa = readShort();
			int fraction = readUnsignedShort();
			return mantissa + fraction / 65536.0;
		}

		public string readString(int len)
		{
			string s = Encoding.GetEncoding(1252).GetString(_data, _offset, len);
			_offset += len;
			return s;
		}

		/// <summary>
		/// len is the length in bytes of UTF-16 big-endian text.
		/// </summary>
		public string readUnicodeString(int len)
		{
			string s = Encoding.BigEndianUnicode.GetString(_data, _offset, len);
			_offset += len;
			return s;
		}

		public string read4ByteAnsiString()
		{
			return readString(4);
		}

		public string readZeroTerminatedString()
		{
			int start = _offset;
			while (_offset < _data.Length && _data[_offset] != 0)
			{
				_offset++;
			}
			string s = Encoding.GetEncoding(1252).GetString(_data, start, _offset - start);
			if (_offset < _data.Length)
			{
				_offset++; // the terminating zero
			}
			return s;
		}

		public int readType1WORD()
		{
			return readUnsignedByte() | (readUnsignedByte() << 8);
		}

		public int readType1SHORT()
		{
			return (short) readType1WORD();
		}

		public int readType1DWORD()
		{
			return readType1WORD() | (readType1WORD() << 16);
		}

		public void putByte(int offset, int value)
		{
			_data[offset] = (byte) value;
		}

		public void putUShort(int value)
		{
			putUShort(_offset, value);
			_offset += 2;
		}

		public void putUShort(int offset, int value)
		{
			_data[offset] = (byte) (value >> 8);
			_data[offset + 1] = (byte) value;
		}

		public void putULong(long value)
		{
			putULong(_offset, value);
			_offset += 4;
		}

		public void putULong(int offset, long value)
		{
			_data[offset] = (byte) (value >> 24);
			_data[offset + 1] = (byte) (value >> 16);
			_data[offset + 2] = (byte) (value >> 8);
			_data[offset + 3] = (byte) value;
		}

		public void putString(string s)
		{
			for (int i = 0; i < s.Length; i++)
			{
				_data[_offset++] = (byte) s[i];
			}
		}

		/// <summary>
		/// Writes zeros up to the next multiple of 4, where each TrueType table starts.
		/// </summary>
		public void pad4()
		{
			while (_offset % 4 != 0)
			{
				_data[_offset++] = 0;
			}
		}

		/// <summary>
		/// The sfnt version 1.0 that starts a TrueType file.
		/// </summary>
		public void writeSignature()
		{
			putULong(0x00010000L);
		}
	}
}
