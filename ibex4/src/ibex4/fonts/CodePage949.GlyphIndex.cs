using ibex4.collections;

namespace ibex4.fonts
{
    public abstract partial class CodePage949
    {
        /// <summary>
        /// Returns 0 for any code point not in the table, so callers cannot tell a missing
        /// character from glyph 0.
        /// </summary>
        public static int getGlyphIndex(int code_point)
        {
            // Checking the key first avoids calling getInt on a missing key.
            if (_unicode_to_glyph_index.containsKeyInt(code_point))
            {
                return _unicode_to_glyph_index.getInt(code_point);
            }

            return 0;
        }
    }
}
