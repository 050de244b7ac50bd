/*
 * Writes a fixed PDF indirect reference "N 0 R" with generation 0; for object number 12 it emits
 * "12 0 R", and a null PDFObject leaves N at 0.
 */
using ibex4.renderer;

namespace ibex4.destinations.pdf.primitives
{
	internal class IndirectReferenceStub : Primitive    {

        #region Members
        private int _number;
        #endregion Members

        public IndirectReferenceStub(PDFObject obj) {
            if (obj != null) {
                _number = obj.getNumber();
            }
        }

        public IndirectReferenceStub(int objectNumber) {
            _number = objectNumber;
        }

        public override void writeAsPDF(RenderingContext rc) {
            rc.write(_number);
            rc.write(" 0 R");
        }
    }
}
