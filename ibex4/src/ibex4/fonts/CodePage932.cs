using ibex4.collections;

namespace ibex4.fonts {
    /// <summary>
    /// Code Page 932 Japanese.
    /// </summary>
    public abstract partial class CodePage932 {
        /// <summary>
        /// Static, so one Unicode-to-glyph map is shared by every use of this code page.
        /// </summary>
        static GenericMap _unicode_to_glyph_index;
    }
}
