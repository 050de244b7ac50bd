/*
 * Fixed ASCII byte sequences for PDF syntax tokens, each built once by ByteHelper.getBytes so
 * writers can copy them straight to an output stream without encoding again. readonly fixes only
 * the array reference, so writing into one of these arrays would change every later use of it.
 */
using ibex4.utils.helpers;
namespace ibex4.destinations.pdf {
    class Bytes {
        public Bytes() {}
        
        public static readonly byte [] SPACE = ByteHelper.getBytes (" ");
        public static readonly byte [] REF = ByteHelper.getBytes (" R");

        /// <summary>
        /// Despite the name, this is a space followed by a line feed, with no carriage-return byte.
        /// </summary>
        public static readonly byte [] CR = ByteHelper.getBytes (" \n");
        
        public static readonly byte [] OPEN_SQ = ByteHelper.getBytes ("[");
        public static readonly byte [] CLOSE_SQ = ByteHelper.getBytes ("]");
        
        public static readonly byte [] OPEN_ANGLE = ByteHelper.getBytes ("<");
        public static readonly byte [] CLOSE_ANGLE = ByteHelper.getBytes (">");
        
        public static readonly byte [] OPEN_ROUND = ByteHelper.getBytes ("(");
        public static readonly byte [] CLOSE_ROUND = ByteHelper.getBytes (")");
        
        
        public static readonly byte [] STREAM = ByteHelper.getBytes ("stream\n");
        public static readonly byte [] END_STREAM = ByteHelper.getBytes ("\nendstream\n");
        
        public static readonly byte [] MAP = ByteHelper.getBytes ("<<\n");
        public static readonly byte [] END_MAP = ByteHelper.getBytes (">>\n");
    }
}
