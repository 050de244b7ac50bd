/*
 * Declares two int-to-int Dictionary subclasses that add no members, keyed in opposite directions.
 */
namespace ibex4.fonts {
    using System.Collections.Generic;
    
    internal class UnicodeToGlyphIndexMap : Dictionary<int, int> {
        public UnicodeToGlyphIndexMap() {
        }
    }
    
    internal class GlyphIndexToUnicodeMap : Dictionary<int, int> {
        public GlyphIndexToUnicodeMap() {
        }
    }
}
