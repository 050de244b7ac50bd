/*
 * Pairs a Type 1 outline file in PFB form with its metrics file in PFM form, and serves one font's
 * data from both. `load` parses the PFM header first and then the PFB file, and any failure is
 * logged and wrapped in `IbexException`. Metric queries such as widths, ascender, kerning, code
 * point support and line offsets are passed to the PFM object, while the raw font bytes and their
 * three segment lengths come from the PFB object.
 */
using System;
using ibex4.exceptions;
using ibex4.logging;
using ibex4.renderer;

namespace ibex4.fonts
{
    internal class Type1FileInMemory
    {
        private Type1PFBFile _pfb_file = new Type1PFBFile();
        private Type1PFMFile _pfm_file = new Type1PFMFile();
        private string _file_name_pfb;
        private string _file_name_pfm;
        public void setIsAdobeRoman(bool b)
        {
            _isAdobeRoman = b;
        }
        private bool _isAdobeRoman;

        public bool getIsAdobeRoman()
        {
            return _isAdobeRoman;
        }
        public const int GLYPHS_IN_MAC_STANDARD_ORDER = 257;

        /// <summary>
        /// Returns the PFB path given to `load`; the PFM path is kept separately.
        /// </summary>
        public string getFileName()
        {
            return _file_name_pfb;
        }

        public void load(RenderingContext rc, string file_name_pfb, string file_name_pfm)
        {
            _file_name_pfb = file_name_pfb;
            _file_name_pfm = file_name_pfm;
            try
            {
                _pfm_file.load(rc, _file_name_pfm).parseHeader();
                _pfb_file.load(rc, _file_name_pfb).parse();
            }
            catch (Exception e)
            {
                Logger.getLogger().warning(e);
                throw new IbexException(e);
            }
        }

        public string getFontName()
        {
            return _pfm_file.getFontName();
        }

        /// <summary>
        /// Passes the character and size to the PFM metrics. The null branch returns `font_size` ×
        /// 1000.
        /// </summary>
        public int getWidthOf(int ch, float font_size)
        {
            if (_pfm_file == null)
            {
                return (int)(font_size * 1000);
            }
            return _pfm_file.getWidthOf(ch, font_size);
        }

        public bool getSupportsCodePoint(int code_point)
        {
            if (_pfm_file == null)
            {
                return false;
            }
            return _pfm_file.getSupportsCodePoint(code_point);
        }

        public int getSubscriptOffset()
        {
            return _pfm_file.getSubscriptOffset();
        }

        public int getSuperscriptOffset()
        {
            return _pfm_file.getSuperscriptOffset();
        }

        public int getStrikeoutOffset()
        {
            return _pfm_file.getStrikeoutOffset();
        }

        public int getStrikeoutThickness()
        {
            return _pfm_file.getStrikeoutThickness();
        }

        public int getAscender()
        {
            return _pfm_file.getAscender();
        }

        /// <summary>
        /// The PFM descender is negated here.
        /// </summary>
        public int getDescender()
        {
            return -_pfm_file.getDescender();
        }

        public int getCapHeight()
        {
            return _pfm_file.getCapHeight();
        }

        public float getItalicAngle()
        {
            return _pfm_file.getItalicAngle();
        }

        public int getMinWidth()
        {
            return _pfm_file.getMinWidth();
        }

        public int getMaxWidth()
        {
            return _pfm_file.getMaxWidth();
        }

        public int[] getWidths()
        {
            return _pfm_file.getWidths();
        }

        public int getFirstChar()
        {
            return _pfm_file.getFirstChar();
        }

        public int getLastChar()
        {
            return _pfm_file.getLastChar();
        }

        public int getWidthOfNoDefCharacter()
        {
            return _pfm_file.getWidthOfNoDefCharacter();
        }

        /// <summary>
        /// These bytes and the three length values below come from the PFB object.
        /// </summary>
        public byte[] getFontData()
        {
            return _pfb_file.getFontData();
        }

        /// <summary>
        /// Returns the first of the three PFB segment lengths; `getLength2` and `getLength3` give
        /// the other two.
        /// </summary>
        public int getLength1()
        {
            return _pfb_file.getLength1();
        }

        public int getLength2()
        {
            return _pfb_file.getLength2();
        }

        public int getLength3()
        {
            return _pfb_file.getLength3();
        }

        public int getUnderlineThickness()
        {
            return _pfm_file.getUnderlineThickness();
        }

        public int getUnderlineOffset()
        {
            return _pfm_file.getUnderlineOffset();
        }

        public int getOverlineOffset()
        {
            return _pfm_file.getOverlineOffset();
        }

        public int getKerningX(int c1, int c2)
        {
            if (_pfm_file == null)
            {
                return 0;
            }
            return _pfm_file.getKerningX(c1, c2);
        }

        /// <summary>
        /// Maps a code point through the PFM object. The null branch returns the code point
        /// unchanged.
        /// </summary>
        public int translate(int code_point)
        {
            if (_pfm_file == null)
            {
                return code_point;
            }
            return _pfm_file.translate(code_point);
        }
    }
}
