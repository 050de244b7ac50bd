/*
 * Holds one public font name string and no behaviour.
 */
using System;

namespace ibex4.fonts.truetype.tables;

internal class NameTable {

  public String fontName;

}
