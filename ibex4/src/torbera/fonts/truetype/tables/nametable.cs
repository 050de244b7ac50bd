/*
 * Holds one public font name string, with no behaviour of its own.
 */
namespace torbera.fonts.truetype.tables {
    internal class NameTable {
        public string fontName;
    }
}
