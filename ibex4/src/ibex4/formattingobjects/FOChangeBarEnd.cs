/*
 * Marks where a change bar ends; its PDF writer is NullWriter.getInstance(), so it writes nothing
 * itself.
 */
namespace ibex4.formattingobjects
{
    using ibex4.destinations.pdf.writers;
    using ibex4.interfaces;
    using ibex4.renderer;

    internal class FOChangeBarEnd : ChangeBar, IPDFWritable
    {
        public FOChangeBarEnd(RenderingContext rc) : base(rc)
        {
        }

        public IPDFWriter getWriter()
        {
            return NullWriter.getInstance();
        }
    }
}
