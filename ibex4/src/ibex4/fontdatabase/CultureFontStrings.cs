/*
 * Holds static tables, keyed by culture code, of localized words for bold, italic and oblique. The
 * static constructor fills only the German entry, where italic and oblique share one word.
 */
using ibex4.collections;
namespace ibex4.fontdatabase {
    using System.Collections;
    
    
    public class CultureFontStrings {
        
        public static Hashtable bold;
        public static Hashtable italic;
        public static Hashtable oblique;
        CultureFontStrings() {
        }
        static CultureFontStrings() {
            bold = new Hashtable();
            italic = new Hashtable();
            oblique = new Hashtable();

            bold["de"] = "fett";
            italic["de"] = "kursiv";
            oblique["de"] = "kursiv";
        }
    }
}
