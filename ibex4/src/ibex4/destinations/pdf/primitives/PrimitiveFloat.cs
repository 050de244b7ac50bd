/*
 * Wraps one number and writes it through the rendering context's float writer as a PDF real.
 */
using ibex4.renderer;

namespace ibex4.destinations.pdf.primitives {
    internal class PrimitiveFloat : Primitive
    {
        private float value;

        public PrimitiveFloat(float n)
        {
            value = n;
        }

        public PrimitiveFloat(double n)
        {
            // Double input is narrowed to float precision.
            value = (float)n;
        }


        public override void writeAsPDF(RenderingContext rc)
        {
            rc.write(value);
        }
    }
}
