using System;
using System.IO;
using System.Collections;

using torbera.destinations.pdf.pdfobjects;
using torbera.exceptions;

using xslfo.collections;
using torbera.fonts;
using torbera.fonts.truetype.tables;
using xslfo.utils.helpers;

namespace torbera.destinations.pdf.fonts
{
    /// <summary>
    /// Builds a TrueType subset containing the mapped glyphs plus every component glyph they
    /// reference, then fixes up the directory, checksums and composite indices.
    /// </summary>
    internal class Subsetter
    {

        protected TTFileInMemory source_;
        protected TTFileInMemory dest_;
        protected Mappings mappings_;
        protected int[] locations_;

        TableDirectoryEntry 
            head, 
            hhea, 
            loca, 
            maxp, 
            cvt, 
            prep, 
            glyf, 
            hmtx, 
            fpgm;

        protected int offsetOfChecksumAdjustment_;
        protected int contentLength_;

        /**
    	 * Writes the 'head' table to destination.
    	 * The 'checkSumAdjustment' value will be missing at the moment, but it will be calculated
    	 * and added to the destination somewhere else.
    	 * @param entry	Reference to TableDirectoryEntry. This will be updated with new "length" field.
    	 */
        protected void putHeadTable(TableDirectoryEntry entry)
        {
            // checkSumAdjustment sits 8 bytes into 'head'. Its position is recorded here so
            // writeOverallChecksum can fill it in once the whole file is written.
            entry.setOffsetOfTable(dest_.getOffset());

            // The offset address for the checkSum value.
            offsetOfChecksumAdjustment_ = dest_.getOffset() + 8;

            // Get 'head' table from source.
            TableDirectoryEntry srcHead = source_.getTable(TTFileInMemory.HEAD_TABLE_TAG);

            if (srcHead != null)
            {
                // Use source 'head' table as default for destination
                entry.setLength(srcHead.getLength());
                dest_.appendFrom(source_, srcHead.getOffsetOfTable(), entry.getLength());

                // Set indexToLocFormat to long offsets
                dest_.putByte(entry.getOffsetOfTable() + TrueTypeConstant.HEAD_INDEXTOLOCFORMAT_OFFSET, (byte)false.GetHashCode());
                dest_.putByte(entry.getOffsetOfTable() + TrueTypeConstant.HEAD_INDEXTOLOCFORMAT_OFFSET + 1, (byte)true.GetHashCode());
            }

            // The length is taken from the bytes actually written, so a missing source table
            // yields a zero-length entry.
            entry.setLength(dest_.getOffset() - entry.getOffsetOfTable());
        }

        /**
         * Writes the 'hhea' table share with destination file.
         * @param	entry	Reference to TableDirectoryEntry. This will be updated with new "length" field.
         */
        protected void putHheaTable(TableDirectoryEntry entry)
        {
            // Each table after 'head' starts on a 4-byte boundary, as TrueType requires.
            // forecastSubsetSize pads in the same way.
            dest_.pad4();
            entry.setOffsetOfTable(dest_.getOffset());

            // Get 'hhea' table from source.
            TableDirectoryEntry tableSource = source_.getTable(TTFileInMemory.HHEA_TABLE_TAG);

            if (tableSource != null)
            {
                entry.setLength(tableSource.getLength());
                dest_.appendFrom(source_, tableSource.getOffsetOfTable(), entry.getLength());

                // Update 'hhea'.numberOfHMetrics
                dest_.putUShort(dest_.getOffset() - 2 /* last two bytes are numberOfHMetrics*/,
                                mappings_.size() /*numberOfHMetrics’ in the ‘hmtx’ table*/);
            }
            entry.setLength(dest_.getOffset() - entry.getOffsetOfTable());
        }

        /**
         * Writes the 'maxp' table share with destination file.
         * @param	entry	Reference to TableDirectoryEntry. This will be updated with new "length".
         */
        protected void putMaxpTable(TableDirectoryEntry entry)
        {
            dest_.pad4();
            entry.setOffsetOfTable(dest_.getOffset());

            // Get 'maxp' table from source.
            TableDirectoryEntry tableSource = source_.getTable(TTFileInMemory.MAXP_TABLE_TAG);

            if (tableSource != null)
            {
                entry.setLength(tableSource.getLength());
                dest_.appendFrom(source_, tableSource.getOffsetOfTable(), entry.getLength());

                // Update 'maxp'.numGlyphs
                dest_.putUShort(entry.getOffsetOfTable() + TrueTypeConstant.MAXP_NUMGLYPHS_OFFSET,
                                mappings_.size() /*numGlyphs.’*/);
            }

            entry.setLength(dest_.getOffset() - entry.getOffsetOfTable());
        }

        /**
         * Writes the 'loca' table to destination.
         * The location of glyph data in 'glyf' table is known only after the
         * 'glyf' table has been written, thus this method must be called AFTER 'glyf' table
         * has already been written.
         * @param	entry	Reference to TableDirectoryEntry. This will be updated with new "length".
         */
        protected void putLocaTable(TableDirectoryEntry entry)
        {
            dest_.pad4();
            entry.setOffsetOfTable(dest_.getOffset());
            // This must run after putGlyfTable, which allocates and fills locations_. There are
            // size+1 offsets, and the last one marks the end of the final glyph.
            for (int i = 0; i < locations_.Length; i++)
            {
                // putULong() required because AT glyph position has to be a full ULong.
                dest_.putULong(locations_[i]);
            }
            entry.setLength(dest_.getOffset() - entry.getOffsetOfTable());
        }

        /**
         * Writes some table to destination without knowledge of the contents.
         * @param	entry	Reference to TableDirectoryEntry. This will be updated with new "length".
         * @param	name	Name of the table, e.g. "prep", "fpgm" or "cvt " (note the whitespace).
         */
        protected void copyTable(TableDirectoryEntry entry, String name)
        {
            dest_.pad4();
            entry.setOffsetOfTable(dest_.getOffset());

            // Get provided table from source.
            TableDirectoryEntry tableSource = source_.getTable(name);
            if (tableSource != null)
            {
                // Use source table as default for destination
                entry.setLength(tableSource.getLength());
                dest_.appendFrom(source_, tableSource.getOffsetOfTable(), entry.getLength());
            }

            entry.setLength(dest_.getOffset() - entry.getOffsetOfTable());
        }

        /**
         * Writes 'hmtx' table to destination.
         * @param	entry	Reference to TableDirectoryEntry. This will be updated with new "length".
         */
        protected void putHmtxTable(TableDirectoryEntry entry)
        {
            dest_.pad4();
            entry.setOffsetOfTable(dest_.getOffset());

            // Get 'hmtx' table from source
            TableDirectoryEntry tableSource = source_.getTable(TTFileInMemory.HMTX_TABLE_TAG);

            // For each glyph in the subset
            if (tableSource != null)
            {
                // Metrics are written in the same new-index order as putGlyfTable copies glyphs,
                // so hmtx entry n matches glyph n.
                IEnumerator iterator = mappings_.getNewIndexIterator();
                while (iterator.MoveNext())
                {
                    int index = IntHelper.intFromObject(iterator.Current);
                    // What index did it have in the original font subset?
                    int oldIndex = mappings_.getOldIndex(index);

                    // Write the advanceWidth and Left Side Bearing for the glyph.
                    // This is necessary for variable width fonts. Monospaced fonts
                    // would not need these fields.
                    dest_.putUShort(source_.getMetrics()[oldIndex].getWidth());
                    dest_.putUShort(source_.getMetrics()[oldIndex].getLSB());
                }
            }

            entry.setLength(dest_.getOffset() - entry.getOffsetOfTable());
        }

        /**
         * Writes 'glyf' table to destination. This table contains glyph data in structured form.
         * @param	entry	Reference to TableDirectoryEntry. This will be updated with new "length".
         */
        protected void putGlyfTable(TableDirectoryEntry entry)
        {
            dest_.pad4();
            entry.setOffsetOfTable(dest_.getOffset());

            // Get 'glyf' table from source.
            TableDirectoryEntry glyfSource = source_.getTable(TTFileInMemory.GLYF_TABLE_TAG);

            if (glyfSource != null)
            {
                // Allocate storage for glyph locations (in bytes, 4 byte alignment).
                this.locations_ = new int[mappings_.size() + 1];
                int endOfGlyfTable = source_.getLoca().getEndOfTable();
                int srcGlyphCount = mappings_.size();
                int nextGlyph = 0;

                // For each mapped glyph, write glyif data to new font.
                IEnumerator iterator = mappings_.getNewIndexIterator();

                while (iterator.MoveNext())
                {
                    int newGlyphIndex = IntHelper.intFromObject(iterator.Current);
                    Mapping glyphMapping = mappings_.getMappingFromNewIndex(newGlyphIndex);

                    int thisGlyphStart = 0;
                    // A glyph's length is the next original glyph's offset minus its own. For
                    // example, offsets 100 and 160 give 60 bytes. The last source glyph ends at
                    // the end of the glyf table.
                    int nextGlyphStart = glyphMapping.originalGlyphIndex + 1;
                    if (glyphMapping.originalGlyphIndex + 1 >= source_.getMetrics().Length)
                        thisGlyphStart = endOfGlyfTable;
                    else
                        thisGlyphStart = source_.getMetrics()[nextGlyphStart].getOffset();

                    int thisGlyfOffset = source_.getMetrics()[glyphMapping.originalGlyphIndex].getOffset();
                    int glyphLength = thisGlyphStart - thisGlyfOffset;

                    // Write new glyif Data2 to 'glyf' table form source font.
                    locations_[nextGlyph] = dest_.getOffset() - entry.getOffsetOfTable();
                    // When the final mapped glyph is written, the closing loca entry is also set
                    // to its end.
                    if (nextGlyph + 1 == srcGlyphCount)
                        locations_[srcGlyphCount] = locations_[nextGlyph] + glyphLength;

                    int destGlyphOffset = dest_.getOffset();

                    // Write new glyif Data.
                    dest_.appendFrom(source_, glyfSource.getOffsetOfTable() + thisGlyfOffset, glyphLength);

                    // Update destination glyph Data, if this is a composite glyph.
                    updateComposingGlyphNumbers(destGlyphOffset);
                    nextGlyph++;
                }
            }
            entry.setLength(dest_.getOffset() - entry.getOffsetOfTable());
        }

        protected void writeOverallChecksum()
        {
            long checkSum = dest_.calculateChecksum(0, contentLength_);
            // The adjustment is 0xB1B0AFBA minus the sum over the whole file, computed after every
            // table and header is in place.
            dest_.putULong(offsetOfChecksumAdjustment_, (int)(0xB1B0AFBA - checkSum));
        }
        
        /**
         * Writes subset to destination, and returns a calculated checksum for the font.
         * @param	source		The source font file, read completely into byte[].
         * @param	destination	The byte[] which will contain the subset font.
         * @param	mappings	The set of glyphs which are to be included in the subset.
         * @return	The calculated checksum of the subset font.
         */
        public int subset(
            TTFileInMemory source,
            TTFileInMemory destination,
            Mappings mappings)
        {
            source_ = source;
            dest_ = destination;
            mappings_ = mappings;

            // Checks for presence of all indented tables and dynamically adds them to destTables_.
            head = dest_.addDirectoryEntry(TTFileInMemory.HEAD_TABLE_TAG);
            hhea = dest_.addDirectoryEntry(TTFileInMemory.HHEA_TABLE_TAG);
            loca = dest_.addDirectoryEntry(TTFileInMemory.LOCA_TABLE_TAG);
            maxp = dest_.addDirectoryEntry(TTFileInMemory.MAXP_TABLE_TAG);
            cvt = null;
            if (source_.getTable(TTFileInMemory.CVT_TABLE_TAG) != null)
                cvt = dest_.addDirectoryEntry(TTFileInMemory.CVT_TABLE_TAG);
            prep = null;
            if (source_.getTable(TTFileInMemory.PREP_TABLE_TAG) != null)
                prep = dest_.addDirectoryEntry(TTFileInMemory.PREP_TABLE_TAG);
            glyf = dest_.addDirectoryEntry(TTFileInMemory.GLYF_TABLE_TAG);
            hmtx = dest_.addDirectoryEntry(TTFileInMemory.HMTX_TABLE_TAG);
            fpgm = null;
            if (source_.getTable(TTFileInMemory.FPGM_TABLE_TAG) != null)
                fpgm = dest_.addDirectoryEntry(TTFileInMemory.FPGM_TABLE_TAG);

            // Find all components to composite glyphs and include them also in the glyphSubset array.
            findCompositeGlyphs();

            // Reserve enough room to hold the entire font subset.
            dest_.setCapacity(forecastSubsetSize());

            // Always start at zero.
            dest_.setOffset(0);

            dest_.writeSignature();

            short numTables = (short)dest_.getTableCount();
            dest_.putUShort((short)numTables);
            // searchRange is the largest power of two not above numTables, times 16, and
            // rangeShift is numTables*16 - searchRange. For example, 9 tables give 128 and 16.
            short twoToTheEframLog = 0;
            while ((1 << (twoToTheEframLog + 1)) <= numTables)
                twoToTheEframLog++;
            short searchRange = (short)((1 << twoToTheEframLog) * 16);
            dest_.putUShort((short)searchRange);
            short entrySelector = (short)twoToTheEframLog;
            dest_.putUShort((short)entrySelector);
            short rangeShift = (short)(numTables * 16 - searchRange);
            dest_.putUShort((short)rangeShift);


            // Move to current directory entry start.
            dest_.moveToHeadStart();

            // 'head' goes first so the checksum offset is known. glyf must precede loca, whose
            // offsets it produces.
            putHeadTable(head);
            putHheaTable(hhea);
            putHmtxTable(hmtx);
            putMaxpTable(maxp);

            if (prep != null)
                copyTable(prep, TTFileInMemory.PREP_TABLE_TAG);
            if (fpgm != null)
                copyTable(fpgm, TTFileInMemory.FPGM_TABLE_TAG);
            if (cvt != null)
                copyTable(cvt, TTFileInMemory.CVT_TABLE_TAG);

            putGlyfTable(glyf);

            putLocaTable(loca);

            // Per-table checksums need the final table bytes, so they are computed only after
            // every table is written and before the headers are emitted.
            dest_.calculateTableChecksums();

            dest_.writeHeaders();

            // Now that all the tables have been written, do the adjustment value.
            contentLength_ = dest_.getOffset();

            writeOverallChecksum();
            // Returns the byte length of the subset, not a checksum.
            return contentLength_;

        }

        /**
         * Traverses the original glyphs and detect indexes to glyphs that are included in a composite glyphs.
         * The method builds an array (exteded) of all index to glyphs required to build the requested subset.
         */
        protected void findCompositeGlyphs()
        {
            // Get 'glyf' table from source.
            TableDirectoryEntry glyfSource = source_.getTable(TTFileInMemory.GLYF_TABLE_TAG);

            // Without a glyf table, mappings_ is left as given.
            if (glyfSource != null)
            {
                GlyphMetric[] sourceMetrics = source_.getMetrics();

                GenericMap components = new GenericMap();
                IEnumerator iterator = mappings_.getNewIndexIterator();

                // Inspect all glyphs (in new order) to identify composite glyphs.
                while (iterator.MoveNext())
                {
                    int index = IntHelper.intFromObject(iterator.Current);
                    Mapping glyphMapping = mappings_.getMappingFromNewIndex(index);
                    if (glyphMapping != null)
                    {
                        getComponents(glyfSource, sourceMetrics, glyphMapping.originalGlyphIndex, components);
                    }
                }

                // For all components identify thoose yet not included 
                // and include them in the set also (new index will be all zero).
                foreach (int key in components.Keys)
                {
                    // Only components that are not already mapped are added, so no glyph appears
                    // twice.
                    if (!mappings_.containsOldGlyph(key))
                        mappings_.add(key, Convert.ToUInt16(0));
                }
            }
        }

        /**
         * Skips the arguments and the transformation of a component, as indicated by its flags.
         * @return	the position following the component
         */
        protected int advanceBasedOnFlags(int flags, int pos)
        {
            // Arguments take two words (4 bytes) or two bytes (2 bytes) in total.
            if ((flags & CompositeFlags.ARG_1_AND_2_ARE_WORDS) != 0)
            {
                pos += 2;
                pos += 2;
            }
            else
            {
                pos += 2;
            }

            // A transform adds 2, 4 or 8 bytes. For example, flags 0x0009 advance pos by 4 + 2 =
            // 6.
            if ((flags & CompositeFlags.WE_HAVE_A_SCALE) != 0)
            {
                pos += 2;
            }
            else if ((flags & CompositeFlags.WE_HAVE_AN_X_AND_Y_SCALE) != 0)
            {
                pos += 2;
                pos += 2;
            }
            else if ((flags & CompositeFlags.WE_HAVE_A_TWO_BY_TWO) != 0)
            {
                pos += 2;
                pos += 2;
                pos += 2;
                pos += 2;
            }
            return pos;
        }

        /**
         * Finds the set of component glyphs that originate from the provided glyph.
         * @param	sourceEntry		The directory for the glyf table.
         * @param	metrics			The collection of metrics, used to pinpoint the Data2 location for glyphs.
         * @param	srcIndex		The index of the glyph which is to be checked for composite glyphs.
         * @param	components		The collection of composite glyphs found in this method call.
         */
        protected void getComponents(
            TableDirectoryEntry sourceEntry,
            GlyphMetric[] metrics,
            int srcIndex,
            GenericMap components)
        {
            bool more = true;

            // Locate glyph data in source.
            int pos = sourceEntry.getOffsetOfTable() + metrics[srcIndex].getOffset();

            // Read numberOfContours.
            int contourCount = source_.readShort(pos);

            // If this is a composite glyph, find all components.
            if (contourCount < 0)
            {
                // Skip the glyph header.
                pos += TrueTypeConstant.GLYF_NUMBEROFCONTOURS_SIZE + TrueTypeConstant.GLYF_XMIN_SIZE +
                    TrueTypeConstant.GLYF_YMIN_SIZE + TrueTypeConstant.GLYF_XMAX_SIZE +
                    TrueTypeConstant.GLYF_YMAX_SIZE;
                while (more)
                {
                    // Read flags.
                    ushort flags = (ushort)source_.readUnsignedShort(pos);
                    pos += TrueTypeConstant.GLYF_COMPONENT_FLAGS_SIZE;

                    // Read old index.
                    ushort glyphIndex = (ushort)source_.readUnsignedShort(pos);
                    pos += TrueTypeConstant.GLYF_COMPONENT_GLYPHINDEX_SIZE;

                    // Read mapped index.
                    int oldGlyphIndex = glyphIndex;
                    // Recursion follows nested composites. The checks stop revisits, so shared or
                    // cyclic references terminate.
                    if (!mappings_.containsOldGlyph(oldGlyphIndex) && !(components.Contains(oldGlyphIndex)))
                    {
                        components[oldGlyphIndex] = oldGlyphIndex;
                        getComponents(sourceEntry, metrics, glyphIndex, components);
                    }
                    pos = advanceBasedOnFlags(flags, pos);
                    // The loop ends at the first component whose MORE_COMPONENTS bit is clear.
                    more = !((flags & CompositeFlags.MORE_COMPONENTS) == 0);
                }
            }
        }

        /**
         * Updates composite glyphs with new composite assignments. Take special care not to update references to glyph 0.
         * @param	destGlyphOffsetTable		The offset in destination pointing to the glyph data that must be updated.
         *						If it's not a composite glyph, the flag will not be set, in which case nothing is updated.
         */
        protected void updateComposingGlyphNumbers(int destGlyphOffsetTable)
        {
            bool more = true;

            int pos = destGlyphOffsetTable;

            // Read number of contours. If this is a composite glyph we should update it's reference.
            int contourCount = dest_.readShort(pos);

            if (contourCount < 0)
            {
                // Skip the glyph header.
                pos += 10;
                while (more)
                {
                    // Get flags.
                    int flags = dest_.readUnsignedShort(pos);
                    pos += TrueTypeConstant.GLYF_COMPONENT_FLAGS_SIZE;

                    // Get old component glyph index.
                    int oldGlyphIndex = dest_.readUnsignedShort(pos);
                    int newGlyphIndex = mappings_.getNewIndex(oldGlyphIndex);
                    // Write new component glyph index.
                    if (newGlyphIndex != Mappings.NOMAP)
                    {
                        dest_.putUShort(pos, newGlyphIndex);
                    }
                    pos += TrueTypeConstant.GLYF_COMPONENT_GLYPHINDEX_SIZE;
                    pos = advanceBasedOnFlags(flags, pos);

                    more = !((flags & CompositeFlags.MORE_COMPONENTS) == 0);
                }
            }
        }

        private int pad4(int size)
        {
            // Rounds up to a multiple of 4. For example, 13 becomes 16 and 16 stays 16.
            int extra = (4 - size % 4) % 4;
            return size + extra;
        }

        /**
         * Determines how large the 'glyf' table part of the subset will become.
         * @return	The length of the table (in bytes).
         */
        protected int calculateSizeOfGlyfTable(TableDirectoryEntry entry)
        {
            int sizeOfGlyphTable = 0;

            // Get 'glyf' table from source.
            TableDirectoryEntry glyfSource = source_.getTable(TTFileInMemory.GLYF_TABLE_TAG);

            if (glyfSource != null)
            {
                int endOfGlyfTable = source_.getLoca().getEndOfTable();
                int srcGlyphCount = mappings_.size();
                int nextGlyph = 0;

                // For each mapped glyph, add up the length of its data.
                IEnumerator iterator = mappings_.getNewIndexIterator();

                while (iterator.MoveNext())
                {
                    int newGlyphIndex = IntHelper.intFromObject(iterator.Current);
                    Mapping glyphMapping = mappings_.getMappingFromNewIndex(newGlyphIndex);

                    int thisGlyphStart = 0;
                    int nextGlyphStart = glyphMapping.originalGlyphIndex + 1;
                    if (glyphMapping.originalGlyphIndex + 1 >= source_.getMetrics().Length)
                        thisGlyphStart = endOfGlyfTable;
                    else
                        thisGlyphStart = source_.getMetrics()[nextGlyphStart].getOffset();

                    int thisGlyfOffset = source_.getMetrics()[glyphMapping.originalGlyphIndex].getOffset();
                    int glyphLength = thisGlyphStart - thisGlyfOffset;

                    sizeOfGlyphTable += glyphLength;
                    nextGlyph++;
                }
            }

            return sizeOfGlyphTable;
        }

        /**
         * Determines how large the subset is forecast to be.
         * @return	an int with the number of bytes required to store the subset
         */
        private int forecastSubsetSize()
        {
            // Offset table.
            int size = 12;

            // Directory entries: head, hhea, loca, glyf and hmtx are always present.
            int tableCount = 5;
            // subset always registers maxp, so this always counts.
            if (maxp != null)
                tableCount++;
            if (prep != null)
                tableCount++;
            if (fpgm != null)
                tableCount++;
            if (cvt != null)
                tableCount++;
            size += tableCount * 16;

            TableDirectoryEntry tableSource = source_.getTable(TTFileInMemory.HEAD_TABLE_TAG);
            if (tableSource != null)
                size += tableSource.getLength();

            tableSource = source_.getTable(TTFileInMemory.HHEA_TABLE_TAG);
            if (tableSource != null)
            {
                size = pad4(size);
                size += tableSource.getLength();
            }

            // 'hmtx': advance width and left side bearing for each glyph.
            size = pad4(size);
            // Each glyph gets a 2-byte advance width and a 2-byte LSB.
            size += mappings_.size() * 4;

            tableSource = source_.getTable(TTFileInMemory.MAXP_TABLE_TAG);
            if (tableSource != null)
            {
                size = pad4(size);
                size += tableSource.getLength();
            }

            tableSource = source_.getTable(TTFileInMemory.PREP_TABLE_TAG);
            if (tableSource != null)
            {
                size = pad4(size);
                size += tableSource.getLength();
            }

            tableSource = source_.getTable(TTFileInMemory.FPGM_TABLE_TAG);
            if (tableSource != null)
            {
                size = pad4(size);
                size += tableSource.getLength();
            }

            tableSource = source_.getTable(TTFileInMemory.CVT_TABLE_TAG);
            if (tableSource != null)
            {
                size = pad4(size);
                size += tableSource.getLength();
            }

            size = pad4(size);
            size += calculateSizeOfGlyfTable(glyf);

            // 'loca': one long offset per glyph plus the end marker.
            size = pad4(size);
            // Each loca entry is 4 bytes, because indexToLocFormat is forced to long.
            size += (mappings_.size() + 1) * 4;

            return size;
        }

    }
}
