/*
 * Wraps a PointPath in a PDFPath that uses the path's z-order as its priority and adds it to the
 * page; other objects are ignored. The constructor is protected, so the shared instance is reached
 * through instance().
 */
namespace xslfo.destinations.pdf.writers
{
	using torbera.destinations.pdf;
	using xslfo.destinations.pdf.writers;
	using torbera.logical;
    internal class PDFPathWriter : PDFSegmentListHolderWriter
    {
        protected PDFPathWriter() : base()
        {
        }

        private static PDFPathWriter _instance = new PDFPathWriter();
        public static PDFPathWriter instance()
        {
            return _instance;
        }

        public override void write(PDFPage page, object obj)
		{
			PointPath pObj = obj as PointPath ;
			if (pObj == null) return;
            PDFPath p = new PDFPath(pObj,pObj.area_zOrder);
            page.addObject(p);
		}
	}
}
