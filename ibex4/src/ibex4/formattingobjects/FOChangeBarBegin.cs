/*
 * Marks where a change bar starts and carries its vertical extent. SetYValuesOnChangeBarsVisitor
 * fills that extent; the PDF writer for it writes nothing.
 */
namespace ibex4.formattingobjects
{
    using ibex4.destinations.pdf.writers;
    using ibex4.interfaces;
    using ibex4.renderer;

    internal class FOChangeBarBegin : ChangeBar, IPDFWritable
    {
        /// <summary>
        /// Lowered by SetYValuesOnChangeBarsVisitor to the lowest positive bottom among covered
        /// objects.
        /// </summary>
        public int bottom_y;
        /// <summary>
        /// Raised by SetYValuesOnChangeBarsVisitor to the largest y among covered objects.
        /// </summary>
        public int top_y;

        public FOChangeBarBegin(RenderingContext rc) : base(rc)
        {
        }

        public IPDFWriter getWriter()
        {
            return NullWriter.getInstance();
        }
    }
}
