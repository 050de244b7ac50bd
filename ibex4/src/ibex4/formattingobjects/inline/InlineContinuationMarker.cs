/*
 * Marker for an inline resumed on a new line. Its width is the left padding plus the start border
 * width when that border is retained. For example, padding 2000 and border 500 give 2500. Output
 * goes through the continuation start-marker writer.
 */
using ibex4.renderer;
using ibex4.destinations.pdf.primitives;
using ibex4.collections;
using ibex4.interfaces;
using ibex4.destinations.pdf.writers;

namespace ibex4.formattingobjects.inline
{
    internal class InlineContinuationMarker : InlineStartOrContinueMarker, IPDFWritable
	{

        public InlineContinuationMarker(RenderingContext rc, FOInline owner)
            : base(rc, owner)
        {
        }

        public override void calculateWidth(RenderingContext rc, InlineLevelNode previousOnLine)
        {
            allocation_inline_progression_dimension = padding_left;
            if (_retain_start_border)
            {
                allocation_inline_progression_dimension += getBorderStartWidth();
            }
            // Content and allocation widths are kept equal, so the marker has no extra spacing.
            content_inline_progression_dimension = allocation_inline_progression_dimension;
        }

        public IPDFWriter getWriter()
        {
            return WriterFactory.continuationStartMarkerWriter;
        }

    }
}
