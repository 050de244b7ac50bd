/*
 * Holds the XSL-FO namespace URI, a second formatter namespace URI and the "xmlns:" prefix used
 * for namespace declarations.
 */
namespace ibex4.constants
{
    internal class XMLNamespaces
    {
        public static string FO_NAMESPACE = "http://www.w3.org/1999/XSL/Format";
        public static string IBEX_NAMESPACE = "http://www.torbera.com/2003/ibex/Format";
        public static string XMLNS = "xmlns:";
    }
}
