/*
 * A read-only view of a font's identity and metrics: names and flags, widths, kerning, ascender
 * and descender, and the offsets and thicknesses used for text decorations and sub- and
 * superscripts.
 */
namespace ibex4.interfaces {
    // in 3.9
    interface ILogicalFontRO {

        string getSourceFileName();

        bool getWritten();
        int getAscender();
        int getDescender();
        bool isBuiltIn();

        /// <summary>
        /// The width depends on the character, its glyph index and the font size together.
        /// </summary>
        int getWidthOf(int ch, int glyphIndex, float size);
        bool getSupportsCodePoint(int code_point);
        
        string getUniqueName();
        
        /// <summary>
        /// The kerning adjustment for the ordered pair c1 followed by c2.
        /// </summary>
        int getKerningX(int c1, int c2);

        string getBaseFont();
        bool getIsUnicode();
        bool getIsSymbol();
        string getWindowsName();
        bool getWindowsIsBold();
        bool getWindowsIsItalic();
        int getUnderlineThickness();
        int getUnderlineOffset();
        int getOverlineOffset();
        int getStrikeoutThickness();
        int getStrikeoutOffset();
        int getSuperscriptOffset();
        int getSubscriptOffset();

    }
}
