/*
 * Reads a Type 1 font in PFB form and splits it into its ASCII, encrypted and trailing segments.
 * load fills the inherited byte buffer, and parse must run before getFontData or the length
 * getters. A file whose first byte is not 0x80 is only logged as unsupported, which leaves all
 * segments null. getFontData concatenates the segments it read, so the three lengths add up to its
 * array length.
 */
using System;
using ibex4.constants;
using ibex4.logging;
using ibex4.renderer;

namespace ibex4.fonts
{
	/// <summary>
	/// Class to manage the PFB files
	/// </summary>
	internal class Type1PFBFile : LowLevelFile
	{
		/// <summary>The format for the segments in this file. Unlike a PFM file, all of the information in a PFB file is contained in the PFB file</summary>
		private type1_pdb_format _format;
		/// <summary>
		/// Null until parsePC runs; getFontData needs both this and the encrypted segment.
		/// </summary>
		private byte[] _ascii_segment;
		private byte[] _encrypted_segment;
		/// <summary>
		/// Stays null when the third length is zero or the file was not read as PC format.
		/// </summary>
		private byte[] _fixed_content_segment;

		public Type1PFBFile load(RenderingContext rc, string file_name)
		{
			loadData(rc, file_name);
			return this;
		}

		public void parse()
		{
			_offset = 0;
			// The first byte is read only to detect the format; parsePC does not rewind past it.
			int first_byte = readUnsignedByte();
			if  (first_byte == 0x80)
			{
				_format = type1_pdb_format.pc;
			}
			else
			{
				_format = type1_pdb_format.raw;
			}
			switch (_format)
			{
				case type1_pdb_format.pc:
					parsePC();
					break;
				default:
					parseRAW();
					break;
			}
		}

		private void parseRAW()
		{
			Logger.getLogger().info("RAW format Type 1 font files are not supported");
		}

		private void parsePC()
		{
			// Skips the segment-type byte that follows the 0x80 marker consumed in parse.
			readUnsignedByte();
			int field_length = readType1DWORD();
			_ascii_segment = readSegment(field_length);

			// Each later segment starts with its own marker byte and type byte, and both are
			// skipped.
			readUnsignedByte();
			readUnsignedByte();
			field_length = readType1DWORD();
			_encrypted_segment = readSegment(field_length);

			readUnsignedByte();
			readUnsignedByte();
			field_length = readType1DWORD();
			// A zero third length means no trailing segment.
			if (field_length > 0)
			{
				_fixed_content_segment = readSegment(field_length);
			}
		}

		private byte[] readSegment(int field_length)
		{
			// Rejects a negative length or one longer than the bytes left. For example, with 100
			// bytes and an offset of 6, a length of 95 throws and 94 is accepted.
			if (field_length < 0 || field_length > _data.Length - _offset)
			{
				throw new Exception("invalid segment length " + field_length + " in Type 1 font file");
			}
			byte[] segment = new byte[field_length];
			Array.Copy(_data, _offset, segment, 0, field_length);
			// Advancing the offset puts the next read at the following segment's header.
			_offset += field_length;
			return segment;
		}

		public byte[] getFontData()
		{
			// The stream is sized to the total length, so the null check here must match the one
			// before the third write.
			System.IO.MemoryStream os = new System.IO.MemoryStream(_ascii_segment.Length + _encrypted_segment.Length + (_fixed_content_segment != null ? _fixed_content_segment.Length : 0));
			os.Write(_ascii_segment, 0, _ascii_segment.Length);
			os.Write(_encrypted_segment, 0, _encrypted_segment.Length);
			if (_fixed_content_segment != null)
			{
				os.Write(_fixed_content_segment, 0, _fixed_content_segment.Length);
			}
			return os.ToArray();
		}

		/// <summary>
		/// Length of the ASCII part, or 0 before parsing.
		/// </summary>
		public int getLength1()
		{
			if (_ascii_segment != null)
			{
				return _ascii_segment.Length;
			}
			return 0;
		}
		public int getLength2()
		{
			if (_encrypted_segment != null)
			{
				return _encrypted_segment.Length;
			}
			return 0;
		}
		public int getLength3()
		{
			if (_fixed_content_segment != null)
			{
				return _fixed_content_segment.Length;
			}
			return 0;
		}
	}
}
