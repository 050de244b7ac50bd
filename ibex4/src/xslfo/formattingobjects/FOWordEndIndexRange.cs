/*
 * Word with no characters that marks the end of an index range. It never counts as whitespace, and
 * it starts flagged as dynamic, which keeps willAnyContentFitIn false. resolve clears that flag.
 * Writing is handled by the end-of-range writer that getWriter returns.
 */
using xslfo.interfaces;
using xslfo.logical;
using xslfo.renderer;
using xslfo.destinations.pdf.writers;

namespace xslfo.formattingobjects
{
    class FOWordEndIndexRange : FOWord, AnObjectNeedingNumberFormats, IPDFWritable
    {
        #region Constructors
        public FOWordEndIndexRange(RenderingContext rc, float fontSize, LogicalPage page) :
        base(rc, fontSize, page)
        {
            // The dynamic flag stays set until resolve is called.
            setHasDynamicContent(true);
        }
        #endregion
        #region Public methods

        public override bool isWhiteSpace()
        {
            return false;
        }


        /// <summary>
        /// The page number is not stored. The call only clears the dynamic flag.
        /// </summary>
        public void resolve(int logicalPageNumber)
        {
            setHasDynamicContent(false);
        }
        public override void updateDynamicContent(RenderingContext rc)
        {
        }
        #endregion
        #region Boilerplate
        public override void dumpPosition()
        {
        }
        public override IPDFWriter getWriter()
        {
            return PDFWriterFactory.wordEndIndexRangeWriter;
        }
        #endregion
    }
}
