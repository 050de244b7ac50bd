/*
 * Holds one TrueType table record (its tag, checksum, offset and length), computes the checksum
 * from the in-memory file, and writes the record at the file's current position.
 */
using xslfo.collections;
using xslfo.constants;
using xslfo.destinations.pdf.writers;
using xslfo.exceptions;
using xslfo.formattingobjects;
using xslfo.formattingobjects.lists;
using xslfo.fonts;
using xslfo.fonts.charsets;
using xslfo.fonts.encodings;
using xslfo.fonts.metrics;
using xslfo.fonts.truetype;
using xslfo.fonts.truetype.tables;
using xslfo.instructions;
using xslfo.interfaces;
using xslfo.layout;
using xslfo.logging;
using xslfo.logical;
using xslfo.properties.enums;
using xslfo.properties.generated;
using xslfo.properties.support;
using xslfo.properties.types;
using xslfo.renderer;
using xslfo.utils;
using xslfo.xml;
using xslfo.xml.tags;

namespace torbera.fonts.truetype.tables
{
	internal class TableDirectoryEntry
	{
		private string tag_;
		private int checksum_;
		private int offsetOfTable_;
		private int lengthOfTable_;
	
		public TableDirectoryEntry(string name)
		{
			tag_ = name;
		}
	
		public TableDirectoryEntry()
		{
		}

		public void setTag(string name)
		{
			tag_ = name;
		}
	
		public int getChecksum()
		{
			return checksum_;
		}
	
		public string getTag()
		{
			return tag_;
		}
	
		public int getLength()
		{
			return lengthOfTable_;
		}
	
		public int getOffsetOfTable()
		{
			return offsetOfTable_;
		}
	
		/// <summary>
		/// The setters take long values and narrow them to int.
		/// </summary>
		public void setOffsetOfTable(long off)
		{
			offsetOfTable_ = (int)off;
		}
	
		public void setLength(long len)
		{
			lengthOfTable_ = (int)len;
		}
		
		public void setChecksum(long value)
		{
			checksum_ = (int)value;
		}
	
		/// <summary>
		/// The checksum covers the length rounded up to a multiple of 4, so a 10-byte table is
		/// summed over 12 bytes, and the extra bytes are the table's zero padding.
		/// </summary>
		public void calculateChecksum(TTFileInMemory file)
		{
			int pad;
			int len = lengthOfTable_;
			if ((pad = (lengthOfTable_ % 4)) != 0)
			{
				len += 4 - pad; // null pad to a multiple of 4
			}
			checksum_ = (int)file.calculateChecksum(offsetOfTable_, 
				len);
		}
	
		/// <summary>
		/// Writes the tag, checksum, offset and length in that order at the current position;
		/// TableDirectory.write positions the file before calling this for each entry.
		/// </summary>
		public void write(TTFileInMemory file)
		{
			file.putString(tag_);
			file.putULong(checksum_);
			file.putULong(offsetOfTable_);
			file.putULong(lengthOfTable_);
		}
	}
}
