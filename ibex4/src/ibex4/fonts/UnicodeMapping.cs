/*
 * Holds a glyph index and a character code; the constructor takes the glyph index first.
 */
using ibex4.utils.helpers;

namespace ibex4.fonts
{
    internal class UnicodeMapping
    {
        int glyphIdx;
        int characterCode;

        public UnicodeMapping(int _glyphindex, int _charcode)
        {
            characterCode = _charcode;
            glyphIdx = _glyphindex;
        }
    }
}
