/*
 * Holds a glyph count as one public field with no behaviour of its own.
 */
namespace ibex4.fonts.truetype.tables {
  class MAXPTable {

    public int numberOfGlyphs;

  }
}
