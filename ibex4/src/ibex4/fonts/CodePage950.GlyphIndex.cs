/*
 * Looks up the glyph index for a Unicode code point in a shared table, and returns glyph 0 when
 * the code point has no entry.
 */
using ibex4.collections;
namespace ibex4.fonts
{
    public abstract partial class CodePage950 
    {
        public static int getGlyphIndex(int code_point)
        {
            if (_unicode_to_glyph_index.containsKeyInt(code_point))
            {
                return _unicode_to_glyph_index.getInt(code_point);
            }
            return 0;
        }
    }
}
