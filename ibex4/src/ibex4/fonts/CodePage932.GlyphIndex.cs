/*
 * Maps a code point to a glyph index through a shared static table, defaulting to zero.
 */
using ibex4.collections;

namespace ibex4.fonts
{
    public abstract partial class CodePage932
    {
        public static int getGlyphIndex(int code_point)
        {
            if (_unicode_to_glyph_index.containsKeyInt(code_point))
            {
                return _unicode_to_glyph_index.getInt(code_point);
            }

            // Any code point absent from the table yields 0.
            return 0;
        }
    }
}
