/*
 * Represents an inline node that takes no width but is still rendered when top or bottom is set,
 * and that is written to PDF by its own writer.
 */
using ibex4.properties.generated;
using ibex4.constants;
using ibex4.utils.columnwidthcalcs;
using ibex4.utils;
using ibex4.renderer;
using ibex4.destinations.pdf.writers;
using ibex4.collections;

namespace ibex4.formattingobjects.inline
{
    internal class FOWrapper_Placeholder_Inline : InlineLevelNode, ibex4.interfaces.IPDFWritable
    {
        public FOWrapper_Placeholder_Inline(RenderingContext rc)
            : base(rc)
        {
        }

        /// <summary>
        /// A top or bottom property forces rendering even when the node has no content; otherwise
        /// the base class decides.
        /// </summary>
        public override bool getRenderEvenIfEmpty()
        {
            if (getHasProperty(Ids.TOP))
            {
                return true;
            }

            if (getHasProperty(Ids.BOTTOM))
            {
                return true;
            }

            return base.getRenderEvenIfEmpty();
        }

        public override void calculateWidth(RenderingContext rc, InlineLevelNode previousOnLine)
        {
            allocation_inline_progression_dimension = 0;
            content_inline_progression_dimension = 0;
        }

        /// <summary>
        /// Resets the allocation width to zero as well as returning it, so the node never takes
        /// inline space on a line.
        /// </summary>
        public override int recalculateWidth()
        {
            allocation_inline_progression_dimension = 0;
            return allocation_inline_progression_dimension;
        }

        public override void accept(ibex4.interfaces.IVisitor visitor)
        {
            visitor.visit(this);
        }

        public ibex4.interfaces.IPDFWriter getWriter()
        {
            return new PDFWrapperPlaceholderInlineWriter();
        }
    }
}
