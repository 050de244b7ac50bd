using ibex4.collections;
using ibex4.constants;

namespace ibex4.fonts
{
	/// <summary>Summary description for CodePages.</summary>
	internal abstract class CodePages
	{
		public const int ANSI_CHARSET = 0;
		public const int DEFAULT_CHARSET = 1;
		public const int SYMBOL_CHARSET = 2;
		public const int HEBREW_CHARSET = 177;
		public const int ARABIC_CHARSET =   178;
		public const int GREEK_CHARSET =  161;
		public const int TURKISH_CHARSET  =     162;
		public const int VIETNAMESE_CHARSET =   163;
		public const int THAI_CHARSET =  222;
		public const int EASTEUROPE_CHARSET = 238;
		public const int RUSSIAN_CHARSET = 204;
		public const int BALTIC_CHARSET = 186;

		private static GenericMap _char_sets_to_code_pages = new GenericMap();

		/// <summary>Return the code page for a character set, not correct - should return code page for a font not a set</summary>
		public static int getCodePage(int char_set)
		{
			// Character sets that are not in the map give code page 0.
			if (_char_sets_to_code_pages.containsKeyInt(char_set))
			{
				return _char_sets_to_code_pages.getInt(char_set);
			}
			return 0;
		}
	}
}
