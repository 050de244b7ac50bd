/*
 * A PDF color-space object that passes 0 and writes nothing.
 */
using ibex4.renderer;

namespace ibex4.destinations.pdf
{
    internal class PDFColorSpace : PDFObject {
        public PDFColorSpace() : base(0) {
        }

		public override void writeAsPDF(RenderingContext rc) {
		}
	}
}
