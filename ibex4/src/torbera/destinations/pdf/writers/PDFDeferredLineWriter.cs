using torbera.destinations.pdf.primitives;
using xslfo.formattingobjects;
using xslfo.renderer;




namespace torbera.destinations.pdf.writers
{
    internal class PDFDeferredLineWriter
    {
        public void write(torbera.destinations.pdf.PDFPage page, PDFDeferredLine obj)
        {

            FOLine line = obj.getLine();
            ForwardReferenceObject frOb = new ForwardReferenceObject(obj.getName());
            // Uses line.area_zOrder before the null check below, so line must not be null.
            frOb.setPriority(line.area_zOrder);

            // the forward reference takes its attributes from the deferred line
            frOb.setAttributeSource(line);
            if (line != null)
            {
                line.setDeferredOffsetOnWords();
            }

            // place the forward reference where the line is
            frOb.setX(line.area_x);
            frOb.setY(line.area_y);
            page.addObject(frOb);

            PrimitiveDictionary pd = page.getXObjectDictionary();

            // now we need to make a reference from the page object to
            // the object we've just created
            pd.addEntry(new Name(obj.getName()), new IndirectReferenceStub(obj.getObjectNumber()));

            Catalog cat = page.getRC().getCatalog();
            // add me to a required objects
            cat.addDeferredLine(obj);
        }
    }
}
