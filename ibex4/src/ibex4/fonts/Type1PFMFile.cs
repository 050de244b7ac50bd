using System;
using ibex4.constants;
using ibex4.logging;
using ibex4.renderer;

namespace ibex4.fonts
{
	/// <summary>Class for dealing with the PFM information for a font</summary>
	internal class Type1PFMFile : LowLevelFile
	{
		private int _dfPairKernTableOffset;
		private int _etmKernPairs;
		private short[] _kerningData;
		private int _dfMaxWidth;
		private int _etmSlant;
		private int _etmCapHeight;
		private int _firstChar;
		private int _lastChar;
		private int _ascender;
		private int _etmLowerCaseDescent;
		private string _font_name;
		private int[] _extentTable;
		private int _etmStrikeOutOffset;
		private int _etmStrikeOutWidth;
		private int _etmSubScript;
		private int _etmSuperScript;
		private int _etmUnderlineOffset;
		private int _etmUnderlineWidth;
		private int _etmOverlineOffset;
		private int _dfCharSet;

		public Type1PFMFile load(RenderingContext rc, string file_name)
		{
			loadData(rc, file_name);
			return this;
		}

		public int getStrikeoutOffset()
		{
			return _etmStrikeOutOffset;
		}
		
		public int getStrikeoutThickness()
		{
			return _etmStrikeOutWidth;
		}
		
		public int getSubscriptOffset()
		{
			return _etmSubScript;
		}
		
		public int getSuperscriptOffset()
		{
			return _etmSuperScript;
		}

		public string getFontName()
		{
			return _font_name;
		}

		/// <summary>
		/// parse the header
		/// </summary>
		public void parseHeader()
		{
			_offset = 0;
			readType1WORD();	// 0 dfVersion
			readType1DWORD(); 	// 2 dfSize
			_offset += 60;		// 6-66 dfCopyright
			_offset += 2;		// 66 dfType
			_offset += 2;		// 68 dfPoints
			_offset += 2;		// 70 dfVertRes
			_offset += 2;		// 72 dfHorizRes
			_ascender = (readType1WORD()); 	// 74 dfAscent
			_offset += 2;		// 76 dfInternalLeading
			_offset += 2;		// 78 dfExternalLeading;
			readByte();			// 80 dfItalic
			_offset ++;			// 81 dfUnderline
			_offset ++;			// 82 dfStrikeOut
			_offset += 2;		// 83 dfWeight
			_dfCharSet = readByte();	// 85 dfCharSet
			_offset += 2; 		// 86 dfPixWidth
			_offset += 2; 		// 88 dfPixHeight
			_offset ++; 		// 90 dfPitchAndFamily
			_offset += 2; 		// 91 dfAvgWidth
			_dfMaxWidth = readType1WORD(); 	// 93 dfMaxWidth
			_firstChar = readUnsignedByte(); 	// 95 dfFirstChar
			_lastChar = readUnsignedByte(); 	// 96 dfLastChar
			_offset ++;			// 97 dfDefaultChar
			_offset ++;			// 98 dfBreakChar
			_offset += 2;		// 99 dfWidthBytes
			_offset += 4;		// 101 dfDevice
			int name_offset = readType1DWORD();		// 105 dfFace
			// The face name lies elsewhere in the file, so the read position is saved and restored
			// around reading it.
			int save_offset = _offset;
			_offset = name_offset;
			_font_name = readZeroTerminatedString();
			_offset = save_offset;

			_offset += 4;		// 109 dfBitsPointer = 0 not used in this context
			_offset += 4;		// 113 dfBitsOffset not used in this context
			readType1WORD();	// dfReserved = 0
			int extm_offset = readType1DWORD();	// dfExtMetricsOffset
			int etm_offset = readType1DWORD();	// dfExtentTable
			_offset += 4; 	// dfOriginTable = 0
			_dfPairKernTableOffset = readType1DWORD(); 	// dfPairKernTable
			readType1DWORD(); 	// dfTrackKernTable
			readType1DWORD(); 	// dfDriverInfo
			// Extended metrics are loaded before the kerning table because they supply the kern
			// pair count.
			loadExtMetrics(extm_offset);
			loadExtentTable(etm_offset);
			// Kerning is read only when both a table offset and a positive pair count exist.
			if (_dfPairKernTableOffset != 0 && _etmKernPairs > 0)
			{
				loadKerningTable();
			}
		}

		/// <summary>load the kerning table</summary>
		private void loadKerningTable()
		{
			// The 2 skips the pair count word at the start of the table; the count from the
			// extended metrics is used instead.
			_offset = _dfPairKernTableOffset +2;
			// This is one entry for every pair of byte codes, indexed by first code times 256 plus
			// second code.
			_kerningData = new short[ 256 * 256 ];
			for (int i=0; i<_etmKernPairs; i++)
			{
				int first_char  = readUnsignedByte();
				int second_char = readUnsignedByte();
				int offset = readType1SHORT();
				// Pairs with a code of 0 are dropped.
				if (first_char > 0 && first_char < 256 && second_char > 0 && second_char < 256)
				{
					// For example, codes 65 and 86 land at 65 * 256 + 86 = 16726.
					_kerningData[ (first_char <<8) + second_char] = (short) offset;
				}
			}
		}
	
		private void loadExtMetrics(int offset)
		{
			// An offset of 0 means there are no extended metrics, so those fields stay 0.
			if (offset == 0)
			{
				return;
			}
			_offset  = offset;
			readType1SHORT();		// etmSize
			_offset += 2;		// etmPointSize
			_offset += 2;		// etmOrientation
			_offset += 2;		// etmMasterHeight
			_offset += 2;		// etmMinScale
			_offset += 2;		// etmMaxScale
			_offset += 2;		// etmMasterUnits
			_etmCapHeight = readType1SHORT();		// etmCapHeight
			_offset += 2;		// etmXHeight
			_offset += 2;		// etmLowerCaseAscent
			_etmLowerCaseDescent = readType1SHORT();	// etmLowerCaseDescent
			_etmSlant = readType1SHORT();			// etmSlant
			_etmSuperScript = readType1SHORT();	// etmSuperScript
			_etmSubScript = readType1SHORT();		// etmSubScript
			_offset += 2;		// etmSubScriptSize
			_offset += 2;		// etmSuperScriptSize
			_etmUnderlineOffset = readType1SHORT();	// etmUnderlineOffset
			_etmUnderlineWidth = readType1SHORT();	// etmUnderlineWidth
			_offset += 2;		// etmDoubleUpperUnderlineOffset
			_offset += 2;		// etmDoubleLowerUnderlineOffset
			_offset += 2;		// etmDoubleUpperUnderlineWidth
			_offset += 2;		// etmDoubleLowerUnderlineWidth
			_etmStrikeOutOffset = readType1SHORT();	// etmStrikeOutOffset
			_etmStrikeOutWidth = readType1SHORT();	// etmStrikeOutWidth
			_etmKernPairs = readType1WORD();	// etmKernPairs
			_offset += 2;		// etmKernTracks
		}

		/// <summary>load the extent table</summary>
		private void loadExtentTable(int offset)
		{
			if (offset == 0)
			{
				return;
			}
			_offset  = offset;
			// The table has one width per code from first to last inclusive; first 32 and last 255
			// give 224 entries.
			int size = _lastChar - _firstChar + 1;
			_extentTable = new int[size];
			for (int i=0; i<size; i++) {
				_extentTable[i] = readType1SHORT();
			}
		}

		/// <summary>Summary description for GetWidthOFChar.</summary>
		public int getWidthOf(int code_point, float font_size)
		{
			if (_extentTable == null)
			{
				return 0;
			}
			int index = code_point - _firstChar;
			if ((index >= 0)  && (index < _extentTable.Length))
			{
				// Widths are scaled by the font size and truncated; a width of 500 at size 12
				// gives 6000.
				return (int) ( _extentTable [index] * font_size );
			}
			// Codes outside the table have width 0.
			return 0;
		}

		/// <summary>Summary description for SupportsCodePoint. Return true if the font has a glyph for the code point, false otherwise.</summary>
		public bool getSupportsCodePoint(int code_point)
		{
			if (_extentTable == null)
			{
				return false;
			}
			int index = code_point - _firstChar;
			if ((index >= 0)  && (index < _extentTable.Length))
			{
				return true;
			}
			return false;
		}

		/// <summary>Ascent</summary>
		public int getAscender()
		{
			return _ascender;
		}

		/// <summary>Descent</summary>
		public int getDescender()
		{
			return _etmLowerCaseDescent;
		}

		/// <summary>Cap Height</summary>
		public int getCapHeight()
		{
			return _etmCapHeight;
		}

		/// <summary>Italic Angle</summary>
		public float getItalicAngle()
		{
			// Slant is stored in tenths of a degree, so -120 gives -12.0.
			return _etmSlant / 10f;
		}

		/// <summary>MinWidth</summary>
		public  int getMinWidth()
		{
			// This is always 1, whatever the file holds.
			return 1;
		}

		/// <summary>MaxWidth</summary>
		public int getMaxWidth()
		{
			return _dfMaxWidth;
		}

		/// <summary>Widths</summary>
		public int[] getWidths()
		{
			return _extentTable;
		}
		
		/// <summary>First Char</summary>
		public  int getFirstChar()
		{
			return _firstChar;
		}

		/// <summary>Last Char</summary>
		public  int getLastChar()
		{
			return _lastChar;
		}

		/// <summary>here for PDF API similarity with .ttf fonts</summary>
		public  int getWidthOfNoDefCharacter()
		{
			// The first table entry, the width of the first character, stands in for a missing
			// glyph.
			if (_extentTable != null && _extentTable.Length > 0)
			{
				return _extentTable[0];
			}
			return 0;
		}

		/// <summary>Underline Thickness</summary>
		public  int getUnderlineThickness()
		{
			return _etmUnderlineWidth;
		}

		/// <summary>Underline Position</summary>
		public  int getUnderlineOffset()
		{
			// The sign is flipped from the stored offset.
			return - _etmUnderlineOffset;
		}

		/// <summary>Overline Position</summary>
		public  int getOverlineOffset()
		{
			// This field is never set while parsing, so it stays 0.
			return _etmOverlineOffset;
		}

		/// <summary>get the kerning between pair of character.</summary>
		public int getKerningX(int c1, int c2)
		{
			if (_kerningData != null)
			{
				// This uses the same key as loadKerningTable; any code outside the table gives 0.
				int code_point = (c1 << 8) + c2;
				if ( code_point >= 0 && code_point < _kerningData.Length)
				{
					return _kerningData [code_point];
				}
			}
			return 0;
		}
		
		/// <summary>Map the Unicode code points that these fonts support to a glyph index. See unicode.org.</summary>
		public int translate(int code_point)
		{
			// Glyph lookup depends on the character set byte from the header, and unknown sets are
			// logged before falling back.
			switch (_dfCharSet)
			{
				case CodePages.ANSI_CHARSET      :
				case CodePages.DEFAULT_CHARSET   :
					return CodePage1252.getGlyphIndex(code_point);
				case CodePages.SYMBOL_CHARSET    :
					return CodePage42.getGlyphIndex(code_point);
				case CodePages.HEBREW_CHARSET:
					return CodePage1255.getGlyphIndex(code_point);
				case CodePages.ARABIC_CHARSET:
					return CodePage1256.getGlyphIndex(code_point);
				case CodePages.GREEK_CHARSET:
					return CodePage1253.getGlyphIndex(code_point);
				case CodePages.TURKISH_CHARSET:
					return CodePage1254.getGlyphIndex(code_point);
				case CodePages.VIETNAMESE_CHARSET:
					return CodePage1258.getGlyphIndex(code_point);
				case CodePages.THAI_CHARSET:
					return CodePage874.getGlyphIndex(code_point);
				case CodePages.EASTEUROPE_CHARSET:
					return CodePage1250.getGlyphIndex(code_point);
				case CodePages.RUSSIAN_CHARSET:
					return CodePage1251.getGlyphIndex(code_point);
				case CodePages.BALTIC_CHARSET:
					return CodePage1257.getGlyphIndex(code_point);
			}
			Logger.getLogger ().severe ("no code table found for character set " + _dfCharSet);
			return CodePage1250.getGlyphIndex(code_point);		// default
		}
	}
}
