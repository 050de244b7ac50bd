/*
 * Keeps a numbered PDF object whose array grows as items are added. The backing primitive array is
 * only created on the first non-null add, and an object with no items is written as an empty []
 * pair.
 */
using ibex4.renderer;
using ibex4.interfaces;

using ibex4.destinations.pdf.primitives;

namespace ibex4.destinations.pdf
{
    class PDFArrayExpandable : PDFObject
    {
        private PrimitiveArrayExpandable contents = null;

        public PDFArrayExpandable() : base(0)
        {
        }

        public PDFArrayExpandable add(IWriteableAsPDF w)
        {
            // Null items are dropped, so a chain of add calls never needs its own checks. Each
            // call returns this.
            if (w != null)
            {
                if (contents == null)
                {
                    contents = new PrimitiveArrayExpandable();
                }
                contents.add(w);
            }
            return this;
        }

        public override void writeAsPDF(RenderingContext rc)
        {
            // Write our offset in the xref table
            rc.openObject(getNumber());

            if (contents == null)
            {
                rc.openSquare();
                rc.closeSquare();
            }
            else
            {
                contents.writeAsPDF(rc);
            }
            rc.cr();

            rc.closeObject();
        }
    }
}
