/*
 * Declares one private static map field in a partial class.
 */
using ibex4.collections;

namespace ibex4.fonts
{
	public abstract partial class CodePage950
	{
		/// <summary>
		/// This field has no initializer here, so it is null until assigned.
		/// </summary>
		private static GenericMap _unicode_to_glyph_index;
	}
}
