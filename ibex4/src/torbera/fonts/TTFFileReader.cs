using System;
using xslfo.collections;
using xslfo.utils.helpers;
using torbera.exceptions;
using torbera.fonts.truetype.tables;
using System.Runtime.CompilerServices;

namespace torbera.fonts
{
	///<summary>Reads both TTF and TTC files.  Processes the file data into Strings relevant to a PDF document.
	/// This class reads the most important features from a TTF file (also called a TrueType font). It represents them
	/// as LogicalFonts, which are directly converted to pdf format.
	/// </summary>
	internal class TTFFileReader
	{
		private const int MACSTYLE_BOLD = 1;
		private const int MACSTYLE_ITALIC = 1 << 1;

		/// <summary>
		/// Map containing all glyph keys and unicode integers.
		/// Initialised when reading Cmap
		/// </summary>
		GenericMap _unicodeToGlyphIndex = new GenericMap();


		GenericMap _glyphIndexToUnicode = new GenericMap();

		/// <summary>
		/// Maps the unicode to a List of ansi codes
		/// </summary>
		GenericMap ansiCodesForUnicodeValue = null;

		/// <summary>
		/// This is an metric of each of the glyphs in the font
		/// </summary>
		GlyphMetric[] metrics;

		ControlData control;

		TTFileInMemory sourceFileInMemory_;

		public TableDirectory tableDirectory;

		MAXPTable maxp;

		torbera.fonts.truetype.tables.Head head;
        torbera.fonts.truetype.tables.HorizontalHeaderTable hhea;

		CMap cmap;

		OS2Table _os2Table;

		PCLTTable _pctlTable;

		NameTable _nameTable;

		PostTable _postTable;

		KerningTable kern;

		bool _embedTheFont;

		int[] ansiWidths;

		/// <summary>
		/// Reads the tables in a fixed order: hmtx needs maxp's glyph count and hhea, the ANSI
		/// tables need metrics[0], loca needs head, and cmap fills the maps and ansiWidths set up
		/// earlier. Any failure is rethrown wrapped in TORBERAException.
		/// </summary>
		public void load(string fileName, bool embed)
		{
			try
			{
				this._embedTheFont = embed;

				this.sourceFileInMemory_ = new TTFileInMemory();
				this.sourceFileInMemory_.load(fileName);
			
				this.tableDirectory = sourceFileInMemory_.readTableDirectory();
				this.head = this.sourceFileInMemory_.readHead();
				this.maxp = this.sourceFileInMemory_.readMaxp();
				this.hhea = this.sourceFileInMemory_.readHhea();
				this.metrics = this.sourceFileInMemory_.readHmtx(this.maxp.numberOfGlyphs, this.hhea);
				// Must run after readHmtx and before readCmap, because it reads metrics[0] and
				// creates the ansiWidths array and ANSI map that readCmap receives.
				this.initialiseAnsiTables();
				this._os2Table = this.sourceFileInMemory_.readOS2();
				this.sourceFileInMemory_.readLoca(this.metrics, this.maxp.numberOfGlyphs, this.head);
				// A missing PCLT table is tolerated, so _pctlTable stays null for fonts that lack
				// it.
				try
				{
					this._pctlTable = this.sourceFileInMemory_.readPclt();
				}
				catch (NoSuchTableException nste)
				{
					// This is perfectly fine!  Not required to output PCLTTable
				}

				this._nameTable = sourceFileInMemory_.readName();
				control = new ControlData();

				try
				{
					// Kerning is optional; kern stays null when the table is absent, and
					// calculateAnsiKerning then adds no pairs.
					if(tableDirectory.tableExists("kern")) 
						kern = sourceFileInMemory_.readKerningTable();
				}
				catch (NoSuchTableException nste)
				{
				}

				// Fills _unicodeToGlyphIndex, _glyphIndexToUnicode, control and ansiWidths in
				// place, so those objects must already exist.
				this.cmap = sourceFileInMemory_.readCmap(this.metrics, this._unicodeToGlyphIndex,
					this._glyphIndexToUnicode, this.control, this.ansiWidths, this.ansiCodesForUnicodeValue);
				this._postTable = sourceFileInMemory_.readPost(this.metrics);

				this.sourceFileInMemory_.setIsAdobeRoman(this.isAbobeRoman());

			}
			catch (System.Exception e)
			{
				throw new TORBERAException(e);
			}

		}

		/// <summary>
		/// Every ANSI code starts with the width of glyph 0 (.notdef), so codes with no mapped
		/// glyph still get a width.
		/// </summary>
		private void initialiseAnsiTables()
		{
			this.ansiWidths = new int[256];
			this.ansiCodesForUnicodeValue = new GenericMap();

			//Initialise them to font.notdef values (array filled with zeroth element)
			for (int i = 0; i < 256; i++)
			{
				this.ansiWidths[i] = this.metrics[0].getWidth();
			}

			// Codes below 32 are control characters and never enter the reverse map. Several ANSI
			// codes can share one Unicode value, so each value maps to a list.
			for (int i = 32; i < WinAnsiEncoding.size(); i++)
			{
				int unicode = WinAnsiEncoding.getUnicodeForAnsi(i);
				GenericList ansiCodes = (GenericList) ansiCodesForUnicodeValue.getObject(unicode);

				if (ansiCodes == null)
				{
					ansiCodes = new GenericList();
					this.ansiCodesForUnicodeValue.setObject(unicode, ansiCodes);
				}
				ansiCodes.Add(i);
			}

		}

		///<summary>TTF data is stored in font units, but PDF in its own units, so this method converts to the approp.
		///units  </summary>
		private int toPDFUnits(int n)
		{
			// Falls back to raw font units when head has not been read yet.
			if (this.head != null)
				return this.head.convertTTFToPDF(n);
			else
				return n;
		}

		/// <summary>
		/// Test whether the font follows Adobe StandardEncoding or
		/// Adobe StandardSymbol.
		/// </summary>
		/// <returns>True if the font is Adobe Standard</returns>
		private bool isAbobeRoman()
		{
			bool isAdobeRoman = true;
			// Any WinAnsi name missing from the Adobe standard Latin set makes the result false;
			// the loop still goes on so every missing name is logged.
			for (int i = 1; i < 256; i++)
			{
				String s = WinAnsiEncoding.getUnicodeNameForAnsi(i);
				if (s != null && !s.Equals("notdef"))
				{
					if (!AdobeStandardLatinCharacterSet.contains(s))
					{
						System.Console.WriteLine("AdobeStandardLatinCharacterSet does not have name " + s);
						isAdobeRoman = false;
					}
				}
			}

			return isAdobeRoman;
		}

		/// <summary>
		/// This is the reverse of the process of going from Unicode->Glyph - we are wanting to go from
		/// glyph->unicode->ansi code
		/// Note that it is possible for a glyph to have more than ansi code
		/// </summary>
		/// 
		/// <param name="glyph"> glyph index
		/// </param>
		/// <returns> The ANSI codes (empty if none found)
		/// </returns>
		private GenericList ansiCodesForGlyph(int glyph)
		{
			GenericList ansiCodes = new GenericList();
			GlyphMetric[] allMetrics = this.metrics;

			// Glyph indexes outside the metrics array give an empty list rather than throwing.
			if (glyph >= 0 && glyph < allMetrics.Length)
			{
				for (int i = 0; i < allMetrics[glyph]._unicodeCodes.Count; i++)
				{
					object unicode = allMetrics[glyph]._unicodeCodes[i];
					if (unicode != null)
					{
						int unicodeInt = IntHelper.intFromObject(allMetrics[glyph]._unicodeCodes[i]);
						GenericList ansicodesfromMap = (GenericList) this.ansiCodesForUnicodeValue.getObject(unicodeInt);
						if (ansicodesfromMap != null)
						{
							foreach(object o in ansicodesfromMap)
								ansiCodes.Add(o);
						}
					}
				}
			}

			return ansiCodes;
		}

		/// <summary>
		/// Create kerning pairs where possible.
		/// 
		/// Kerning is set using a two character code made by left->right
		/// 
		/// eg. kerning of Ta is stored 'a' ->' T' which is 97->84 == char array
		/// {97, 84},  value
		/// </summary>
		/// 
		private void calculateAnsiKerning(LogicalCompositeFont font)
		{
			if (this.kern != null)
			{
				for (int j = 0; j < this.kern.subTables.Length; j++)
				{
					KerningSubTable subTable = this.kern.subTables[j];

					// Each pair takes three ints in data: left glyph, right glyph and value. Pair
					// i starts at i * 3, so pair 2 uses entries 6, 7 and 8.
					for (int i = 0; i < subTable.nPairs; i++)
					{
						int glyph1 = subTable.data[i * 3];
						int glyph2 = subTable.data[i * 3 + 1];
						int value = subTable.data[i * 3 + 2];

						// Pairs that use glyph 0 (.notdef) or have a zero adjustment are skipped.
						if (glyph1 != 0 && glyph2 != 0 && value != 0)
						{
							GenericList unicode1s = ansiCodesForGlyph(glyph1);
							GenericList unicode2s = ansiCodesForGlyph(glyph2);

							// A glyph may map to several ANSI codes, so every combination of left
							// and right codes gets the same adjustment.
							for (int k = 0; k < unicode1s.Count; k++)
							{
								for (int l = 0; l < unicode2s.Count; l++)
								{
                                    int un1int = IntHelper.intFromObject(unicode1s[k]);
                                    int un2int = IntHelper.intFromObject(unicode2s[l]);
									font.setKerningX((char)un1int, (char)un2int, this.toPDFUnits(value));
								}
							}
						}
					}
				}
			}
		}

        /// <summary>
        /// This method uses the stored data to create LogicalCompositeFont object
        /// </summary>
        /// <returns></returns>
        public LogicalCompositeFont makeUnicodeFont()
        {

            LogicalCompositeFont font = new LogicalCompositeFont();
            font.setTTFFile(sourceFileInMemory_);
            string baseFontName = _nameTable.fontName;
            if (baseFontName == null)
            {
                // With no font name in the name table, the current millisecond (0 to 999) is used
                // as the base font name, so the name can differ between runs.
                baseFontName = Convert.ToString(System.DateTime.Now.Millisecond);
            }
            LogicalCIDFontType2 desc = font.getDescendant();
            desc.setBaseFont(baseFontName);
            desc.setUnicodeToGlyphIndex(_unicodeToGlyphIndex, _glyphIndexToUnicode);
            desc.setGlyphMetrics(metrics);
            font.setAscender(toPDFUnits(hhea.ascender));
            font.setDescender(toPDFUnits(hhea.descender));
            if (_postTable != null)
            {
                font.setUnderlinePositionAndThickness(toPDFUnits(_postTable.underlinePosition),
                    toPDFUnits(_postTable.underlineThickness));
                // Overline thickness reuses the underline thickness from the post table.
                font.setOverlineThickness(toPDFUnits(_postTable.underlineThickness));
            }

            // Strikeout and script offsets are set only when an OS/2 table was read.
            if (_os2Table != null)
            {
                font.setStrikeoutDetails(toPDFUnits(_os2Table.yStrikeoutSize),
                    toPDFUnits(_os2Table.yStrikeoutPosition));
                font.setScriptPositions(toPDFUnits(_os2Table.ySuperscriptYOffset),
                    toPDFUnits(_os2Table.ySubscriptYOffset));
            }

            calculateAnsiKerning(font);
            return font;
        }

		/// <returns> Returns the hashtable thst maps unicode->glyph index </returns>
		public GenericMap getUnicodeToGlyphHashtable()
		{
			return this._unicodeToGlyphIndex;
		}

		/// <returns> Name of the given glyph index or out of range if index wrong! </returns>
		public string getNameForGlyph(int g)
		{
			if (g >= 0 && g < this.metrics.Length)
			{
				return this.metrics[g].getName();
			}
			else
			{
				// Returns a text marker instead of throwing, so callers cannot tell this from a
				// real glyph name.
				return "out of range";
			}
		}
	}
}
