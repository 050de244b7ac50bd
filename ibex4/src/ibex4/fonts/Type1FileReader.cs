/*
 * Loads a Type 1 font from a PFB and PFM pair into a Type1FileInMemory and wraps it in a logical
 * font. The load method must run first, because makeUnicodeFont and the ANSI table setup both read
 * the loaded file. The ANSI tables give every one of the 256 codes the notdef width and group
 * WinAnsi codes by the Unicode value they map to.
 */
using System;
using ibex4.exceptions;

using ibex4.collections;
using ibex4.renderer;
using ibex4.utils.helpers;
using ibex4.fonts;

namespace ibex4.fonts
{
    internal class Type1FileReader
    {
        public void load(RenderingContext rc, String fileName_pfb, String filename_pfm)
        {
            try
            {
                _sourceFileInMemory = new Type1FileInMemory();
                _sourceFileInMemory.load(rc, fileName_pfb, filename_pfm);
            }
            catch (Exception e)
            {
                // Any failure while reading either file reaches the caller as an IbexException.
                throw new IbexException(e);
            }
        }

        private const int MACSTYLE_BOLD = 0x01;  //  bold glyphs
        private const int MACSTYLE_ITALIC = 0x02;  //  italic glyphs

        private GenericMap _unicodeToGlyphIndex = new GenericMap();
        private GenericMap _glyphIndexToUnicode = new GenericMap();
        private GenericMap _ansiCodesForUnicodeValue;
        private Type1FileInMemory _sourceFileInMemory;
        private int[] _ansiWidths;

        void initialiseAnsiTables()
        {
            _ansiWidths = new int[256];
            _ansiCodesForUnicodeValue = new GenericMap();
            int notdefWidth = _sourceFileInMemory.getWidthOfNoDefCharacter();
            for (int i = 0; i < 256; i++)
            {
                _ansiWidths[i] = notdefWidth;
            }
            // Starts at 32, so control codes get no Unicode entry; a list per value is kept
            // because several ANSI codes can map to the same Unicode value.
            for (int ansii = 32; ansii < WinAnsiEncoding.size(); ansii++)
            {
                int unicodeValue = WinAnsiEncoding.getUnicodeForAnsi(ansii);
                GenericList a = (GenericList)_ansiCodesForUnicodeValue.getObject(unicodeValue);
                if (a == null)
                {
                    a = new GenericList();
                    _ansiCodesForUnicodeValue.setObject(unicodeValue, a);
                }
                a.Add(ansii);
            }
        }

        /// <summary>
        /// Checks every named WinAnsi code from 1 to 255 except notdef against the Adobe standard
        /// Latin set and returns false if any is missing; the loop keeps going after the first
        /// miss.
        /// </summary>
        bool isAbobeRoman()
        {
            bool rv = true;
            for (int i = 1; i < 256; i++)
            {
                string c = WinAnsiEncoding.getUnicodeNameForAnsi(i);
                if (c != null && !c.Equals("notdef") && !AdobeStandardLatinCharacterSet.contains(c))
                {
                    rv = false;
                }
            }
            return rv;
        }

        public LogicalType1FontBase makeUnicodeFont()
        {
            LogicalType1Font rv = new LogicalType1Font();
            rv.setSourceFont(_sourceFileInMemory);
            String bf = _sourceFileInMemory.getFontName();
            if (bf == null)
            {
                // A font with no name falls back to the current millisecond, a number from 0 to
                // 999.
                bf = Convert.ToString(DateTime.Now.Millisecond);
            }
            rv.setBaseFont(bf);
            return rv;
        }
    }
}
