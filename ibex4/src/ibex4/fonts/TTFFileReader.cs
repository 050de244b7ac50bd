namespace ibex4.fonts
{
	using GenericList = ibex4.collections.GenericList;
	using GenericMap = ibex4.collections.GenericMap;
	using HeadTable = ibex4.fonts.truetype.tables.HeadTable;
	using KerningSubTable = ibex4.fonts.truetype.tables.KerningSubTable;
	using KerningTable = ibex4.fonts.truetype.tables.KerningTable;
	using RenderingContext = ibex4.renderer.RenderingContext;
	using IntHelper = ibex4.utils.helpers.IntHelper;


// load a TrueType font file from disk fand convert to something suitable
// for embedding in a PDF
	internal class TTFFileReader
	{
		public const int TTC_NOT_A_COLLECTION = 0;

		////////////////
		// CONSTANTS //
		//////////////

		private const int MACSTYLE_BOLD = 1; // bit 0
		private const int MACSTYLE_ITALIC = 2; // bit 1


		////////////////////
		// MEMBER FIELDS //
		//////////////////

		private GenericMap _glyphIndexToUnicode = new GenericMap();
		private GenericMap _unicodeToGlyphIndex = new GenericMap();

		// this maps Unicode to the set of ANSI glyphs that share a common shape
		private GenericMap _ansiCodesForUnicodeValue;

		private TTFileInMemory _sourceFileInMemory;

		public void load(RenderingContext rc, string file_name, int ttc_collection_index)
		{
			try
			{
				// An offset of zero means the table directory is read from the start of the file.
				int offset = 0; // zero interpreted as Not A Collection in spite of correct sfnt


				// A collection index of zero means a plain font file; any other index picks a font
				// inside a collection and supplies its directory offset.
				if (ttc_collection_index == TTC_NOT_A_COLLECTION)
				{
					_sourceFileInMemory = new TTFileInMemory();
					_sourceFileInMemory.load(rc, file_name);
				}
				else
				{
					offset = loadSourceFileFromTTC(rc, file_name, ttc_collection_index);
				}

				// load SFNT Header
				_sourceFileInMemory.readTableDirectory(offset);

				// get Head table
				_sourceFileInMemory.readHead();
				// get Required Maximum Profile Table
				_sourceFileInMemory.readMaxp();
				// read Horizontal Header Table
				_sourceFileInMemory.readHhea();
				// get Horizontal Metrics Table
				_sourceFileInMemory.readHmtx(_sourceFileInMemory.getHorizontalHeaderTable());

				// create metrics table for WinAnsiEncoding from glyph widths in 'HMTX'
				initialiseAnsiTables();

				_sourceFileInMemory.readOS2();

				// read Index to Location Table
				_sourceFileInMemory.readLoca();
				// read up PCLT (dummy at present)
				try
				{
					_sourceFileInMemory.readPclt();
				}
				catch (ibex4.exceptions.NoSuchTableException x)
				{
				} // no problem if it doesn't exist

				_sourceFileInMemory.readNameTable();


				try
				{
					// Kerning is optional; without a kern table no kerning pairs are set later.
					if (_sourceFileInMemory.tableExists("kern"))
					{
						_sourceFileInMemory.readKerningTable();
					}
				}
				catch (ibex4.exceptions.NoSuchTableException x)
				{
				} // no problem if it doesn't exist


				_sourceFileInMemory.readCmap(_unicodeToGlyphIndex, _glyphIndexToUnicode, _ansiCodesForUnicodeValue); // must do before reading ttfglyf (!)
				_sourceFileInMemory.readPostTable();
				_sourceFileInMemory.setIsAdobeRoman(getIsAbobeRoman()); // wants to know whether to use WinAnsi or standard encoding names when RAWfonts is off
			}
			catch (System.Exception x)
			{
				// Every load failure reaches the caller wrapped in IbexException.
				throw new ibex4.exceptions.IbexException(x);
			}
		}

		private int loadSourceFileFromTTC(RenderingContext rc, string file_name, int ttc_collection_index)
		{
			_sourceFileInMemory = new TTFileInMemory();
			_sourceFileInMemory.load(rc, file_name);
			_sourceFileInMemory.readTTCCollectionTable();
			int offset = (int) _sourceFileInMemory.getCollectionOffset(ttc_collection_index);

			return offset;
		}

		private void initialiseAnsiTables()
		{
			_sourceFileInMemory.initialiseAnsiWidths();
			// Builds a map from Unicode value to every ANSI code that maps to it, since one
			// Unicode value can appear at more than one ANSI code.
			_ansiCodesForUnicodeValue = new GenericMap();
			// don't include codes 0-31, tables don't map these codes
			for (int n = 32;n < WinAnsiEncoding.size();n++)
			{
				int unicode = WinAnsiEncoding.getUnicodeForAnsi(n);
				GenericList ansis = (GenericList) _ansiCodesForUnicodeValue.getObject(unicode);
				if (ansis == null)
				{
					ansis = new GenericList();
					_ansiCodesForUnicodeValue.setObject(unicode, ansis);
				}
				ansis.Add(n);
			}
		}

		// convert from the truetype font design units to Adbode ems
		private int toPDFUnits(int n)
		{
			HeadTable head = _sourceFileInMemory.getHeadTable();
			if (head != null)
			{
				return head.convertTTFToPDF(n);
			}
			return n;
		}

		// check whether WinAnsiEncoding/Latin font (AdobeStandardLatinCharacterSet) would be useful
		private bool getIsAbobeRoman()
		{
			bool eowRoman = true;
			for (int n = 1;n < 256;n++)
			{
				string unicodeName = WinAnsiEncoding.getUnicodeNameForAnsi(n);
				if (unicodeName != null && !unicodeName.Equals("notdef"))
				{
					if (!AdobeStandardLatinCharacterSet.contains(unicodeName))
					{
						eowRoman = false;
					}
				}
			}
			return eowRoman;
		}

		/// <summary>
		/// Collects the ANSI codes for every Unicode value of a glyph. An out-of-range glyph, or
		/// one with no mapped Unicode values, gives an empty list.
		/// </summary>
		private GenericList getAnsiCodesForGlyph(int glyph)
		{
			GlyphMetric[] metrics = _sourceFileInMemory.getMetrics();
			GenericList ansis_list = new GenericList();

			if (glyph >= 0 && glyph < metrics.Length)
			{
				// could be Id Not Present
				for (int i = 0;i < metrics[glyph]._unicodeCodes.Count;i++)
				{
					object unicode_code = (object) metrics[glyph]._unicodeCodes[i];
					// a glyph may not always have a defined unicode counterpart
					if (unicode_code != null)
					{
						// a unicode value may map to more than one ANSI code
						int code = IntHelper.intFromObject(metrics[glyph]._unicodeCodes[i]);
						GenericList ansis = (GenericList) _ansiCodesForUnicodeValue.getObject(code);
						if (ansis != null)
						{
							foreach (object a in ansis)
							{
								ansis_list.Add(a);
							}
						}
					}
				}
			}
			return ansis_list;
		}

		/// <summary>
		/// Each subtable stores its pairs as triples of left glyph, right glyph and value. A pair
		/// is skipped when either glyph is 0 or the value is 0.
		/// </summary>
		private void calculateAnsiKerning(LogicalCompositeFont font)
		{
			KerningTable kern = _sourceFileInMemory.getKerningTable();
			if (kern == null)
			{
				return;
			}

			// for each subtable,
			for (int n = 0;n < kern.subTables.Length;n++)
			{
				KerningSubTable sub_table = kern.subTables[n];

				// for each kerning pair,
				for (int k = 0;k < sub_table.nPairs;k++)
				{
					int left_glyph = sub_table.data[k * 3];
					int right_glyph = sub_table.data[k * 3 + 1];
					int value = sub_table.data[k * 3 + 2];
					// -ve for kerning

					if ((left_glyph != 0) && (right_glyph != 0) && (value != 0))
					{
						// map from glyph to ansi codes (could be many-to-many mapping)
						GenericList left_ansi = getAnsiCodesForGlyph(left_glyph);
						GenericList right_ansi = getAnsiCodesForGlyph(right_glyph);

						// for each left ansi and right ansi set the value
						for (int i = 0;i < left_ansi.Count;i++)
						{
							for (int j = 0;j < right_ansi.Count;j++)
							{
								int l = IntHelper.intFromObject(left_ansi[i]);
								int r = IntHelper.intFromObject(right_ansi[j]);

								font.setKerningX((char) l, (char) r, toPDFUnits(value)); // convert to PDF units
							}
						}
					}
				}
			}
		}

		public LogicalCompositeFont makeUnicodeFont(RenderingContext rc)
		{
			LogicalCompositeFont font = new LogicalCompositeFont();
			font.setTTFFile(_sourceFileInMemory);

			string fontName = _sourceFileInMemory.getFontName();
			if (fontName == null)
			{
				// Uses the current milliseconds (0 to 999) as a fallback name when the font has no
				// name of its own.
				fontName = System.Convert.ToString(System.DateTime.Now.Millisecond);
			}

			LogicalCIDFontType2 ciddesc = font.getDescendant();
			ciddesc.setBaseFont(rc, fontName);
			ciddesc.setUnicodeToGlyphIndexes(_unicodeToGlyphIndex, _glyphIndexToUnicode);
			ciddesc.setGlyphMetrics(_sourceFileInMemory.getMetrics());

			// Ascender and descender come from the hhea table, converted into PDF units.
			font.setAscender(toPDFUnits(_sourceFileInMemory.getHHEA_Ascender()));
			font.setDescender(toPDFUnits(_sourceFileInMemory.getHHEA_Descender()));

			// now ANSI kerning
			calculateAnsiKerning(font);
			return font;
		}
	}
}
