/*
 * Maps language codes to local words for bold, italic and oblique, used to spot styles in registry
 * font names. FontDatabaseEntry describes one font file or built-in font, and FontListRecord
 * groups up to four style variants of one family.
 */
namespace xslfo
{
	using System.Collections;
	using System.Xml.XPath;
	using torbera.interfaces;


	public class CultureFontStrings
	{
		public static Hashtable bold;
		public static Hashtable italic;
		public static Hashtable oblique;

		private CultureFontStrings()
		{
		}
		static CultureFontStrings()
		{
			bold = new Hashtable();
			italic = new Hashtable();
			oblique = new Hashtable();
			
			bold.Add("de","fett");
			italic.Add("de","kursiv");
			oblique.Add("de","kursiv");
		}

	}

	internal class FontListRecord
	{
		public FontDatabaseEntry roman, bold, italic, bolditalic;
	}

	internal class FontDatabaseEntry
	{
		public string name;
		public string filename;
		public string nameInRegistry;			// temp cache
		public bool bold, italicOrOblique;			// temp cache
		public bool builtin;
		public ILogicalFont logical;
		
		/// <summary>
		/// Entries made this way start with the built-in marker as file name, which the loader or
		/// addFont replaces with a real path.
		/// </summary>
		public FontDatabaseEntry()
		{
			filename = "[builtin]";
		}

		public FontDatabaseEntry(ILogicalFont logicalFont)
		{
			builtin = true;
			logical = logicalFont;
			filename = "[builtin]";
		}
	}
}
