/*
 * Declares one static map field shared across the partial class.
 */
using ibex4.collections;

namespace ibex4.fonts
{
  public abstract partial class CodePage949
  {
    /// <summary>
    /// Not initialized here, so it starts as null.
    /// </summary>
    private static GenericMap _unicode_to_glyph_index;
  }
}
