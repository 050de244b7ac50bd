using xslfo.interfaces;
using xslfo.logical;
using xslfo.renderer;
using xslfo.destinations.pdf.writers;

namespace xslfo.formattingobjects
{
    /*
     * Problem: index-ranges:
     * Inline text include significant white-space and need
     * to add in leaders. End inlines that don't include
     * text need to add other objects.
     *
     * simple hack
     */
    class FOWordBeginIndexRange : FOWord,AnObjectNeedingNumberFormats,IPDFWritable
    {
        #region Constructors
        /// <summary>
        /// A textless word marking the start of an index range; it stays dynamic until resolve is
        /// called with the page number.
        /// </summary>
        public FOWordBeginIndexRange(RenderingContext rc,float fontSize,LogicalPage page) :
        base(rc,fontSize,page) {
            setHasDynamicContent(true);
        }
        #endregion
        #region Public methods

        /// <summary>
        /// Never whitespace, so line building does not drop it as blank.
        /// </summary>
        public override bool isWhiteSpace()
        {
            return false;
        }


        /// <summary>
        /// The page number is not stored here; resolving only clears the dynamic flag.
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
            return PDFWriterFactory.wordBeginIndexRangeWriter;
        }
        #endregion

    }
}
