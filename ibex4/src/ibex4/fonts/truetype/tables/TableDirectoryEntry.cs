/*
 * Holds one TrueType table directory record: tag, checksum, offset and length. calculateChecksum
 * fills in the checksum from the file's bytes, and write emits the four fields in that order.
 */
using ibex4.collections;
using ibex4.logging;

namespace ibex4.fonts.truetype.tables
{
	internal class TableDirectoryEntry
	{
		public TableDirectoryEntry(string name)
		{
			tag_ = name;
		}
		public TableDirectoryEntry()
		{
		}
		private string tag_;
		private int checksum_;
		private int offsetOfTable_;
		private int lengthOfTable_;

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

		public void calculateChecksum(TTFileInMemory file)
		{
			int actualLength = lengthOfTable_;
			// The length is rounded up to a multiple of 4 so the checksum covers the padded table.
			// For example, length 10 gives 10 % 4 = 2, so 12 bytes are summed, while a length of 8
			// stays 8.
			int addBytes = (lengthOfTable_ % 4);
			if (addBytes != 0)
			{
				actualLength += 4 - addBytes;
			}
			
			this.checksum_ = (int)file.calculateChecksum(offsetOfTable_, actualLength);
		}

		public void write(TTFileInMemory file)
		{
			file.putString(tag_);			
			file.putULong(checksum_);
			file.putULong(offsetOfTable_);
			file.putULong(lengthOfTable_);
		}
	}
}
