/*
 * Writes the PDF keywords for booleans and null through the rendering context; private
 * constructors mean only the shared True, False and Instance objects exist, so callers reuse them.
 */
using ibex4.renderer;
namespace ibex4.destinations.pdf.primitives {
    internal class PrimitiveBoolean : Primitive
    {
        public static readonly PrimitiveBoolean True = new PrimitiveBoolean(true);
        public static readonly PrimitiveBoolean False = new PrimitiveBoolean(false);
        private bool value_;

        private PrimitiveBoolean(bool v) { value_=v; }


        public override void writeAsPDF(RenderingContext rc)
        {
            if (value_)
            {
                rc.write("true");
            }
            else
            {
                rc.write("false");
            }
        }
    }

    internal class PrimitiveNull : Primitive
    {
        public static readonly PrimitiveNull Instance = new PrimitiveNull();
        /// <summary>
        /// Encoded once, then written as raw bytes on every call.
        /// </summary>
        private static readonly byte[] NULL = ibex4.utils.helpers.ByteHelper.getBytes("null");

        private PrimitiveNull() { }

        public override void writeAsPDF(RenderingContext rc)
        {
            rc.write(NULL);
        }
    }

}
