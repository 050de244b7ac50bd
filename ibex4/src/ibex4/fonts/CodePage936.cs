/*
 * Adds one static map field to the partial CodePage936 class.
 */
using ibex4.collections;

namespace ibex4.fonts
{
    public abstract partial class CodePage936
    {
        /// <summary>
        /// Shared class-wide; stays null until something assigns it.
        /// </summary>
        private static GenericMap _unicode_to_glyph_index;
    }
}
