/*
 * Reads a TrueType font or collection held as a byte buffer and turns its tables into metric
 * objects and character maps, and can also assemble a new font image in the same kind of buffer.
 * Every reader moves the shared `_offset` cursor to a table's start, found through
 * `_tableDirectory`, and then consumes fields in order. The calls depend on each other: the
 * directory comes first, then head, maxp and hhea before hmtx, and hmtx before loca and cmap.
 * `initialiseAnsiWidths` must also run before cmap whenever ANSI codes are supplied. The cmap
 * readers fill caller-owned maps as well as per-glyph Unicode lists, ANSI widths and widths by
 * character code.
 */
using System;
using ibex4.collections;
using ibex4.exceptions;
using ibex4.fonts.truetype.tables;
using ibex4.logging;
using ibex4.renderer;
using ibex4.utils.helpers;

namespace ibex4.fonts
{
    internal class TTFileInMemory
        : LowLevelFile
    {
        /// <summary>
        /// Maps a character code to the advance width of its glyph, filled by both cmap subtable
        /// readers, and only for glyph ids that fall inside the horizontal metrics array.
        /// </summary>
        private GenericMap _widths_for_character_code = new GenericMap();
        /// <summary>
        /// Name record ID looked for by `readNameTable`; the first record carrying this ID supplies
        /// the font name.
        /// </summary>
        private const int NAMEID_postTableSCRIPT_NAME = 6;
        /// <summary>
        /// Entries in the post table's glyph-name index whose value is greater than this are
        /// counted as names stored in the table itself.
        /// </summary>
        public const int GLYPHS_IN_MAC_STANDARD_ORDER = 257;
        private long _num_fonts_in_collection;
        /// <summary>
        /// Start offsets of each font in a collection, in file order, filled by
        /// `readTTCCollectionTable` and read through the 1-based `getCollectionOffset`.
        /// </summary>
        private long[] _collection_offsets;
        /// <summary>
        /// Returns the hhea ascender in font design units, without conversion, or 0 when `readHhea`
        /// has not run.
        /// </summary>
        public int getHHEA_Ascender()
        {
            if (_horizontalHeaderTable == null)
            {
                return 0;
            }
            return _horizontalHeaderTable.ascender;
        }

        /// <summary>
        /// Returns the hhea descender in font design units, or 0 when `readHhea` has not run; the
        /// value is signed as read and is usually negative.
        /// </summary>
        public int getHHEA_Descender()
        {
            if (_horizontalHeaderTable == null)
            {
                return 0;
            }
            return _horizontalHeaderTable.descender;
        }
        public void setIsAdobeRoman(bool b)
        {
            _isAdobeRoman = b;
        }
        #region Private member variables 

        /// <summary>
        /// 256 widths indexed by single-byte code, allocated and seeded by `initialiseAnsiWidths`
        /// and then overwritten by format 4 cmap reading.
        /// </summary>
        private int[] _ansiWidths;
        /// <summary>
        /// Holds the first and last character codes seen in the cmap; a format 4 subtable replaces
        /// it, while format 12 keeps and extends it.
        /// </summary>
        private ControlData _control;
        private string _fileName;
        /// <summary>
        /// Set by `readCmap` from the encoding ID of the last Windows encoding 0 or 1 subtable it
        /// visits.
        /// </summary>
        private bool m_is_symbol_font;

        #endregion

        #region Tables 
        /// <summary>
        /// One entry per glyph, indexed by glyph id, holding width, left side bearing, glyph data
        /// offset and the Unicode values mapped to that glyph.
        /// </summary>
        private GlyphMetric[] _metricsHorizontal;
        private KerningTable _kerningTable;
        private HeadTable _head;
        private MAXPTable _maxp;
        private LocaTable _locaTable;
        private NameTable _nameTable;
        private HorizontalHeaderTable _horizontalHeaderTable;
        private PCLTTable pclt_;
        private PostTable _postTable;
        private OS2Table _os2;

        #endregion
        /// <summary>
        /// Maps an input glyph index to its substitute glyph index, filled by
        /// `readSpecifiedOutputGlyphIndices` and used by `updateCmapWithSubstitutions` and
        /// `dumpGSUBMap`.
        /// </summary>
        GenericMap _gsubInputToOutputGlyphIndexMap = new GenericMap();
        public TableDirectory _tableDirectory = new TableDirectory();

        public TableDirectoryEntry addDirectoryEntry(string name)
        {
            
            return _tableDirectory.addDirectoryEntry(name);
        }
        #region Public member functions

        public bool getIsAdobeRoman()
        {
            return _isAdobeRoman;
        }
        /// <summary>
        /// Glyph 0 is the fallback glyph, so its width is returned; the result is 0 if hmtx has not
        /// been read or holds no entries.
        /// </summary>
        public int getWidthOfNoDefCharacter()
        {
            if (_metricsHorizontal != null &&
                _metricsHorizontal.Length > 0)
            {
                return _metricsHorizontal[0].getWidth();
            }
            return 0;
        }

        public GlyphMetric[] getMetrics()
        {
            return _metricsHorizontal;
        }

        public NameTable getNameTable()
        {
            return _nameTable;
        }

        public bool tableExists(string name)
        {
            return _tableDirectory.tableExists(name);
        }

        /// <summary>
        /// Scales a value from font design units with the head table's units-per-em; the value is
        /// returned unscaled when `readHead` has not run.
        /// </summary>
        public int convertToPDFUnits(int n)
        {
            if (_head != null)
            {
                return _head.convertTTFToPDF(n);
            }
            return n;
        }

        public TableDirectoryEntry getTable(string s)
        {
            return _tableDirectory.getEntry(s);
        }

        public HeadTable getHeadTable()
        {
            return _head;
        }

        public HorizontalHeaderTable getHorizontalHeaderTable()
        {
            return _horizontalHeaderTable;
        }
        /// <summary>
        /// Replaces the whole buffer with a zeroed one of `n` bytes, discarding any loaded data;
        /// `appendFrom` and the header writers write into this buffer.
        /// </summary>
        public void setCapacity(int n)
        {
            try
            {
                _data = new byte[n];
            }
            catch (OutOfMemoryException e)
            {
                throw e;
            }
        }

        public int getCapacity()
        {
            if (_data == null)
            {
                return 0;
            }
            return _data.Length;
        }

        public string getFileName()
        {
            return _fileName;
        }

        /// <summary>
        /// `loadData` fills the buffer from the file, and the cursor is reset to 0 so the first
        /// read starts at the file header. Any failure is logged and rethrown wrapped in
        /// `IbexException`.
        /// </summary>
        public void load(RenderingContext rc, string fileName)
        {
            _fileName = fileName;
            try
            {
                this.loadData(rc, fileName);
                _offset = 0;
            }
            catch (System.Exception e)
            {
                Logger.getLogger().warning(e);
                throw new IbexException(e);
            }
        }

        /// <summary>
        /// `start_offset` is 0 for a single font; for a collection, pass the value from
        /// `getCollectionOffset`. The first 4 skipped bytes are the sfnt version. Each directory
        /// record is 16 bytes: tag, checksum, offset and length. Records are added to the existing
        /// `_tableDirectory`, so a second call adds to the records already there.
        /// </summary>
        public TableDirectory readTableDirectory(int start_offset)
        {
            _offset = start_offset;
            _offset += 4;
            _tableDirectory.setNumTablesRead(this.readUnsignedShort());
            _tableDirectory.searchRange = this.readUnsignedShort();
            _tableDirectory.entrySelector = this.readUnsignedShort();
            _tableDirectory.rangeShift = this.readUnsignedShort();

            for (int i = 0; i < _tableDirectory.getNumTables(); i++)
            {
                string tag = read4ByteAnsiString();
                TableDirectoryEntry entry = _tableDirectory.addDirectoryEntry(tag);
                entry.setTag(tag);
                entry.setChecksum(this.readUnsignedLong());
                entry.setOffsetOfTable(this.readUnsignedLong());
                entry.setLength(this.readUnsignedLong());
            }
            return _tableDirectory;
        }

        /// <summary>
        /// Skips the 4-byte version and keeps only the glyph count, which sizes the hmtx and loca
        /// reads.
        /// </summary>
        public void readMaxp()
        {
            _maxp = new MAXPTable();
            _offset = (int)_tableDirectory.getOffsetForTable("maxp");
            _offset += 4;
            _maxp.numberOfGlyphs = this.readUnsignedShort();
        }

        public int getNumberOfGlyphs()
        {
            if (_maxp == null)
            {
                return 0;
            }
            return _maxp.numberOfGlyphs;
        }

        /// <summary>
        /// Walks the head table field by field: units-per-em sits at byte 18, the bounding box
        /// starts at byte 36, and indexToLocFormat sits at byte 50.
        /// </summary>
        public void readHead()
        {
            _head = new HeadTable();
            _offset = (int)_tableDirectory.getOffsetForTable("head");
            _offset += 4; //version
            _offset += 4; //fontRevision
            _offset += 4; //checksum
            _offset += 4; //magicNumber
            _offset += 2; //flags 
            _head.setUnitsPerEM((int)this.readUnsignedShort());
            _offset += 8; //created
            _offset += 8; //modified
            _head.xMin = this.readShort();
            _head.yMin = this.readShort();
            _head.xMax = this.readShort();
            _head.yMax = this.readShort();
            _head.macStyle = this.readUnsignedShort();
            _head.smallestReadablePX = this.readUnsignedShort();
            _offset += 2; // fontDirectionHint,deprecated
            int indexToLocFormat = this.readShort();
            // Any nonzero indexToLocFormat is treated as 1, which selects 32-bit loca offsets in
            // `readLoca`.
            if (indexToLocFormat == 0)
            {
                _head.formatOfLocaTable = 0;
            }
            else
            {
                _head.formatOfLocaTable = 1;
            }
        }


        /// <summary>
        /// After the 4-byte version the ascender and descender are read as signed values.
        /// numberOfHMetrics is the last field, and `readHmtx` depends on it.
        /// </summary>
        public void readHhea()
        {
            _horizontalHeaderTable = new HorizontalHeaderTable();
            _offset = (int)_tableDirectory.getOffsetForTable("hhea");
            _offset += 4; //version
            _horizontalHeaderTable.ascender = this.readShort();
            _horizontalHeaderTable.descender = this.readShort();
            _horizontalHeaderTable.lineGap = this.readFWord();
            _horizontalHeaderTable.advanceWidthMax = this.readFWord();
            _horizontalHeaderTable.minLeftSideBearing = this.readFWord();
            _horizontalHeaderTable.minRightSideBearing = this.readFWord();
            _horizontalHeaderTable.xMaxExtent = this.readFWord();
            _offset += 2; //caretSlopeRise
            _offset += 2; //caretSlopeRun
            _offset += 2; //caretOffset
            _offset += 2; //reserved
            _offset += 2; //reserved;
            _offset += 2; //reserved
            _offset += 2; //reserved
            _offset += 2; //metricDataFormat
            _horizontalHeaderTable.numberOfHMetrics = this.readUnsignedShort();
        }
        /// <summary>
        /// Needs `readMaxp` and `readHhea` first; the count of metric pairs comes from the header
        /// stored by `readHhea`. The array size is the larger of numberOfHMetrics and the glyph
        /// count, so every glyph id below that size has an entry.
        /// </summary>
        public void readHmtx(HorizontalHeaderTable hhea)
        {
            int n_numGlyphs = this.getNumberOfGlyphs();
            _offset = (int)_tableDirectory.getOffsetForTable("hmtx");
            int len = (int)System.Math.Max(_horizontalHeaderTable.numberOfHMetrics, n_numGlyphs);
            _metricsHorizontal = new GlyphMetric[len];
            for (int i = 0; i < _metricsHorizontal.Length; i++)
            {
                _metricsHorizontal[i] = new GlyphMetric();
            }
            int index = 0;
            int lastWidth = 0;
            int lastLSB = 0;
            for (; index < _horizontalHeaderTable.numberOfHMetrics; index++)
            {
                lastWidth = this.readUnsignedFWord();
                lastLSB = this.readUnsignedFWord();
                _metricsHorizontal[index].setWidth(lastWidth);
                _metricsHorizontal[index].setLSB(lastLSB);
            }
            // Glyphs past the stored pairs repeat the last pair read. For example, with 3 pairs
            // and 5 glyphs, entries 3 and 4 copy entry 2's width and side bearing; with no pairs
            // they stay at 0.
            for (;
                index < _metricsHorizontal.Length;
                index++)
            {
                _metricsHorizontal[index].setWidth(lastWidth);
                _metricsHorizontal[index].setLSB(lastLSB);
            }
        }

        /// <summary>
        /// Reads a byte-indexed cmap body: it skips length and language, then maps each code from 0
        /// to 255 to the one-byte glyph id stored for it. The cursor must already be past the
        /// format field.
        /// </summary>
        public GenericMap readFormat0()
        {
            GenericMap map = new GenericMap();
            _offset += 2;
            _offset += 2;
            for (int i = 0; i < 256; i++)
            {
                map[i] = this.readUnsignedByte();
            }
            return map;
        }

        /// <summary>
        /// Glyph ids outside the metrics array are ignored, so cmap entries that point past the
        /// glyph count leave no trace here.
        /// </summary>
        private void updateListOfUnicodesForGlpyh(int glyphIndex,
                                                  int unicodeCode)
        {
            if (glyphIndex >= 0 &&
                glyphIndex < _metricsHorizontal.Length)
            {
                _metricsHorizontal[glyphIndex].addUnicode(unicodeCode);
            }
        }

        /// <summary>
        /// Looks up the ANSI codes that stand for this Unicode value and gives each one the glyph's
        /// width. Glyph 0 and out-of-range glyphs are skipped, so those codes keep the default set
        /// by `initialiseAnsiWidths`, which must have run first.
        /// </summary>
        private void Format4_UpdateAnsiCodesForUnicodeValue(GenericMap ansiCodesForUnicodeValue,
                                                            int glyphIndex,
                                                            int unicodeCode)
        {
            GenericList codes = (GenericList)ansiCodesForUnicodeValue[unicodeCode];
            if (codes != null)
            {
                System.Collections.IEnumerator ie = codes.GetEnumerator();
                while (ie.MoveNext())
                {
                    int code = IntHelper.intFromObject(ie.Current);
                    if ((glyphIndex > 0) &&
                        (glyphIndex < _metricsHorizontal.Length))
                    {
                        _ansiWidths[code] = _metricsHorizontal[glyphIndex].getWidth();
                    }
                }
            }
        }

        /// <summary>
        /// When the font has no OS/2 table, the object is still created, so `loadedOS2Table`
        /// returns true and the position fields stay at their defaults.
        /// </summary>
        public void readOS2()
        {
            _os2 = new OS2Table();
            if (!_tableDirectory.tableExists("OS/2"))
            {
                _os2.embeddable = true;
                return;
            }
            // The first 8 bytes are skipped, and the fields after fsType are read until
            // ySubscriptYOffset. The superscript Y offset and both strikeout values are then taken
            // after skipping 6 more bytes.
            _offset = (int)_tableDirectory.getOffsetForTable("OS/2");
            _offset += 2; //version
            _offset += 2; //xAvgCharWidth
            _offset += 2; //usWeightClass
            _offset += 2; //usWidthClass
            this.readShort(); //fsType
            _os2.embeddable = true;
            this.readShort(); //ySubscriptXSize
            this.readShort(); //ySubscriptYSize
            this.readShort(); //ySubscriptXOffset
            _os2.ySubscriptYOffset = this.readShort();
            _offset += 2; //ySuperscriptXSize
            _offset += 2; //ySuperscriptYSize
            _offset += 2; //ySuperscriptXOffset
            _os2.ySuperscriptYOffset = this.readShort();
            _os2.yStrikeoutSize = this.readShort();
            _os2.yStrikeoutPosition = this.readShort();
        }

        public bool loadedOS2Table()
        {
            return (_os2 != null);
        }

        public int getOS2YSuperscriptYOffset()
        {
            if (_os2 == null)
            {
                return 0;
            }
            return _os2.ySuperscriptYOffset;
        }

        public int getOS2YSubscriptYOffset()
        {
            if (_os2 == null)
            {
                return 0;
            }
            return _os2.ySubscriptYOffset;
        }

        public int getOS2YStrikeoutSize()
        {
            if (_os2 == null)
            {
                return 0;
            }
            return _os2.yStrikeoutSize;
        }

        public int getOS2YStrikeoutPosition()
        {
            if (_os2 == null)
            {
                return 0;
            }
            return _os2.yStrikeoutPosition;
        }

        /// <summary>
        /// Reads numGlyphs + 1 offsets; the extra last offset marks the end of the last glyph's
        /// data. It needs `readHead` for the format and `readHmtx` for an array with at least
        /// numGlyphs entries.
        /// </summary>
        public void readLoca()
        {
            int n_numGlyphs = this.getNumberOfGlyphs();
            _offset = (int)_tableDirectory.getOffsetForTable("loca");
            for (int i = 0; i < n_numGlyphs + 1; i++)
            {
                int off = 0;
                if (_head.formatOfLocaTable == 1)
                {
                    off = (int)this.readUnsignedLong();
                }
                else
                {
                    // Short-format loca entries store half the real offset. For example, a stored
                    // 0x0010 becomes byte offset 32.
                    off = (int)this.readUnsignedShort();
                    off *= 2;
                }
                if (i < n_numGlyphs)
                {
                    _metricsHorizontal[i].setOffset(off);
                }
                else
                {
                    _locaTable = new LocaTable();
                    _locaTable.setEndOfTable(off);
                }
            }
        }

        /// <summary>
        /// Uses the first record with name ID 6, whatever its platform, and returns as soon as it
        /// is found. If there is no such record, the font name stays null.
        /// </summary>
        public void readNameTable()
        {
            _nameTable = new NameTable();
            _offset = (int)_tableDirectory.getOffsetForTable("name");
            int tableOffset = _offset;
            _offset += 2;
            int count = this.readUnsignedShort();
            int stringOffset = this.readUnsignedShort();
            bool found = false;
            for (int i = 0; (i < count) && !found; ++i)
            {
                int platformID = this.readUnsignedShort();
                this.readUnsignedShort(); //encodingID
                this.readUnsignedShort(); //languageID
                int nameID = this.readUnsignedShort();
                int length = this.readUnsignedShort();
                int offset = this.readUnsignedShort();
                if (nameID == NAMEID_postTableSCRIPT_NAME)
                {
                    // String data lives at table start + storage offset + record offset. For
                    // example, with 1000 + 78 + 20 the string is read from byte 1098.
                    _offset = tableOffset + stringOffset + offset;
                    // Platforms 0 and 3 store two-byte characters, so `length` is passed to the
                    // Unicode reader; other platforms use single-byte strings.
                    if ((platformID == 0) || (platformID == 3))
                    {
                        _nameTable.fontName = this.readUnicodeString(length);
                    }
                    else
                    {
                        _nameTable.fontName = this.readString(length);
                    }
                    found = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Returns the table read by this call or an earlier one, or null when the font has no PCLT
        /// table and none was read before. xHeight is at byte 10, capHeight at 16 and serifStyle at
        /// 52.
        /// </summary>
        public PCLTTable readPclt()
        {
            if (_tableDirectory.tableExists("PCLT"))
            {
                pclt_ = new PCLTTable();
                _offset = (int)_tableDirectory.getOffsetForTable("PCLT");
                _offset += 4; //version
                _offset += 4; //fontNumber
                _offset += 2; //pitch
                pclt_.xHeight = this.readUnsignedShort();
                _offset += 2; //style
                _offset += 2; //typeFamily
                pclt_.capHeight = this.readUnsignedShort();
                _offset += 2; //symbolSet
                _offset += 16; //typeface
                _offset += 8; //characterComplement
                _offset += 6; //filename
                _offset += 1; //strokeWeight
                _offset += 1; //widthType
                pclt_.serifStyle = this.readByte();
            }
            return pclt_;
        }

        public PCLTTable getPCLT()
        {
            return pclt_;
        }

        /// <summary>
        /// The 32-byte header is read for every format: version, italic angle as 16.16 fixed point,
        /// underline position and thickness, fixed-pitch flag and four skipped memory fields.
        /// Format 1 stops there, and formats other than 1 and 2 also leave after the header.
        /// </summary>
        public void readPostTable()
        {
            _postTable = new PostTable();
            _offset = (int)_tableDirectory.getOffsetForTable("post");
            long formatType = this.readLong();
            _postTable.italicAngle = this.readFixed1616();
            _postTable.underlinePosition = this.readShort();
            _postTable.underlineThickness = this.readShort();
            _postTable.fixedPitch = this.readUnsignedLong();
            _offset += 4; //minMemType42
            _offset += 4; //maxMemType42
            _offset += 4; //minMemType1
            _offset += 4; //maxMemType1
            if (formatType == 0x00010000)
            {
                return;
            }
            else if (formatType == 0x00020000)
            {
                // Format 2: one index per glyph follows, then one length-prefixed string for each
                // index above 257. The names are read in order after all the indices.
                int numGlyphs = this.readUnsignedShort();
                int[] indices = new int[numGlyphs];
                int numberOfGlyphNamesThatAreNotStandard = 0;
                int i;
                for (i = 0; i < numGlyphs; i++)
                {
                    indices[i] = this.readUnsignedShort();
                    if (indices[i] > GLYPHS_IN_MAC_STANDARD_ORDER)
                    {
                        numberOfGlyphNamesThatAreNotStandard++;
                    }
                }
                string[] glyphnames = new string[numberOfGlyphNamesThatAreNotStandard];
                for (int j = 0; j < glyphnames.Length; j++)
                {
                    int len = (int)this.readUnsignedByte();
                    glyphnames[j] = this.readString(len);
                }
                for (i = 0; i < numGlyphs; i++)
                {
                    int index = indices[i];
                    if ((index < 0)
                        || (index > GLYPHS_IN_MAC_STANDARD_ORDER)
                        || (i >= _metricsHorizontal.Length))
                    {
                        if ((index <= short.MaxValue)
                            && ((i) < _metricsHorizontal.Length))
                        {
                            index -= 258;
                        }
                        continue; //bail if the index is out of bounds
                    }
                }
                return;
            }
        }

        /// <summary>
        /// Each subtable header has version, length and coverage, and the format is derived from
        /// coverage. Only format 0 bodies are read. Each pair fills three slots of the flat `data`
        /// array: left glyph, right glyph and signed value. For example, pair 2 fills slots 6, 7
        /// and 8.
        /// </summary>
        public void readKerningTable()
        {
            _kerningTable = new KerningTable();
            _offset = (int)_tableDirectory.getOffsetForTable("kern");
            this.readUnsignedShort(); //version
            _kerningTable.nTables = this.readUnsignedShort();
            _kerningTable.subTables = new KerningSubTable[
                _kerningTable.nTables];
            for (
                int subTable = 0;
                subTable < _kerningTable.subTables.Length;
                subTable++)
            {
                _kerningTable.subTables[subTable] = new KerningSubTable();
                _kerningTable.subTables[subTable].version
                    = this.readUnsignedShort();
                _kerningTable.subTables[subTable].length
                    = this.readUnsignedShort();
                _kerningTable.subTables[subTable].coverage
                    = this.readUnsignedShort();

                KerningSubTable kst = _kerningTable.subTables[subTable];
                long format = kst.getFormat();

                if (format == 0)
                {
                    kst.nPairs = this.readUnsignedShort();
                    // The three binary-search fields are skipped; pairs are kept in file order.
                    _offset += 2; //searchRange;
                    _offset += 2; //entrySelector
                    _offset += 2; //rangeShift
                    kst.allocateSpaceForPairs(kst.nPairs);
                    for (int p = 0;
                        p < kst.nPairs;
                        p++)
                    {
                        int index = p * 3;
                        kst.data[index] = this.readUnsignedShort();
                        kst.data[index + 1] = this.readUnsignedShort();
                        kst.data[index + 2] = this.readFWord();
                    }
                }
            }
        }

        /*
         * 'kern' pairs are pre-scaled by the Font Director based upon the font's design units.
         * @return short, signed
         */
        private int readFWord()
        {
            return this.readShort();
        }

        public TableDirectoryEntry getTableDirectoryEntry(string name)
        {
            return _tableDirectory.getEntry(name);
        }

        /// <summary>
        /// Places the write cursor just past the file header and table directory, where
        /// `appendFrom` can start writing table data.
        /// </summary>
        public void moveToHeadStart()
        {
            _offset = this.calculateHeadStart();
        }

        /// <summary>
        /// 12-byte offset table plus 16 bytes per directory record. For example, 9 tables give 12 +
        /// 144 = 156.
        /// </summary>
        public int calculateHeadStart()
        {
            int ret = 12; //file header
            ret += (_tableDirectory.getNumTables() * 16); //directory
            return ret;
        }

        /// <summary>
        /// Copies `len` bytes from the source font's buffer into this buffer at the cursor, then
        /// advances the cursor by `len`. The destination must have room, for example through
        /// `setCapacity`.
        /// </summary>
        public void appendFrom(TTFileInMemory source_, int sourceOffset, int len)
        {
            Array.Copy(source_._data,
                sourceOffset,
                 _data,
                _offset,
                len);
            _offset += len;
        }

        public int getTableCount()
        {
            return _tableDirectory.getTableCount();
        }

        public void calculateTableChecksums()
        {
            _tableDirectory.calculateTableChecksums(this);
        }

        /// <summary>
        /// Adds up big-endian 32-bit words from `start`, wrapping the sum modulo 2^32. Bytes 00 01
        /// 00 00 add 0x00010000. The loop stops at the first word that would run past the buffer
        /// end, so a trailing partial word adds nothing.
        /// </summary>
        public long calculateChecksum(int start, int len)
        {
            long ret = 0L;
            for (int i = 0; (i < len) && (start + i + 3) < _data.Length; i += 4)
            {
                long v = ((long)_data[start + i] << 24);
                v += (_data[start + i + 1] << 16);
                v += (_data[start + i + 2] << 8);
                v += _data[start + i + 3];
                ret += v;
                // The running sum is below 2^32 before each addition and each word is at most
                // 0xFFFFFFFF, so a single subtraction brings it back into range.
                if (ret > 0xFFFFFFFFL)
                {
                    ret = ret - 0x100000000L;
                }
            }
            return ret;
        }

        public void writeHeaders()
        {
            _tableDirectory.write(this);
        }

        /// <summary>
        /// Valid only after `readLoca`, which creates the loca object while reading the last
        /// offset.
        /// </summary>
        public int getLocaTable_EndOfTable()
        {
            return _locaTable.getEndOfTable();
        }

        public string getFontName()
        {
            if (_nameTable == null)
            {
                return null;
            }
            return _nameTable.fontName;
        }

        public KerningTable getKerningTable()
        {
            return _kerningTable;
        }

        public PostTable getPostTable()
        {
            return _postTable;
        }

        private void readCalculatedOutputGlyphIndices()
        {
            readUnsignedShort(); //numberOfCalculatedGlyphs
        }

        /// <summary>
        /// Reads a list of substitute glyphs, then seeks to the coverage table at subtable offset +
        /// coverage offset. Only coverage format 1, a plain glyph list, is handled. The i-th
        /// covered glyph maps to the i-th substitute, and pairing stops at the shorter list.
        /// </summary>
        private void readSpecifiedOutputGlyphIndices(int subtableOffset, int coverageOffset)
        {
            int numGlyphOutputs = readUnsignedShort();
            int[] outputGlyphIndices = new int[numGlyphOutputs];
            int i;
            for (i = 0; i < numGlyphOutputs; i++)
            {
                outputGlyphIndices[i] = readUnsignedShort();
            }
            int offset = subtableOffset + coverageOffset;
            _offset = offset;
            int coverageFormat = readUnsignedShort();
            if (1 == coverageFormat)
            {
                int glyphCount = readUnsignedShort();
                int[] inputGlyphIndices = new int[glyphCount];
                for (int j = 0; j < glyphCount; j++)
                {
                    inputGlyphIndices[j] = readUnsignedShort();
                }
                for (i = 0;
                    (i < numGlyphOutputs) && (i < glyphCount);
                    i++)
                {
                    _gsubInputToOutputGlyphIndexMap[inputGlyphIndices[i]]
                        = outputGlyphIndices[i];
                }
            }
        }

        /// <summary>
        /// Copies the substitution map into an `IbexSortedList` before logging, so the log lines
        /// follow that list's order rather than the hash map's.
        /// </summary>
        public void dumpGSUBMap()
        {
            Logger.getLogger().info("dump of font GSUB substitution map");
            IbexSortedList sl = new IbexSortedList();
            foreach (System.Collections.DictionaryEntry de in this._gsubInputToOutputGlyphIndexMap)
            {
                int inputGlyphIndex = (int)de.Key;
                int outputGlyphIndex = (int)de.Value;
                sl.Add(inputGlyphIndex, outputGlyphIndex);
            }
            foreach (System.Collections.DictionaryEntry de2 in sl)
            {
                int inputGlyphIndex = (int)de2.Key;
                int outputGlyphIndex = (int)de2.Value;
                Logger.getLogger().info(
                    "replace glyph "
                    + inputGlyphIndex
                    + " with glyph "
                    + outputGlyphIndex);
            }
        }

        /// <summary>
        /// For each substitution from input to output glyph, the output glyph takes on the input
        /// glyph's Unicode value in `glyphIndexToUnicode`. For example, with U+0041 on glyph 50 and
        /// 50→120, entry 120 becomes 0x41. `unicodeCodeToGlyphNumber` is left unchanged.
        /// </summary>
        public void updateCmapWithSubstitutions(GenericMap unicodeCodeToGlyphNumber,
                                                 GenericMap glyphIndexToUnicode)
        {
            foreach (System.Collections.DictionaryEntry de in this._gsubInputToOutputGlyphIndexMap)
            {
                int output = (int)de.Value;
                int input = (int)de.Key;
                object uc = glyphIndexToUnicode[input];
                if (uc != null)
                {
                    int unicodeCode = (int) uc;
                    if (unicodeCode != output)
                    {
                        glyphIndexToUnicode[output] = unicodeCode;
                    }
                }
            }
        }

        /// <summary>
        /// Entered with the cursor just after the format field. It rebuilds `_control`, so first
        /// and last char reflect only this subtable and any later format 12 subtable.
        /// </summary>
        private void readFormat4CMAP(GenericMap unicodeCodeToGlyphIndex, GenericMap glyphIndexToUnicode, GenericMap ansiCodesForUnicodeValue,int encodingID)
        {
            _control = new ControlData();
            int length = readUnsignedShort();
            _offset += 2; //language
            int twiceNumSegments = readUnsignedShort();
            readUnsignedShort(); //searchRange; //as returned by font
            readUnsignedShort(); //entrySelector;
            readUnsignedShort(); //rangeShift;
            int numSegments = twiceNumSegments / 2;
            // The fixed part is 16 bytes, with 14 header bytes and 2 padding bytes, plus four
            // arrays of 2 × segment count bytes; what remains is glyph ids. For example, length 56
            // with 2 segments gives (56 − 32) / 2 = 12 entries.
            int numGlypIdArray = (length - (16 + 8 * numSegments)) / 2;
            int[] endCount = new int[numSegments];
            int[] startCount = new int[numSegments];
            int[] idDelta = new int[numSegments];
            int[] idRangeOffset = new int[numSegments];
            int[] glyphIdArray = new int[numGlypIdArray];
            int i;
            for (i = 0; i < numSegments; i++)
            {
                endCount[i] = readUnsignedShort();
            }
            // Skips the 2-byte pad between the end codes and the start codes.
            _offset += 2;
            for (i = 0; i < numSegments; i++)
            {
                startCount[i] = readUnsignedShort();
            }
            for (i = 0; i < numSegments; i++)
            {
                idDelta[i] = readUnsignedShort();
            }
            // Keeps the address of the idRangeOffset array, because each idRangeOffset value is
            // relative to its own slot in that array.
            int posn = _offset;
            for (int j = 0; j < numSegments; j++)
            {
                idRangeOffset[j] = readUnsignedShort();
            }
            for (int k = 0; k < numGlypIdArray; k++)
            {
                glyphIdArray[k] = readUnsignedShort();
            }
            for (int seg = 0; seg < numSegments; seg++)
            {
                for (int charCode = startCount[seg]; charCode <= endCount[seg]; charCode++)
                {
                    // 0xFFFF ends the final segment and is never mapped.
                    if (charCode != 65535)
                    {
                        if (this._control.lastChar < charCode)
                        {
                            this._control.lastChar = charCode;
                        }
                        // firstChar -1 means no code has been seen yet.
                        if (this._control.firstChar == -1 || charCode < this._control.firstChar)
                        {
                            this._control.firstChar = charCode;
                        }
                        int glyphId;
                        if (idRangeOffset[seg] != 0)
                        {
                            int startOfCurrentSegment = startCount[seg];
                            int offsetWithinCurrentSegment = charCode - startOfCurrentSegment;
                            // The glyph id address is slot address + idRangeOffset + 2 × (code −
                            // start), and the cursor seeks there to read it. For example, for
                            // segment 1 with posn 200, idRangeOffset 10 and code start + 3, it
                            // reads byte 200 + 2 + 10 + 6 = 218.
                            int segmentStart = posn + 2 * seg;

                            int tmp = idRangeOffset[seg]
                                + (offsetWithinCurrentSegment * 2)
                                + segmentStart;
                            this._offset = tmp;
                            int index = readUnsignedShort();
                            if (index == 0)
                            {
                                glyphId = 0;
                            }
                            else
                            {
                                // A stored 0 stays glyph 0; otherwise the delta is added modulo
                                // 65536, so a delta read unsigned acts as negative.
                                glyphId = (index
                                        + idDelta[seg])
                                        %
                                        65536;
                            }
                        }
                        else
                        {
                            // Direct mapping with 16-bit wraparound. For example, code 0x41 with
                            // delta 0xFFE3 gives (65 + 65507) & 0xFFFF = 36.
                            glyphId = (charCode + idDelta[seg]) & 0xFFFF;
                        }

                        if (encodingID == 0)
                        {
                            // from the truetype doc, mapping into MS symbol encodings consist of taking ascii values and adding them to 0xF000
                            int tmp = charCode - 0xF000;
                            if (tmp < 0)
                            {
                                tmp = charCode;
                            }
                            unicodeCodeToGlyphIndex[tmp] =  glyphId;
                        }
                        else
                        {
                            unicodeCodeToGlyphIndex[charCode] =  glyphId;
                        }
                        // The reverse map always stores the raw code, and a later code for the
                        // same glyph overwrites an earlier one.
                        glyphIndexToUnicode[glyphId] = charCode;
                        this.updateListOfUnicodesForGlpyh(glyphId, charCode);
                        this.Format4_UpdateAnsiCodesForUnicodeValue(ansiCodesForUnicodeValue, glyphId, charCode);
                        if (glyphId >= 0 && glyphId < this._metricsHorizontal.Length)
                        {
                            _widths_for_character_code[charCode] = this._metricsHorizontal[glyphId].getWidth();
                        }
                    }
                }

            }
        }

        private void readFormat0(GenericMap unicodeCodeToGlyphNumber,
                                 GenericMap glyphIndexToUnicode)
        {
            readUnsignedShort(); //length;
            readUnsignedShort(); //language
        }

        /// <summary>
        /// Reads every encoding record: platform, encoding and a 32-bit offset from the cmap start,
        /// kept both relative and absolute. It then parses only platform 3 subtables: encodings 0
        /// and 1 in format 4, and encoding 10 in formats 4 and 12. Each matching subtable writes
        /// into the same caller maps, so later ones overwrite shared keys. `readHmtx` must run
        /// first.
        /// </summary>
        public CMap readCmap(GenericMap unicodeCodeToGlyphNumber,
                             GenericMap glyphIndexToUnicode,
                             GenericMap ansiCodesForUnicodeValue)
        {
            CMap ret = new CMap();
            _offset = (int)_tableDirectory.getOffsetForTable("cmap");
            ret.offset = _offset;
            _offset += 2; //version
            ret.nTables = this.readUnsignedShort();
            ret.encodings = new CMapEncoding[ret.nTables];
            for (int i = 0; i < ret.nTables; i++)
            {
                ret.encodings[i] = new CMapEncoding();
                ret.encodings[i].platformID = this.readUnsignedShort();
                ret.encodings[i].encodingID = this.readUnsignedShort();
                ret.encodings[i].relativeOffset = (int)this.readUnsignedLong();
                ret.encodings[i].absoluteOffset =
                    ret.encodings[i].relativeOffset
                        + ret.offset;
            }
            for (int i = 0; i < ret.nTables; i++)
            {
                CMapEncoding enc = ret.encodings[i];
                if (enc.platformID == 3)
                {
                    if (enc.encodingID == 1
                        || (enc.encodingID == 0))
                    {
                        if (enc.encodingID == 0)
                        {
                            m_is_symbol_font = true;
                        }
                        else
                        {
                            m_is_symbol_font = false;
                        }
                        _offset = enc.absoluteOffset;
                        int format = this.readUnsignedShort();
                        if (format == 4)
                        {
                            this.readFormat4CMAP(unicodeCodeToGlyphNumber, glyphIndexToUnicode, ansiCodesForUnicodeValue, enc.encodingID);
                        }
                    }
                    else if (enc.encodingID == 10)
                    {
                        // Encoding 10 can be either format 4 or format 12; any other format is
                        // skipped.
                        _offset = enc.absoluteOffset;
                        int format = readUnsignedShort();
                        if (format == 4)
                        {
                            this.readFormat4CMAP(unicodeCodeToGlyphNumber, glyphIndexToUnicode, ansiCodesForUnicodeValue, enc.encodingID);
                        }
                        else if (format == 12)
                        {
                            this.readFormat12CMAP(unicodeCodeToGlyphNumber, glyphIndexToUnicode, ansiCodesForUnicodeValue, enc.encodingID);
                        }

                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// The strikeout values come from OS/2 and are converted to PDF units; with no OS/2 data
        /// the result is 0.
        /// </summary>
        public int getStrikeoutThickness()
        {
            return convertToPDFUnits(getOS2YStrikeoutSize());
        }

        public int getStrikeoutOffset()
        {
            return convertToPDFUnits(getOS2YStrikeoutPosition());
        }

        /// <summary>
        /// Without a post table a fixed value is returned instead of a converted one.
        /// </summary>
        public int getUnderlineOffset()
        {
            if (_postTable == null)
            {
                return -105;
            }
            return convertToPDFUnits(_postTable.underlinePosition);
        }

        public int getUnderlineThickness()
        {
            if (_postTable == null)
            {
                return 73;
            }
            return convertToPDFUnits(_postTable.underlineThickness);
        }

        public int getSuperscriptOffset()
        {
            return convertToPDFUnits(getOS2YSuperscriptYOffset());
        }

        public int getSubscriptOffset()
        {
            return convertToPDFUnits(getOS2YSubscriptYOffset());
        }

        public int getOverlineOffset()
        {
            return 73;
        }

        /// <summary>
        /// Gives 0 when no cmap subtable was read. Otherwise it gives the highest code seen across
        /// the format 4 and format 12 subtables that were read.
        /// </summary>
        public int getLastChar()
        {
            if (_control != null)
            {
                return _control.lastChar;
            }
            return 0;
        }

        public int getFirstChar()
        {
            if (_control != null)
            {
                return _control.firstChar;
            }
            return 0;
        }

        public int[] getAnsiWidths()
        {
            return _ansiWidths;
        }

        /// <summary>
        /// Fills all 256 slots with glyph 0's width, so ANSI codes with no mapped glyph fall back
        /// to it. Call it after `readHmtx` (otherwise every slot is 0) and before `readCmap`.
        /// </summary>
        public void initialiseAnsiWidths()
        {
            _ansiWidths = new int[256];
            int widthOfNoDef = this.getWidthOfNoDefCharacter();
            for (int i = 0; i < _ansiWidths.Length; i++)
            {
                _ansiWidths[i] = widthOfNoDef;
            }
        }

        public GenericMap getWidthsByCharacterCode()
        {
            return this._widths_for_character_code;
        }

        /// <summary>
        /// Each group is 12 bytes: start code, end code and starting glyph. Codes map one-for-one,
        /// so a group from 0x1F600 to 0x1F602 starting at glyph 900 maps 0x1F601 to 901. End codes
        /// above 0x10FFFF are clamped. Unlike format 4, no ANSI widths are updated.
        /// </summary>
        private void readFormat12CMAP(GenericMap unicodeCodeToGlyphIndex, GenericMap glyphIndexToUnicode, GenericMap ansiCodesForUnicodeValue, int encodingID)
        {
            if (_control == null)
            {
                _control = new ControlData();
            }
            readUnsignedShort(); //reserved
            readUnsignedLong(); //length
            readUnsignedLong(); //language;
            long nGroups = readUnsignedLong();
            for (long i = 0; i < nGroups; i++)
            {
                long startCharCode = readUnsignedLong();
                long endCharCode = readUnsignedLong();
                long startGlyphId = readUnsignedLong();
                if (endCharCode > 0x10FFFF)
                {
                    endCharCode = 0x10FFFF;
                }
                for (long charCode = startCharCode; charCode <= endCharCode; charCode++)
                {
                    if (charCode > _control.lastChar)
                    {
                        _control.lastChar = (int) charCode;
                    }
                    if ((_control.firstChar == -1) || (charCode < _control.firstChar))
                    {
                        _control.firstChar = (int)charCode;
                    }
                    long glyphId = startGlyphId + (charCode - startCharCode);
                    unicodeCodeToGlyphIndex[(int)charCode] = (int)glyphId;
                    glyphIndexToUnicode[(int)glyphId] = (int)charCode;
                    this.updateListOfUnicodesForGlpyh((int)glyphId, (int)charCode);
                    if (glyphId >= 0 && glyphId < this._metricsHorizontal.Length)
                    {
                        _widths_for_character_code[(int)charCode] = this._metricsHorizontal[(int)glyphId].getWidth();
                    }
                }
            }
        }

        /// <summary>
        /// A collection header is a 4-byte tag, a 4-byte version, the font count and one 32-bit
        /// offset per font. The count is rejected when its offsets could not fit in the bytes left
        /// in the buffer.
        /// </summary>
        public void readTTCCollectionTable()
        {
            _offset = 0;
            _offset += 4; //ttcTag
            _offset += 4; //version
            _num_fonts_in_collection = readUnsignedLong(); //numFonts
            if (_num_fonts_in_collection < 0
                || _data == null
                || _num_fonts_in_collection * 4 > (long)(_data.Length - _offset))
            {
                throw new IbexException("invalid number of fonts reading TTC file");
            }
            _collection_offsets = new long[((int)_num_fonts_in_collection)];
            for (int i = 0; i < _num_fonts_in_collection; i++)
            {
                _collection_offsets[i] = readUnsignedLong();
            }
        }

        /// <summary>
        /// The index is 1-based, so 1 returns the first font's offset. `readTTCCollectionTable`
        /// must have run first.
        /// </summary>
        public long getCollectionOffset(int ttc_collection_index)
        {
            if ((ttc_collection_index < 1) || (ttc_collection_index > _collection_offsets.Length))
            {
                throw new IbexException("invalid ttc_collection_index reading TTC file");
            }
            return _collection_offsets[ttc_collection_index - 1];
        }
        private bool _isAdobeRoman = false;

        public bool getWindowsIsBold()
        {
            if (this._head == null)
            {
                return false;
            }
            return this._head.getWindowsIsBold();
        }

        public bool getWindowsIsItalic()
        {
            if (this._head == null)
            {
                return false;
            }
            return this._head.getWindowsIsItalic();
        }

        public bool getIsSymbolFont()
        {
            return m_is_symbol_font;
        }

        #endregion

        #region Debugging 

        private static bool debug;

        #endregion
    }
}
