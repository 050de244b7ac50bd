/*
 * Writes a fixed indirect reference as "N 0 R", always with generation 0. The number is read once
 * when the stub is constructed.
 */
using torbera.logging;
using xslfo.renderer;
using xslfo.stylish.values;

namespace torbera.destinations.pdf.primitives
{
    class IndirectReferenceStub : Primitive
    {
        private int _number;

        public IndirectReferenceStub(PDFObject obj)
        {
            // A null object, or one numbered only later, leaves the stub holding 0 or its earlier
            // number.
            if (obj != null)
            {
                _number = obj.getNumber();
            }
        }
        public IndirectReferenceStub(int objectNumber)
        {
            _number = objectNumber;
        }
        public override void writeAsPDF(RenderingContext rc)
        {
            rc.write(_number);
            rc.write(" 0 R");
        }
    }
}
