/*
 * Writes a fixed array of values as a PDF array inside square brackets. Only elements that
 * implement IWriteableAsPDF produce output.
 */
using ibex4.renderer;
using ibex4.interfaces;

namespace ibex4.destinations.pdf.primitives
{
    class PDFArray : Primitive
    {
        private object[] values = null;

        public PDFArray(object[] _v)
        {
            values = _v;
        }

        public override void writeAsPDF(RenderingContext rc)
        {
            rc.openSquare();
            for (int n = 0; n < values.Length; n++)
            {
                // Elements of other types are skipped without a placeholder, so the written array
                // can be shorter than values.
                if (values[n] is IWriteableAsPDF)
                {
                    ((IWriteableAsPDF)values[n]).writeAsPDF(rc);
                }
            }
            rc.closeSquare();
        }
    }
}
