/*
 * Both spellings of the SVG media type, differing only in '-' versus '+'.
 */
namespace ibex4.constants {
   internal abstract class MimeTypes {
      public const string SVG_OLD = "image/svg-xml";
      public const string SVG_NEW = "image/svg+xml";
   }
}
