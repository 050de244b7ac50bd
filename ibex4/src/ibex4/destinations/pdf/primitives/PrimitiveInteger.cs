/*
 * Wraps a whole number, held as a long, and writes it as a PDF integer.
 */
using ibex4.renderer;
namespace ibex4.destinations.pdf.primitives {
    internal class PrimitiveInteger : Primitive
    {
        private long value;

        public PrimitiveInteger(int _n)
        {
            value = _n;
        }

        public PrimitiveInteger(long _n)
        {
            value = _n;
        }

        public PrimitiveInteger(float _n)
        {
            // The cast truncates toward zero: 2.9f gives 2 and -2.9f gives -2.
            value = (int)_n;
        }


        public override void writeAsPDF(RenderingContext rc)
        {
            rc.write(value);
        }
    }
}
