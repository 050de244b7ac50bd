using System;
using System.Collections;
using System.Collections.Generic;
using ibex4.constants;
using ibex4.fonts;
using ibex4.utils.helpers;
using ibex4.collections;
using ibex4.fonts.truetype.tables;

namespace ibex4.destinations.pdf.fonts
{
	/// <summary>
	/// the subsetter class takes a truetype font resource
	/// and output one with all the glyphs that we'll need.
	/// we subset the alphabet later at the time we create dict entries
	/// </summary>
	internal class Subsetter
	{
		/// <summary>
		/// source_ is only read; dest_ receives the new font. Both are set by subset before any put
		/// method runs.
		/// </summary>
		protected TTFileInMemory source_;//input
		protected TTFileInMemory dest_;//output
		protected Mappings      mappings_;//alphabet
		/// <summary>
		/// Glyph offsets relative to the start of the new glyf table, one per glyph plus a closing
		/// end offset. They are filled by putGlyfTable and written by putLocaTable.
		/// </summary>
		protected int[]         locations_;//glyph offsets

		// lazy access to source and dest directory entries
		private TableDirectoryEntry head;
		private TableDirectoryEntry hhea;
		private TableDirectoryEntry loca;
		private TableDirectoryEntry maxp;
		private TableDirectoryEntry cvt;
		private TableDirectoryEntry prep;
		private TableDirectoryEntry glyf;
		private TableDirectoryEntry hmtx;
		private TableDirectoryEntry fpgm;

		// after writing out the 'head' table we need to remember the location
		// of the checksum within it. when everything else is written we
		// will calculate the overall checksum then insert it later.
		protected int offsetOfChecksumAdjustment_;
		/// <summary>
		/// Byte count of the whole output, set once all tables and headers are written. The overall
		/// checksum covers exactly these bytes.
		/// </summary>
		protected int contentLength_;

		/// <summary>
		/// the head table is copied verbatim. The only change we make
		/// is to the iToLoca format. We always choose the long format.
		/// </summary>
		/// <param name="entry"></param>
		protected void putHeadTable(TableDirectoryEntry entry)
		{
			entry.setOffsetOfTable(dest_.getOffset());
			// checkSumAdjustment sits 8 bytes into the head table. Its position is remembered so
			// writeOverallChecksum can fill it in last.
			offsetOfChecksumAdjustment_ = dest_.getOffset()+8;

			TableDirectoryEntry sourceEntry = source_.getTable("head");
			if( sourceEntry != null )
			{
				entry.setLength(sourceEntry.getLength());
				dest_.appendFrom(source_, sourceEntry.getOffsetOfTable(), entry.getLength());
				// Bytes 50 and 51 hold indexToLocFormat. Setting it to 1 selects 32-bit loca
				// offsets, which is what putLocaTable writes.
				dest_.putByte(entry.getOffsetOfTable()+50, 0);
				dest_.putByte(entry.getOffsetOfTable()+51, 1);
			}
			// Length is taken from the bytes actually written, so a font without the source table
			// gets a zero-length entry. The other put methods follow the same rule.
			entry.setLength(dest_.getOffset()-entry.getOffsetOfTable());
		}

		/// <summary>
		/// write out the iontal header table. This is a factimile version of the
		/// source, chnaged only in the count of glyphs.
		/// </summary>
		/// <param name="entry"></param>
		protected void putHorizontalHeaderTable(TableDirectoryEntry entry)
		{
			// Each table after head starts on a 4-byte boundary, and forecastSubsetSize mirrors
			// this padding.
			dest_.pad4();
			entry.setOffsetOfTable(dest_.getOffset());
			TableDirectoryEntry sourceEntry = source_.getTable( "hhea" );
			if( sourceEntry != null )
			{
				entry.setLength(sourceEntry.getLength());
				// numberOfHMetrics is the last field of hhea, hence the write two bytes before the
				// end. It must equal the glyph count because putHmtxTable writes a full metric for
				// every glyph.
				dest_.appendFrom(source_, sourceEntry.getOffsetOfTable(), entry.getLength());
				// overwrite the number of iontal metrics in the new table
				dest_.putUShort(dest_.getOffset()-2, mappings_.size());
			}
			entry.setLength(dest_.getOffset()-entry.getOffsetOfTable());
		}

		/// <summary>
		/// write out the maximum profile table. We are free to change
		/// the number of glyphs.
		/// </summary>
		/// <param name="entry"></param>
		protected void putMaxpTable(TableDirectoryEntry entry)
		{
			dest_.pad4();
			entry.setOffsetOfTable(dest_.getOffset());
			TableDirectoryEntry sourceEntry = source_.getTable( "maxp" );
			if( sourceEntry != null )
			{
				entry.setLength(sourceEntry.getLength());
				// numGlyphs sits 4 bytes into maxp. It becomes the subset size, including
				// components added by findCompositeGlyphs.
				dest_.appendFrom(	source_, 
					sourceEntry.getOffsetOfTable(), 
					entry.getLength());

				// overwrite the number of glyphs in the new table
				dest_.putUShort( entry.getOffsetOfTable()+4, mappings_.size() );
			}
			entry.setLength( dest_.getOffset()-entry.getOffsetOfTable() );
		}

		/// <summary>
		/// write the location table from the locations computed
		/// when the glyf data is written. 
		/// the loca tables maps glyf index to glyf data location.
		/// </summary>
		/// <param name="entry"></param>
		protected void putLocaTable(TableDirectoryEntry entry)
		{
			dest_.pad4();
			entry.setOffsetOfTable(dest_.getOffset());

			// locations_ is only set by putGlyfTable, so this must run after it. It holds one more
			// entry than there are glyphs.
			for( int i = 0; i < locations_.Length; i++ )
			{
				dest_.putULong(locations_[i]);
			}
			entry.setLength( dest_.getOffset()-entry.getOffsetOfTable() );
		}

		/// <summary>
		/// simply write a table we don't know anything about. Such as font programs.
		/// </summary>
		/// <param name="entry">dest directory entry</param>
		/// <param name="name">name of the source table</param>
		protected void copyTable(TableDirectoryEntry entry, String name)
		{
			dest_.pad4();
			entry.setOffsetOfTable(dest_.getOffset());
			TableDirectoryEntry sourceEntry = source_.getTable(name);
			if( sourceEntry != null )
			{
				entry.setLength(sourceEntry.getLength());
				dest_.appendFrom( source_, sourceEntry.getOffsetOfTable(), entry.getLength());
			}
			entry.setLength(dest_.getOffset()-entry.getOffsetOfTable());
		}

		/// <summary>
		/// we write the iontal table using our selected mappings.
		/// </summary>
		/// <param name="entry">dest table</param>
		protected void putHmtxTable(TableDirectoryEntry entry)
		{
			dest_.pad4();
			entry.setOffsetOfTable(dest_.getOffset());
			TableDirectoryEntry sourceEntry = source_.getTable("hmtx");
			if( sourceEntry != null )
			{
				// Metrics are written in new-index order so entry n describes new glyph n. Each is
				// 4 bytes, matching numberOfHMetrics set in hhea.
				IEnumerator newIndexIterator = mappings_.getNewIndexIterator();
				while( newIndexIterator.MoveNext() )
				{
					int oldIndex = mappings_.getOldIndex(IntHelper.intFromObject(newIndexIterator.Current));
					int width = source_.getMetrics()[oldIndex].getWidth();
					dest_.putUShort(width);
					int lsb = source_.getMetrics()[oldIndex].getLSB();
					dest_.putUShort(lsb);
				}
			}
			// now:
			// we have written the new short iontal table already
			entry.setLength(dest_.getOffset()-entry.getOffsetOfTable());
		}


		/// <summary>
		/// write glyph data. we always write the long format. We selecteb only
		/// the glyphs specified in the alphabet.
		/// at the same time we compute the loca table "locations"
		/// </summary>
		/// <param name="entry"></param>
		protected void putGlyfTable(TableDirectoryEntry entry)
		{
			dest_.pad4();
			entry.setOffsetOfTable(dest_.getOffset());

			TableDirectoryEntry sourceEntry = source_.getTable("glyf");
			if( sourceEntry != null )
			{
				// One extra slot holds the end offset of the last glyph, as loca requires.
				locations_ = new int[mappings_.size()+1];

				int sourceEOTable = source_.getLocaTable_EndOfTable();
				int newSize = mappings_.size();
				int locationTableIndex = 0;
				IEnumerator newIndexIterator = mappings_.getNewIndexIterator();
				while( newIndexIterator.MoveNext() )
				{
					int newIndex = IntHelper.intFromObject(newIndexIterator.Current);
					
					Mapping mapping = mappings_.getMappingFromNewIndex(newIndex);
					
					// the last glyph has no following metric, so its end
					// is the end of the table
					int sourceEOG2 = 0;
					int k = mapping.originalGlyphIndex+1;

					// A glyph's size is the next source glyph's offset minus its own, and the last
					// source glyph ends at the end of the table. For example offsets 100 and 160
					// give 60 bytes; an empty glyph gives 0.
					if( mapping.originalGlyphIndex+1 >= source_.getMetrics().Length )
					{
						sourceEOG2 = sourceEOTable;
					}
					else
					{
						sourceEOG2 = source_.getMetrics()[k].getOffset();
					}

					int sourceCurrentOffset = source_.getMetrics()[mapping.originalGlyphIndex].getOffset();

					int sizeOfIndex = sourceEOG2 - sourceCurrentOffset;
					// Locations are relative to the start of the new glyf table, not to the file.
					locations_[locationTableIndex] = dest_.getOffset() - entry.getOffsetOfTable();
					// After the last glyph, the closing entry records where its data ends.
					if( locationTableIndex+1 == newSize )
					{
						locations_[newSize] = locations_[locationTableIndex] + sizeOfIndex;
					}

					int targetOffset = dest_.getOffset();

					dest_.appendFrom(source_, sourceEntry.getOffsetOfTable() + sourceCurrentOffset, sizeOfIndex);

					// Component indices inside the copied bytes still refer to source glyphs and
					// are rewritten here. This relies on findCompositeGlyphs having added every
					// component first.
					updateComposingGlyphNumbers( targetOffset);

					locationTableIndex++;
				}
			}
			entry.setLength(dest_.getOffset()-entry.getOffsetOfTable());
		}

		/// <summary>
		/// just a silly function to calculate a checksum of everything
		/// which we pass over and pass back the complement to what we calculate.
		/// </summary>
		protected void writeOverallChecksum()
		{
			// The constant minus the sum over the whole file is stored in head. The cast keeps the
			// low 32 bits, so the result is taken modulo 2^32.
			long sum = dest_.calculateChecksum(0, contentLength_);
			dest_.putULong(offsetOfChecksumAdjustment_, 
				(int)(0xB1B0AFBAL - sum));
		}

		/// <summary>
		/// do the subsetting
		/// </summary>
		/// <param name="source">input</param>
		/// <param name="destination">output</param>
		/// <param name="mappings">alphabet of used characters</param>
		/// <returns>size of output</returns>
		public int subset(	TTFileInMemory source, 
			TTFileInMemory destination, 
			Mappings mappings)
		{
			this.source_ = source;
			dest_ = destination;
			this.mappings_ = mappings;

			// Directory entries are created before anything is written, so the table count and the
			// capacity forecast know every table.
			head = dest_.addDirectoryEntry("head");
			hhea = dest_.addDirectoryEntry("hhea");
			loca = dest_.addDirectoryEntry("loca");
			maxp = dest_.addDirectoryEntry("maxp");
			
			cvt = null;
			if( source_.getTable("cvt ") != null )
			{
				cvt = dest_.addDirectoryEntry("cvt ");
			}

			prep = null;
			if( source_.getTable("prep") != null )
			{
				prep = dest_.addDirectoryEntry("prep");
			}

			glyf = dest_.addDirectoryEntry("glyf");

		
			// isFixedPitch is always false here, so hmtx is always added and written.
			bool isFixedPitch = false;
			if( !isFixedPitch )
			{
				hmtx = dest_.addDirectoryEntry("hmtx");				
			}

			fpgm = null;
			if( source_.getTable("fpgm") != null )
			{
				fpgm = dest_.addDirectoryEntry("fpgm");
			}

			// Components must join the mappings before sizing and writing, since hhea, hmtx, maxp,
			// glyf and loca all depend on mappings_.size().
			findCompositeGlyphs();

			// forecast the size of output. we do this to reduce memory usage. BYTE is a
			// bit more dense than uint32.
			dest_.setCapacity(forecastSubsetSize());
		
			// start writing actual output.
			dest_.setOffset(0);
			dest_.writeSignature();
			
			// directory
			short summaryTables = (short)dest_.getTableCount();
			dest_.putUShort(summaryTables);
			short entrySelector = 0;
			while( (1 << (entrySelector+1)) <= summaryTables )
			{
				entrySelector++;
			}
			short searchRange = (short)((1 << entrySelector)*16);
			dest_.putUShort(searchRange);
			short rangeShift = entrySelector;
			dest_.putUShort(rangeShift);
			short offset = (short)(summaryTables*16 - searchRange);
			dest_.putUShort(offset);
			
			dest_.moveToHeadStart();

			// now spew out tables in order

			// 1. head
			putHeadTable(head);

			// 2. horizontal header
			putHorizontalHeaderTable(hhea);

			// 3. iontal
			if( !isFixedPitch )
			{
				putHmtxTable(hmtx);
			}

			// 4. maximum profile
			putMaxpTable(maxp);

			// 5. prep
			if( prep != null )
			{
				copyTable( prep, "prep" );
			}

			// 6. fpgm
			if( fpgm != null )
			{
				copyTable( fpgm, "fpgm");
			}

			// 7. control values
			if( cvt != null )
			{
				copyTable( cvt, "cvt ");
			}

			// 8. glyph data
			putGlyfTable(glyf);

			// 9. location
			putLocaTable(loca);

			// calculate table checksums
			dest_.calculateTableChecksums();

			// rewrite table headers to reflect the defered size and checksum info. 
			dest_.writeHeaders();

			// checksums are complete. now calculate overall checksum
			contentLength_ = dest_.getOffset();
			// The overall checksum runs last because it covers the directory and every table,
			// including the checksums written just before.
			writeOverallChecksum();
			
			return contentLength_;
		}
		
		/// <summary>
		/// In parsing the spews of glyphs, we sometimes incounter
		/// glyph objects that are composites of other glyphs, we need to
		/// find those glyphs and stick them in the mapping list.
		/// </summary>
		protected void findCompositeGlyphs()
		{
			TableDirectoryEntry sourceEntry = source_.getTable("glyf");
			if( sourceEntry != null ) 
			{
				GlyphMetric[]   metrics = source_.getMetrics();
				GenericMap componentMap = new GenericMap();

				IEnumerator newIndexIterator = mappings_.getNewIndexIterator();
				while( newIndexIterator.MoveNext() )
				{
					int newIndex = IntHelper.intFromObject(newIndexIterator.Current);					
					Mapping mapping = mappings_.getMappingFromNewIndex( newIndex );			
					if( mapping != null ) 
					{
						getComponents(	sourceEntry, 
							metrics, 
							mapping.originalGlyphIndex, 
							componentMap );
					}
				}

				IEnumerator kIt = componentMap.Keys.GetEnumerator();
				while( kIt.MoveNext() )
				{
					int k = IntHelper.intFromObject(kIt.Current);
					// Components are added only after the walk, so the mappings are not changed
					// while being enumerated. A component that is already mapped is not added
					// twice.
					if( ! mappings_.containsOldGlyph(k) )
					{
						mappings_.add(k, 0);
					}
				}            
			}// if we have glyphs
		}

		/// <summary>
		/// adjust the source position by the number of data bytes that
		/// must be skipped depending on the flags
		/// </summary>
		/// <param name="flags">values from composite glyph data</param>
		/// <param name="pos">position of first data byte after flags</param>
		/// <returns>modified pos</returns>
		protected int advanceBasedOnFlags(int flags, int pos) 
		{
			// Arguments take 4 bytes as words or 2 as bytes. Then a scale takes 2, an x and y
			// scale 4, and a 2x2 matrix 8. For example words plus one scale advance pos by 6.
			if ((flags & CompositeFlags.ARG_1_AND_2_ARE_WORDS) != 0) 
			{
				pos += 2;
				pos += 2;
			} else 
			{
				pos += 2;
			}

			if ((flags & CompositeFlags.WE_HAVE_A_SCALE) != 0) 
			{
				pos += 2;
			} else if ((flags & CompositeFlags.WE_HAVE_AN_X_AND_Y_SCALE) != 0) 
			{
				pos += 2;
				pos += 2;
			} else if ((flags & CompositeFlags.WE_HAVE_A_TWO_BY_TWO) != 0) 
			{
				pos += 2;
				pos += 2;
				pos += 2;
				pos += 2;
			}
			return pos;
		}

		/// <summary>
		/// collect, recursively, the glyphs a composite glyph is built from
		/// that are not yet in the mappings.
		/// </summary>
		protected void getComponents(	TableDirectoryEntry sourceEntry, 
			GlyphMetric[]   metrics, 
			int             srcIndex, 
			GenericMap components) 
		{

			bool moreComponentsExist = true;
			// pos is an absolute offset in the source file: the table start plus the glyph's
			// offset from loca.
			int pos = sourceEntry.getOffsetOfTable() + metrics[srcIndex].getOffset();
        
			// read number of contours.  If < 0, then this is a composite glyph.
			int nContours = source_.readShort(pos);
			if (nContours >= 0) 
			{
				// simple glyph, no components
				return;
			}
        
			// data following header for composite glyphs is composite glyph data
			pos += 10;

			// The 10 skipped bytes are the contour count and the four bounding-box values. Each
			// record is flags, then a glyph index, then arguments and any transform.
			while (moreComponentsExist) 
			{
				int flags = (int) source_.readUnsignedShort(pos);
				pos += 2;
				int newIndex = (int) (source_.readUnsignedShort(pos));
				pos += 2;
            			
				int k = (int) newIndex;
				// Out-of-range indices are ignored. Glyphs already mapped or already collected are
				// skipped, which also stops endless recursion when components refer back to each
				// other.
				if (k < metrics.Length
					&& ! mappings_.containsOldGlyph(k) 
					&& ! components.Contains(k))
				{
					components[k] = k;
					getComponents(sourceEntry, metrics, newIndex, components);
				}

				pos = advanceBasedOnFlags(flags, pos);

				moreComponentsExist = ! ((flags & CompositeFlags.MORE_COMPONENTS) == 0);
			}
		}

		/// <summary>
		/// scanning through the emitted glyphs.... if we encounter
		/// any glyphs that are composed of other glyphs, we have to
		/// update the indeces for those other glyphs/
		/// </summary>
		/// <param name="destGlyphOffsetTable"></param>
		protected void updateComposingGlyphNumbers( int destGlyphOffsetTable ) 
		{
			bool moreComponentsExist = true;
			// Works on the output copy at the given absolute offset, editing glyph indices in
			// place.
			int pos = destGlyphOffsetTable;
        
			// read number of contours.  If < 0, then this is a composite glyph.
			int nContours = dest_.readShort(pos);
			if (nContours >= 0) 
			{
				// simple glyph, no components
				return;
			}
        
			// data following header for composite glyphs is composite glyph data
			pos += 10;


			while (moreComponentsExist) 
			{
				int flags = dest_.readUnsignedShort(pos);
				pos += 2;
				int oldGlyfIndex = dest_.readUnsignedShort(pos);
				int newGlyphIndex = mappings_.getNewIndex(oldGlyfIndex);
				// Indices with no mapping are left unchanged.
				if( newGlyphIndex != Mappings.NOMAP )
				{
					dest_.putUShort(pos, newGlyphIndex);
				}
				pos += 2;
				pos = advanceBasedOnFlags(flags, pos);

				moreComponentsExist = ! ((flags & CompositeFlags.MORE_COMPONENTS) == 0);
			}
		}

		/// <summary>
		/// round the size up to a multiple of four.
		/// </summary>
		/// <param name="size"></param>
		/// <returns></returns>
		private int pad4(int size)
		{
			// For example 13 becomes 16, and 16 stays 16.
			int pad = (4 - size%4) % 4;
			return size+pad;
		}
	
		/// <summary>
		/// figure out how big the output font is going to be.
		/// </summary>
		/// <param name="entry"></param>
		/// <returns></returns>
		protected int calculateSizeOfGlyfTable(TableDirectoryEntry entry )
		{		
			// Sizes must be computed the same way as in putGlyfTable so the forecast matches the
			// glyf data written.
			int ret = 0;
			TableDirectoryEntry sourceEntry = source_.getTable("glyf");
			if( sourceEntry != null )
			{
				int sourceEOTable = source_.getLocaTable_EndOfTable();
				IEnumerator newIndexIterator = mappings_.getNewIndexIterator();
				while( newIndexIterator.MoveNext() )
				{
					int newIndex = IntHelper.intFromObject(newIndexIterator.Current);
					
					Mapping mapping = mappings_.getMappingFromNewIndex(newIndex);
					
					// the last glyph has no following metric, so its end
					// is the end of the table
					int sourceEOG2 = 0;
					int k = mapping.originalGlyphIndex+1;

					if( mapping.originalGlyphIndex+1 >= source_.getMetrics().Length )
					{
						sourceEOG2 = sourceEOTable;
					}
					else
					{
						sourceEOG2 = source_.getMetrics()[k].getOffset();
					}

					int sourceCurrentOffset = source_.getMetrics()[mapping.originalGlyphIndex].getOffset();

					int sizeOfIndex = sourceEOG2 - sourceCurrentOffset;
					ret += sizeOfIndex;
				}
			}
			return ret;
		}
			
		/// <summary>
		/// just do a rough forcast so we don't waste a bunch of
		/// memory in the single byte output writes
		/// </summary>
		/// <returns></returns>
		private int forecastSubsetSize()
		{
			// Mirrors the write order and padding of subset, and serves only as a capacity hint.
			// The header is 12 bytes, each directory entry 16, and each hmtx and loca entry 4.
			int size = 0;

			// header
			size = 12;

			// table directory
			int summaryTables = 0;
			summaryTables++; // head
			summaryTables++; // hhea
			summaryTables++; // loca
			if( maxp != null )
			{
				summaryTables++;
			}
			if( prep != null )
			{
				summaryTables++;
			}
			if( fpgm != null )
			{
				summaryTables++;
			}
			if( cvt != null )
			{
				summaryTables++;
			}
			summaryTables++; // glyf
			summaryTables++; // hmtx
			size += summaryTables * 16;
	
			// copied tables
			TableDirectoryEntry sourceEntry = source_.getTable("head");
			if( sourceEntry != null )
			{
				size += sourceEntry.getLength();
			}

			sourceEntry = source_.getTable("hhea");
			if( sourceEntry != null )
			{
				size = pad4(size);
				size += sourceEntry.getLength();
			}

			// 4 bytes per hmtx
			size = pad4(size);
			size += mappings_.size()*4;

			sourceEntry = source_.getTable("maxp");
			if( sourceEntry != null )
			{
				size = pad4(size);
				size += sourceEntry.getLength();
			}

			sourceEntry = source_.getTable("prep");
			if( sourceEntry != null )
			{
				size = pad4(size);
				size += sourceEntry.getLength();
			}

			sourceEntry = source_.getTable("fpgm");
			if( sourceEntry != null )
			{
				size = pad4(size);
				size += sourceEntry.getLength();
			}

			sourceEntry = source_.getTable("cvt ");
			if( sourceEntry != null )
			{
				size = pad4(size);
				size += sourceEntry.getLength();
			}

			size = pad4(size);
			size += calculateSizeOfGlyfTable( glyf );
	
			// 4 bytes per loca entry
			size = pad4(size);
			size += (mappings_.size()+1)*4;

			return size;
		}
	}
}
