using System;
using xslfo.collections;

namespace torbera.fonts
{
    /// <summary>
    /// Per-glyph metrics read from a font. One glyph may map to several Unicode code points.
    /// </summary>
    class GlyphMetric
    {
        // The name of this character
        private String _name;

        // Horizontal metric , used to advance to the horizontal position
        // for the next character
        private int _advanceWidth = 0;
        // Left side bearing , the distance from the previous horizontal
        // position to the next left most edge of this glyph
        private int _leftSideBearing = 0;

        // This is where the raw glyph is within the font file
        private int _offset = 0;

        public GenericList _unicodeCodes = new GenericList();

        /// <summary>
        /// Duplicates are not filtered, so adding the same code twice stores it twice.
        /// </summary>
        public void addUnicode(int unicodeCode)
        {
            // we cheat here - we just store all the Unicode values - as well
            // as possible have encoding schemes where one glyph is associated
            // with more than one Unicode value.
            _unicodeCodes.Add(unicodeCode);
        }

        public int getWidth()
        {
            return _advanceWidth;
        }

        public void setWidth(int n)
        {
            _advanceWidth = n;
        }

        public void setLSB(int n)
        {
            _leftSideBearing = n;
        }

        public int getLSB()
        {
            return _leftSideBearing;
        }

        public int getOffset()
        {
            return _offset;
        }

        public void setOffset(int offset)
        {
            _offset = offset;
        }

        public void setName(string n)
        {
            _name = n;
        }

        /// <summary>
        /// Never returns null. A glyph with no name set reports a fixed placeholder instead.
        /// </summary>
        public String getName()
        {
            if (_name == null)
            {
                return "no name";
            }
            else
            {
                return _name;
            }
        }
    }
}
