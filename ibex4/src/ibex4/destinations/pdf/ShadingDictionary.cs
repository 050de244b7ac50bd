/*
 * A PDF dictionary named "sh" plus its object number; number 12 gives sh12. The name is rebuilt on
 * each call, so it follows later number changes.
 */
using System.Text;
using ibex4;
using ibex4.destinations.pdf.primitives;
using ibex4.destinations.pdf;

namespace ibex4.destinations.pdf {
    internal class ShadingDictionary : PDFDictionary {
        public Name getName()
        {
            StringBuilder sb = new StringBuilder("sh");
            sb.Append( this.getNumber());
            return new Name(sb.ToString());
        }
    }
}
