/*
 * Inline-level marker for the start of an index range, placed as a zero-width element. It refuses
 * character data and never reports itself as empty or whitespace. Like the block-level form, it is
 * written by IndexRangeBeginWriter.
 */
using ibex4.destinations.pdf.writers;
using ibex4.formattingobjects.inline;
using ibex4.interfaces;
using ibex4.renderer;

namespace ibex4.formattingobjects
{
    internal class FOIndexRangeBegin_InlineLevel : PCDATA_ZeroWidthElement
    {
        public FOIndexRangeBegin_InlineLevel(RenderingContext rc)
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
            return IndexRangeBeginWriter.instance();
        }
    }
}
