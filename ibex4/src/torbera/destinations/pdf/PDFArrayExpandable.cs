using torbera.destinations.pdf.primitives;


namespace torbera.destinations.pdf
{
    /// <summary>
    /// a special purpose class, unlike normal PDF Arrays I can add stuff to it after it has been put somewhere (like into the catalog)
    /// </summary>
    class PDFArrayExpandable : PDFObject
    {
        PrimitiveArrayExpandable contents;

        /// <summary>
        /// just make an object with number zero
        /// </summary>
        public PDFArrayExpandable() : base(0)
        {

        }

        public void add(torbera.interfaces.IWriteable w)
        {
            // Null entries are ignored, so the array never holds a null.
            if (w == null)
            {
                return;
            }
            if (contents == null)
            {
                contents = new PrimitiveArrayExpandable();
            }
            contents.add(w);
        }

        public override void writeAsPDF(xslfo.renderer.RenderingContext rc)
        {
            rc.openObject(getNumber());
            //if I'm empty just do the outer square brackets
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
