/*
 * Inline-level marker for the end of an index range, placed as a zero-width element. It accepts no
 * character data and never reports itself as empty or whitespace. It is written by the same
 * IndexRangeEndWriter as the block form.
 */
using ibex4.destinations.pdf.writers;
using ibex4.formattingobjects.inline;
using ibex4.interfaces;
using ibex4.renderer;

namespace ibex4.formattingobjects
{
    internal class FOIndexRangeEnd_InlineLevel : PCDATA_ZeroWidthElement
    {
        public FOIndexRangeEnd_InlineLevel(RenderingContext rc)
                : base(rc)
        {
        }

        public override bool getCanContainCharacterData()
        {
            return false;
        }

        public override bool empty()
        {
            return false;
        }

        public override bool getIsWhitespace()
        {
            return false;
        }

        public override IPDFWriter getWriter()
        {
            return IndexRangeEndWriter.instance();
        }

    }
}
