/*
 * Embeds a TrueType font as a FontFile2 stream. trim rebuilds the font file, keeping a fixed set
 * of glyph and metric tables plus whichever hinting tables are present. It writes a new table
 * directory followed by those tables, copied from the raw data. subset and nosubset instead take
 * their bytes from a TTFileInMemory. Each path that succeeds marks the data trimmed, and
 * addLengthEntries reports the lengths for whichever form will be written.
 */
using System;
using System.IO;
using ibex4.renderer;
using ibex4.destinations.pdf.primitives;
using ibex4.utils.helpers;
using ibex4.fonts;
using ibex4.fonts.truetype.tables;
using ibex4.destinations.pdf.fonts;
using ibex4.destinations.pdf;
using ibex4.exceptions;
using ibex4.collections;
using ibex4.logging;

namespace ibex4.destinations.pdf.fonts {
	class EmbeddedTrueTypeFontFile : EmbeddedFontFile {
		/// <summary>
		/// subsetter.subset fills subset_file from file and mappings; its return value is passed to
		/// setTrimmedData as the byte count to copy.
		/// </summary>
		public void subset(TTFileInMemory file, Mappings mappings) {
			TTFileInMemory subset_file = new TTFileInMemory();
			Subsetter subsetter = new Subsetter();
			int numTables = subsetter.subset(file, subset_file, mappings);
			setTrimmedData(subset_file.getData(), numTables);
			setTrimmed(true);
		}
		/// <summary>
		/// Copies the whole file image unchanged and marks it trimmed; no compression happens here.
		/// </summary>
		public void nosubset(TTFileInMemory file, Mappings mappings) {
			byte[] raw = file.getData();
			setTrimmedData(raw, raw.Length);
			setTrimmed(true);
		}
		public void trim(TTFileInMemory file) {
			GenericList glTables = new GenericList();
			glTables.Add("head");
			glTables.Add("hhea");
			glTables.Add("loca");
			glTables.Add("maxp");
			glTables.Add("glyf");
			glTables.Add("hmtx");
			glTables.Add("cmap");
			TableDirectoryEntry tde;
			// fpgm, cvt and prep are kept only if the source font has them; the tag "cvt " keeps
			// its trailing space because table tags are four bytes.
			tde = file.getTableDirectoryEntry("fpgm");
			if (tde != null) {
				glTables.Add("fpgm");
			}
			tde = file.getTableDirectoryEntry("cvt ");
			if (tde != null) {
				glTables.Add("cvt ");
			}
			tde = file.getTableDirectoryEntry("prep");
			if (tde != null) {
				glTables.Add("prep");
			}
			string[] tableNames = (string[])glTables.ToArray(typeof(string));

			try {
				MemoryStream newHeader = new MemoryStream();
				MemoryStream newTables = new MemoryStream();

				// Copies the first four bytes of the original file, so setData must have been
				// called first.
				newHeader.Write(_rawData, 0, 4); //version number

				short nTables = (short)tableNames.Length;
				writeShort(newHeader, nTables);

				short longest = 0;
				// longest ends as the largest exponent whose power of two is not above nTables.
				// With 10 tables it reaches 3 (8 <= 10 < 16), which gives searchRange 128,
				// entrySelector 3 and rangeShift 10*16 - 128 = 32.
				while ((1 << (longest + 1)) <= nTables) {
					longest++;
				}
				short searchRange = (short)((1 << longest) * 16);
				writeShort(newHeader, searchRange);

				short entrySelector = longest;
				writeShort(newHeader, entrySelector);

				short s;
				s = (short)(nTables * 16 - searchRange);
				writeShort(newHeader, s);

				newHeader.Flush();
				// The header so far is 12 bytes and each directory entry takes 16, so the first
				// table starts at 12 + nTables*16, for example 172 for 10 tables.
				long dataSize = newHeader.Length + nTables * 16;
				long offset = dataSize;
				for (int i = 0; i < tableNames.Length; i++) {

					ByteHelper.write(newHeader, tableNames[i]);
					tde = file.getTableDirectoryEntry(tableNames[i]);
					if (tde == null) {
						Logger.getLogger().severe("cannot find table in '" + tableNames[i] + "' in TrueType font file");
						// Logs and returns before setTrimmed is called, leaving the raw data in
						// place to be written instead.
						return;
					}
					// Checksums are copied from the source directory because each table's bytes
					// are copied unchanged.
					writeLong(newHeader, tde.getChecksum());
					writeLong(newHeader, offset);
					writeLong(newHeader, tde.getLength());
					// Tables are laid end to end in directory order, with each offset advancing by
					// the previous table's length.
					offset += tde.getLength();

					newTables.Write(_rawData, tde.getOffsetOfTable(), tde.getLength());
				}

				newHeader.Flush();
				newTables.Flush();

				// The raw data is dropped once the trimmed copy is built; from here on only the
				// trimmed form can be written.
				_rawData = null;
				//combine newHeader and newTables
				MemoryStream combinedTables = new MemoryStream();
				ByteHelper.write(combinedTables, newHeader.ToArray());
				ByteHelper.write(combinedTables, newTables.ToArray());
				combinedTables.Flush();
				byte[] trimmedTableData = combinedTables.ToArray();
				setTrimmedData(trimmedTableData, trimmedTableData.Length);
				combinedTables = null;

				newHeader = null;
				newTables = null;
				setTrimmed(true);
			} catch (Exception e) {
				Logger.getLogger().severe(e.Message, e);
				// Any failure is logged and rethrown wrapped in an IbexException.
				throw new IbexException(e);
			}
		}
		/// <summary>
		/// Length is the stream's byte count and Length1 the size of the font before encoding. The
		/// two match unless the data is compressed; then Length1 keeps the size before Flate and a
		/// FlateDecode filter is added.
		/// </summary>
		protected override void addLengthEntries(bool trimmed) {
			if (!trimmed) {
				addEntry(Names.LENGTH, new PrimitiveInteger(_rawData.Length));
				addEntry(Names.LENGTH1, new PrimitiveInteger(_rawData.Length));
			} else {
				if (_compressed) {
					addEntry(Names.LENGTH, new PrimitiveInteger(_compressedData.Length));
					addEntry(Names.LENGTH1, new PrimitiveInteger(_uncompressedLength));
					addEntry(Names.FILTER, Names.FLATEDECODE);
				} else {
					addEntry(Names.LENGTH, new PrimitiveInteger(_trimmedData.Length));
					addEntry(Names.LENGTH1, new PrimitiveInteger(_trimmedData.Length));
				}
			}
		}
		public override Name getPDFNameKey() {
			return Names.FONTFILE2;
		}
	}
}
