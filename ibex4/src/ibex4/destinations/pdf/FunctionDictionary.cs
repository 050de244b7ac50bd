/*
 * A PDF function dictionary with no behaviour beyond PDFDictionary.
 */
using ibex4;
using ibex4.destinations.pdf.primitives;
using ibex4.destinations.pdf;

namespace ibex4.destinations.pdf {
    internal class FunctionDictionary : PDFDictionary {
    }
}
