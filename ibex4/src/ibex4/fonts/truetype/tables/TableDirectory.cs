/*
 * Keeps the table directory of a TrueType font, mapping each table tag to a TableDirectoryEntry
 * that holds its offset, length and checksum. While reading, entries are added by tag and looked
 * up to find where each table lives. A missing table makes getOffsetForTable throw but makes
 * getLengthForTable return 0. For writing, calculateTableChecksums has to run before write,
 * because write copies each entry's stored checksum into the directory, which starts at byte 12 of
 * the in-memory file.
 */
using System.Collections;
using ibex4.collections;
using ibex4.exceptions;
using ibex4.logging;

namespace ibex4.fonts.truetype.tables
{
	internal class TableDirectory
	{
		/// <summary>
		/// Keyed by table tag; addDirectoryEntry keeps the tags unique.
		/// </summary>
		private GenericMap _entries = new GenericMap();
		private int _numTablesRead=0;
		public long searchRange;
		public long entrySelector;
		public long rangeShift;

		public void setNumTablesRead(int count)
		{
			_numTablesRead  = count;
		}
		public int getNumTables()
		{
			// A count set by setNumTablesRead takes priority; 0 means no count was set, so the
			// number of entries is used instead.
			if (_numTablesRead != 0)
			{
				return _numTablesRead;
			}
			else if (_entries != null)
			{
				return _entries.Count;
			}
			return 0;
		}
		public bool tableExists(string name)
		{
			TableDirectoryEntry e = getEntry(name);
			return !(e == null);
		}
		public int getOffsetForTable(string name)
		{
			TableDirectoryEntry e = getEntry(name);
			if (e != null)
			{
				return e.getOffsetOfTable();
			}
			Logger.getLogger().fine("Table "+name+" not found in true type font file");
			throw new NoSuchTableException(name);
		}
		public int getLengthForTable(string name)
		{
			TableDirectoryEntry e = getEntry(name);
			if (e != null)
			{
				return e.getLength();
			}
			return 0;
		}

		public TableDirectoryEntry getEntry(string name)
		{
			if (name == null)
			{
				return null;
			}
			return (TableDirectoryEntry)_entries[name];
		}

		public TableDirectoryEntry addDirectoryEntry(string name)
		{
			if (getEntry(name) != null)
			{
				throw new IbexException("Attempted to add duplicate "+name+ " table to TTF header ");
			}

			TableDirectoryEntry e = new TableDirectoryEntry(name);
			_entries[name] = e;
			return e;
		}

		public int getTableCount()
		{
			return _entries.Count;
		}

		public void calculateTableChecksums(TTFileInMemory file)
		{
			foreach (DictionaryEntry key in _entries)
			{
				TableDirectoryEntry zz = (TableDirectoryEntry)key.Value;
				zz.calculateChecksum(file);
			}
		}
		public void write(TTFileInMemory file)
		{
			int ofs = file.getOffset();
			file.setOffset(12);
			foreach (DictionaryEntry key in _entries)
			{
				TableDirectoryEntry zz = (TableDirectoryEntry)key.Value;
				zz.write(file);
			}
			file.setOffset(ofs);
		}
	}
}
