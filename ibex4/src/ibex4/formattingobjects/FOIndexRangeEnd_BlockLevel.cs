/*
 * Block-level marker for the end of an index range. Its PDF output goes through the shared
 * IndexRangeEndWriter instance.
 */
using ibex4.destinations.pdf.writers;
using ibex4.interfaces;
using ibex4.renderer;

namespace ibex4.formattingobjects
{
    internal class FOIndexRangeEnd_BlockLevel : FOBlock, IPDFWritable
    {
        public FOIndexRangeEnd_BlockLevel(RenderingContext rc)
                : base(rc)
        {
        }

        public override IPDFWriter getWriter()
        {
            return IndexRangeEndWriter.instance();
        }
    }
}
