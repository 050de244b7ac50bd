/*
 * Block-level marker for the start of an index range. It holds no content of its own, and its PDF
 * output goes through the shared IndexRangeBeginWriter instance.
 */
using ibex4.destinations.pdf.writers;
using ibex4.interfaces;
using ibex4.renderer;

namespace ibex4.formattingobjects
{
    internal class FOIndexRangeBegin_BlockLevel : FOBlock, IPDFWritable
    {
        public FOIndexRangeBegin_BlockLevel(RenderingContext rc)
                : base(rc)
        {
        }

        public override IPDFWriter getWriter()
        {
            return IndexRangeBeginWriter.instance();
        }

        public override FOBlock createObjectOfSameClass(RenderingContext rc)
        {
            return new FOIndexRangeBegin_BlockLevel(rc);
        }
    }
}
