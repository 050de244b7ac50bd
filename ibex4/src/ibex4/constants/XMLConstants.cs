/*
 * XMLNS keeps its trailing colon, so appending a prefix gives a declaration name such as
 * xmlns:svg.
 */
using ibex4.constants;
using ibex4.logging;

namespace ibex4.constants {
   internal class XMLConstants {
      public static string XMLNS = "xmlns:";
   }
}
