using ibex4.constants;
using ibex4.logging;

namespace ibex4.constants {
 /// <summary>
 /// Regular expression patterns that test whether a URL is already absolute. Each alternative is
 /// anchored with ^ so that the scheme must start the string.
 /// </summary>
 internal class RE {
   public static string qualifiedURL_HTTP_OR_FILE             = "^http://|^file://";
   public static string qualifiedURL_HTTP_OR_HTTPS_OR_FILE    = "^http://|^https://|^file://";
   public static string qualifiedURL_HTTP                     = "^http://";
   public static string qualifiedURL_HTTPS                    = "^https://";
   public static string qualifiedURL_FILE                     = "^file://";
   }
}
