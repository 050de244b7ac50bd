/*
 * Keeps the table records of a TrueType font file being built in memory, keyed by table tag, and
 * writes them into the file header. Callers add an entry per tag and set its offset and length.
 * They then compute checksums over those byte ranges of the file. Finally they call write, which
 * fills the record area in place and leaves the file's current position unchanged.
 */
using System.Collections;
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
using torbera.exceptions;
using torbera.logging;

namespace torbera.fonts.truetype.tables
{
	internal class TableDirectory
	{
		private int numTablesRead_;
		public long searchRange = 0;
		public long entrySelector = 0;
		public long rangeShift = 0;
		private GenericMap entries_ = null;
	
		public void setNumTablesRead(int count)
		{
			numTablesRead_ = count;
		}
	
		/// <summary>
		/// A count recorded from parsing takes precedence over the number of entries held; zero
		/// means none was recorded, so the entry count is used instead.
		/// </summary>
		public int getNumTables()
		{
			if (numTablesRead_ != 0)
			{
				return numTablesRead_;
			}
			else if (entries_ != null)
			{
				return entries_.Count;
			}
			return 0;
		}
	
		public bool tableExists(string name)
		{
			TableDirectoryEntry te = getEntry(name);
			return !(null == te);
		}
		
		/// <summary>
		/// A missing table is logged and then thrown, whereas getLengthForTable below returns 0 for
		/// the same case.
		/// </summary>
		public int getOffsetForTable(string name)
		{
			TableDirectoryEntry te = getEntry(name);
			if (te != null)
			{
				return te.getOffsetOfTable();
			}
			else 
			{
				Logger.getLogger().fine("Table " + name + " not found in true type font file");
				throw new NoSuchTableException(name);
			}
		}
	
		public int getLengthForTable(string name)
		{
			TableDirectoryEntry te = getEntry(name);
			if (te != null)
			{
				return te.getLength();
			}
			return 0;
		}
	
		public TableDirectoryEntry getEntry(string name)
		{
			if (entries_ == null || name == null) 
			{
				return null;
			}
			return (TableDirectoryEntry)entries_[name];
		}
	
		/// <summary>
		/// Creates the map on first use; a tag already present throws, so each tag has at most one
		/// record.
		/// </summary>
		public TableDirectoryEntry addDirectoryEntry(string name)
		{
			if (entries_ == null)
			{
				entries_ = new GenericMap();
			}
			if (getEntry(name) != null)
			{
				throw new TORBERAException("Attempted to add duplicate " + name + " table to TTF header ");
			}
			TableDirectoryEntry te = new TableDirectoryEntry(name);
			entries_[name] = te;
			return te;
		}
	
		public int getTableCount()
		{
			if (entries_ == null)
			{
				return 0;
			}
			return entries_.Count;
		}
	
		/// <summary>
		/// Each entry's offset and length must be set first, because the checksum is taken over
		/// that byte range of the file.
		/// </summary>
		public void calculateTableChecksums(TTFileInMemory file)
		{
			if (entries_ == null)
			{
				return;
			}
			foreach (DictionaryEntry  n in entries_)
			{
				TableDirectoryEntry te = (TableDirectoryEntry )n.Value;
				te.calculateChecksum(file);
			}
		}
	
		public void write(TTFileInMemory file)
		{
			if (entries_ == null)
			{
				return;
			}
			int oldOffset = file.getOffset();
			// Table records start at byte 12, directly after the TrueType offset table header; the
			// caller's position is restored once all records are written.
			file.setOffset(12);
			foreach (DictionaryEntry n in entries_)
			{
				TableDirectoryEntry te = (TableDirectoryEntry)n.Value;
				te.write(file);
			}
			file.setOffset(oldOffset);
			return;
		}
	}
}
