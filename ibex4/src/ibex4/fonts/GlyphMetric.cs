/*
 * Holds one glyph's metrics: its advance width, left side bearing and offset. It also holds the
 * list of Unicode code points that map to the glyph.
 */
using ibex4.collections;

namespace ibex4.fonts
{
    internal class GlyphMetric
    {
        private int _advanceWidth;

        private int _leftSideBearing;

        private int _offset;

        /// <summary>
        /// Public and appended to by addUnicode, so one glyph can collect several code points;
        /// duplicates are not filtered.
        /// </summary>
        public GenericList _unicodeCodes = new GenericList();

        public void addUnicode(int unicodeCode)
        {
            _unicodeCodes.push_back(unicodeCode);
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
    }
}
