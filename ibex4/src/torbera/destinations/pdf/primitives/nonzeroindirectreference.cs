/*
 * Writes a PDF indirect reference to a fixed object number with generation 0, in the form "n 0 R
 * ".
 */
using xslfo.renderer;

namespace torbera.destinations.pdf.primitives {
    internal class NonZeroIndirectReference : Primitive {
        private int _number;

        public NonZeroIndirectReference(int n) {
            this._number = n;
        }

        public override void writeAsPDF(RenderingContext rc) {
            rc.write(_number);
            rc.write(" 0 R ");
        }
    }
}
